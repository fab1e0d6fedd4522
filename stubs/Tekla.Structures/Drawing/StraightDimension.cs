// Stand-in for the Tekla Structures API: a straight dimension in a drawing view (see
// DatabaseObject for the file). It measures from its start to its end point across its up
// direction (the whole distance without one); its value reads prefix, length in whole units and
// postfix. One made by the code is stored in its view when inserted and has its value then, and
// again when modified.
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public class StraightDimension : DrawingObject
    {
        private int[] related = new int[0];

        internal StraightDimension()
            : base(null)
        {
            Attributes = new StraightDimensionAttributes();
            Value = new ContainerElement();
        }

        public StraightDimension(ViewBase view, Point startPoint, Point endPoint, Vector upDirection, double distance, StraightDimensionSet.StraightDimensionSetAttributes attributes)
            : this()
        {
            View = view;
            StartPoint = startPoint;
            EndPoint = endPoint;
            direction = upDirection;
        }

        private Vector direction;

        public Point StartPoint { get; set; }

        public Point EndPoint { get; set; }

        public StraightDimensionAttributes Attributes { get; set; }

        /// <summary>The value text as the drawing shows it.</summary>
        public ContainerElement Value { get; private set; }

        /// <summary>The drawing objects the dimension belongs to.</summary>
        public DrawingObjectEnumerator GetRelatedObjects()
        {
            var drawing = Element.Ancestors("Drawing").First();
            return new DrawingObjectEnumerator(related
                .Select(id => FromElement(drawing.Descendants().FirstOrDefault(e => (int?)e.Attribute("id") == id)))
                .Where(o => o != null));
        }

        public override bool Insert()
        {
            if (!base.Insert())
            {
                return false;
            }
            Read(Element);
            return true;
        }

        /// <summary>Stores the changed points; the value then reads the new length.</summary>
        public override bool Modify()
        {
            if (!base.Modify())
            {
                return false;
            }
            Read(Element);
            return true;
        }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("start", Text(StartPoint));
            element.SetAttributeValue("end", Text(EndPoint));
            element.SetAttributeValue("up", direction == null ? null : Text(direction));
        }

        internal override void Read(XElement element)
        {
            StartPoint = ReadPoint(element, "start");
            EndPoint = ReadPoint(element, "end");
            direction = element.Attribute("up") == null ? null : new Vector(ReadPoint(element, "up"));
            string prefix = (string)element.Attribute("prefix") ?? string.Empty;
            string postfix = (string)element.Attribute("postfix") ?? string.Empty;
            Attributes = new StraightDimensionAttributes();
            Attributes.DimensionValuePrefix.Add(new TextElement(prefix));
            Attributes.DimensionValuePostfix.Add(new TextElement(postfix));

            var measured = new Vector(ReadPoint(element, "end") - ReadPoint(element, "start"));
            if (element.Attribute("up") != null)
            {
                var up = new Vector(ReadPoint(element, "up")).GetNormal();
                measured = measured - up * measured.Dot(up);
            }
            string length = Math.Round(measured.GetLength(), MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture);
            Value = new ContainerElement();
            Value.Add(new TextElement(prefix + length + postfix));

            related = ((string)element.Attribute("related") ?? string.Empty)
                .Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        }

        public class StraightDimensionAttributes : AttributesBase
        {
            public StraightDimensionAttributes()
            {
                DimensionValuePrefix = new ContainerElement();
                DimensionValuePostfix = new ContainerElement();
            }

            public ContainerElement DimensionValuePrefix { get; set; }

            public ContainerElement DimensionValuePostfix { get; set; }

            internal override string Extension
            {
                get { return "dim"; }
            }
        }
    }
}
