// Stand-in for the Tekla Structures API: a text in a drawing view.
using System.Globalization;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public class Text : DrawingObject
    {
        public Text(ViewBase view, Point insertionPoint, string textString, TextAttributes attributes)
            : base(view)
        {
            InsertionPoint = insertionPoint;
            TextString = textString;
            Attributes = attributes ?? new TextAttributes();
        }

        public Point InsertionPoint { get; set; }

        public string TextString { get; set; }

        public TextAttributes Attributes { get; set; }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("point", Text(InsertionPoint));
            element.SetAttributeValue("text", TextString);
            element.SetAttributeValue("height", Attributes.Font.Height.ToString(CultureInfo.InvariantCulture));
            element.SetAttributeValue("angle", Attributes.Angle.ToString(CultureInfo.InvariantCulture));
        }

        public class TextAttributes
        {
            public TextAttributes()
            {
                Font = new FontAttributes();
            }

            public FontAttributes Font { get; set; }

            /// <summary>Angle of the text in degrees.</summary>
            public double Angle { get; set; }
        }
    }

    public class FontAttributes
    {
        public FontAttributes()
        {
            Name = "Arial";
            Height = 2.5;
        }

        public string Name { get; set; }

        public double Height { get; set; }
    }
}
