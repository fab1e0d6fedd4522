/*
 * Reserves storage for two Tekla drawing lines: the constructor allocates a two-element array,
 * while the private Prepare and Finish methods have empty bodies and do nothing with it.
 */
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Drawing;
using Tekla.Structures.Plugins;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using Tekla.Structures.Catalogs;
using Tekla.Structures.Datatype;
using Point = Tekla.Structures.Geometry3d.Point;
using Line = Tekla.Structures.Geometry3d.Line;
using Vector = Tekla.Structures.Geometry3d.Vector;

namespace CS_Ordinate_dim_function_Net_m035
{
    public class Cross
    {
        /// <summary>
        /// Both elements stay null after construction until assigned, so any use must check them
        /// first.
        /// </summary>
        private Tekla.Structures.Drawing.Line[] lines;
        public Cross()
        {
            lines = new Tekla.Structures.Drawing.Line[2];
        }
        private void Prepare()
        {

        }
        private void Finish()
        {

        }
    }
}
