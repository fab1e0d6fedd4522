using pelnovel;

namespace CS_Parts_connection_Net_m071
{
    /// <summary>
    /// Fixed sizes and default distances of the connection layout. The original values are not in
    /// the project; these are chosen (see README).
    /// </summary>
    public static class LayoutConstants
    {
        /// <summary>The plug-in's texts.</summary>
        public static readonly CSLocalization bx = new CSLocalization("CS_Parts_connection_Net_m071");

        /// <summary>Size of the per-detail flag and number tables.</summary>
        public const int cb = 3;

        /// <summary>Most extra stations at each end and most extra details in between.</summary>
        public const int bl = 10;

        /// <summary>Size of the help point table.</summary>
        public const int bk = 10;

        /// <summary>Rows of the details, parts, seams and items tabs.</summary>
        public const int cd = 3;
        public const int ce = 3;
        public const int cf = 3;
        public const int cg = 3;

        /// <summary>Distance between two distribution lines when no offset is given.</summary>
        public const double bs = 100.0;

        /// <summary>Half the width of an extra cut when no width is given.</summary>
        public const double bu = 50.0;

        /// <summary>Depth offset (and length of a contour cut) when none is given.</summary>
        public const double bv = 100.0;
    }

    /// <summary>
    /// The version that the licence check asks for; the original value is not in the project.
    /// </summary>
    public static class program
    {
        public const string version = "1.0";
    }
}
