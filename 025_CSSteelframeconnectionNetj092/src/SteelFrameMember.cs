using System;
using System.Collections;

using Tekla.Structures.Catalogs;
using Tekla.Structures.Model;

namespace CS_Steel_frame_connection_Net_j092
{
    /// <summary>
    /// A cold-formed frame member (C section: height h, width b, thickness t or s, edge fold c)
    /// with the profile values the connection works with.
    /// </summary>
    public class SteelFrameMember
    {
        public Beam Member;
        public double Height;
        public double MaxWidth;
        public double Thickness;
        public double EdgeFold;   //lip length, 0 without lips
        private bool solidSet = false;

        /// <summary>
        /// The body of the member, read from the model at each use, so its points are given in the
        /// work plane in force when it is read (the solid is set before the plane changes).
        /// </summary>
        public Solid Solid { get { return solidSet ? Member.GetSolid() : null; } }

        public void SetSolid()
        {
            solidSet = true;
        }

        /// <summary>
        /// Fills height, width, thickness and edge fold from the profile catalog; false when the
        /// profile or one of height, width and thickness is not found.
        /// </summary>
        public bool GetProfileProperties()
        {
            ArrayList parameters = null;
            LibraryProfileItem lpi = new LibraryProfileItem();
            ParametricProfileItem ppi = new ParametricProfileItem();
            if (lpi.Select(Member.Profile.ProfileString))
                parameters = lpi.aProfileItemParameters;
            else if (ppi.Select(Member.Profile.ProfileString))
                parameters = ppi.aProfileItemParameters;
            if (parameters == null)
                return false;

            Height = MaxWidth = Thickness = EdgeFold = 0;
            foreach (ProfileItemParameter item in parameters)
            {
                if (item.Symbol == "h")
                    Height = item.Value;
                else if (item.Symbol.StartsWith("b"))
                    MaxWidth = Math.Max(MaxWidth, item.Value);
                else if (item.Symbol == SteelFrameConnections.ThicknessParameterSymbol1 || (item.Symbol == SteelFrameConnections.ThicknessParameterSymbol2 && Thickness == 0))
                    Thickness = item.Value;
                else if (item.Symbol == "c")
                    EdgeFold = item.Value;
            }
            return Height > 0 && MaxWidth > 0 && Thickness > 0;
        }
    }
}
