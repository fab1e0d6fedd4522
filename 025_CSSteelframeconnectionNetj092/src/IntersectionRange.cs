namespace CS_Steel_frame_connection_Net_j092
{
    /// <summary>
    /// Stretch along the main member's X axis where a secondary crosses it.
    /// </summary>
    public class IntersectionRange
    {
        public double MinX;
        public double MaxX;

        public IntersectionRange(double minX, double maxX)
        {
            MinX = minX;
            MaxX = maxX;
        }
    }
}
