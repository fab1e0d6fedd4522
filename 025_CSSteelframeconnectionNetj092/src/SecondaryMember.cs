using System.Collections.Generic;

using Tekla.Structures;
using Tekla.Structures.Geometry3d;

namespace CS_Steel_frame_connection_Net_j092
{
    /// <summary>
    /// A secondary member of a connection with its system, the matrices between it and the main
    /// member, and the ranges and points found on the main member (in main member coordinates).
    /// </summary>
    public class SecondaryMember : SteelFrameMember
    {
        public CoordinateSystem CoordsSys;
        public Matrix ToMainCoords;   //secondary local -> main member coordinates
        public Matrix ToSecCoords;    //main member coordinates -> secondary local
        public double BackMinX;
        public double BackMaxX;
        public double FrontMinX;
        public double FrontMaxX;
        public Point DimpleLineIntersection;
        public Point SwageIntersection;
        public List<Point> TrussCutPnts = new List<Point>();
        public Identifier Fitting;

        public void ResetMinMax()
        {
            BackMinX = BackMaxX = FrontMinX = FrontMaxX = 0;
        }
    }
}
