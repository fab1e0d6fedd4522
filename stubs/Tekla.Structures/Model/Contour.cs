// Stand-in for the Tekla Structures API: the points of a plate or poly-beam outline.
using System.Collections;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public class Contour
    {
        public Contour()
        {
            ContourPoints = new ArrayList();
        }

        public ArrayList ContourPoints { get; set; }

        public void AddContourPoint(ContourPoint point)
        {
            ContourPoints.Add(point);
        }

        internal void Read(XElement element)
        {
            ContourPoints = new ArrayList();
            foreach (var point in element.Elements("Point"))
            {
                var chamfer = new Chamfer();
                chamfer.Read(point);
                ContourPoints.Add(new ContourPoint(ModelObject.ReadPoint(point), chamfer));
            }
        }

        internal void Write(XElement element)
        {
            foreach (Point point in ContourPoints)
            {
                ModelObject.WritePoint(element, point);
                var chamfer = (point as ContourPoint)?.Chamfer;
                chamfer?.Write(element.Elements("Point").Last());
            }
        }
    }

    public class ContourPoint : Point
    {
        public ContourPoint()
        {
            Chamfer = new Chamfer();
        }

        public ContourPoint(Point point, Chamfer chamfer)
            : base(point)
        {
            Chamfer = chamfer ?? new Chamfer();
        }

        public Chamfer Chamfer { get; set; }
    }

    public class Chamfer
    {
        /// <summary>
        /// Only two chamfer types exist in this stub; Tekla's enum has more, such as rounding and
        /// arc chamfers.
        /// </summary>
        public enum ChamferTypeEnum
        {
            CHAMFER_NONE,
            CHAMFER_LINE,
        }

        public Chamfer()
        {
        }

        public Chamfer(double x, double y, ChamferTypeEnum type)
        {
            X = x;
            Y = y;
            Type = type;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public ChamferTypeEnum Type { get; set; }

        /// <summary>Height offset of the point's corner (stored as "dz1" when not 0).</summary>
        public double DZ1 { get; set; }

        internal void Read(XElement point)
        {
            X = ModelStore.Number(point, "chamferX");
            Y = ModelStore.Number(point, "chamferY");
            var type = (string)point.Attribute("chamfer");
            Type = type == null ? ChamferTypeEnum.CHAMFER_NONE : (ChamferTypeEnum)System.Enum.Parse(typeof(ChamferTypeEnum), type);
            DZ1 = ModelStore.Number(point, "dz1");
        }

        internal void Write(XElement point)
        {
            if (DZ1 != 0)
            {
                point.SetAttributeValue("dz1", ModelStore.Text(DZ1));
            }
            if (Type != ChamferTypeEnum.CHAMFER_NONE)
            {
                point.SetAttributeValue("chamfer", Type);
                point.SetAttributeValue("chamferX", ModelStore.Text(X));
                point.SetAttributeValue("chamferY", ModelStore.Text(Y));
            }
        }
    }
}
