/*
 * Holds one public flag, allDone, which starts out true.
 */
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;


namespace CS_Exchange_Coordinate_Points_m003
{
    public class AllOk
    {
        public bool allDone = true;

    }

}
