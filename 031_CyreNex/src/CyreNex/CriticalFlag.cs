namespace CyreNex
{
    /// <summary>
    /// The critical flag.
    /// </summary>
    public class CriticalFlag
    {
        /// <summary>
        /// Gets or sets the flag length.
        /// </summary>
        public double flagLength { get; protected set; }

        /// <summary>
        /// Gets or sets the opening index.
        /// </summary>
        public int openingIndex { get; protected set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CriticalFlag"/> class.
        /// </summary>
        /// <param name="flag">
        /// The flag.
        /// </param>
        /// <param name="index">
        /// The index.
        /// </param>
        public CriticalFlag(double flag, int index)
        {
            // The length and opening index are set only here; the protected setters keep outside
            // code from changing them later.
            this.flagLength = flag;
            // The index identifies which opening the critical length belongs to.
            this.openingIndex = index;
        }
    }
}
