// Stand-in for the Tekla Structures API: a text in a drawing view. A text placed along a line is
// stored with the line ("along", start and end point) and its preferred placing. Text attribute
// files (see AttributesBase, extension "tex") give font_name, font_height and frame (a FrameTypes
// name); a character is taken as 0.8 of the font height wide.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public class Text : DrawingObject
    {
        public Text(ViewBase view, Point insertionPoint, string textString)
            : this(view, insertionPoint, textString, new TextAttributes())
        {
        }

        public Text(ViewBase view, Point insertionPoint, string textString, TextAttributes attributes)
            : base(view)
        {
            InsertionPoint = insertionPoint;
            TextString = textString;
            Attributes = attributes ?? new TextAttributes();
        }

        public Text(ViewBase view, Point insertionPoint, string textString, PlacingBase placing, TextAttributes attributes)
            : this(view, insertionPoint, textString, attributes)
        {
            Placing = placing;
        }

        public Point InsertionPoint { get; set; }

        public PlacingBase Placing { get; set; }

        public string TextString { get; set; }

        public TextAttributes Attributes { get; set; }

        /// <summary>The box of the text in view units: font height and text length on the paper, times the view's scale.</summary>
        public RectangleBoundingBox GetObjectAlignedBoundingBox()
        {
            double height = Attributes.Font.Height * ((View as View)?.Attributes.Scale ?? 1.0);
            return new RectangleBoundingBox((TextString ?? string.Empty).Length * 0.8 * height, height);
        }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("point", Text(InsertionPoint));
            element.SetAttributeValue("text", TextString);
            element.SetAttributeValue("height", Attributes.Font.Height.ToString(CultureInfo.InvariantCulture));
            element.SetAttributeValue("angle", Attributes.Angle.ToString(CultureInfo.InvariantCulture));
            var along = Placing as AlongLinePlacing;
            element.SetAttributeValue("along", along == null ? null : Text(along.StartPoint) + " " + Text(along.EndPoint));
            element.SetAttributeValue("placing", Attributes.PreferredPlacing?.Name);
        }

        public class TextAttributes : AttributesBase
        {
            public TextAttributes()
            {
                Font = new FontAttributes();
                Frame = new Frame();
                PlacingAttributes = new PlacingAttributes();
                ArrowHead = new ArrowheadAttributes();
            }

            public Frame Frame { get; set; }

            public ArrowheadAttributes ArrowHead { get; set; }

            public PlacingAttributes PlacingAttributes { get; set; }

            public FontAttributes Font { get; set; }

            /// <summary>Angle of the text in degrees.</summary>
            public double Angle { get; set; }

            public bool UseWordWrapping { get; set; }

            public PreferredPlacingTypes PreferredPlacing { get; set; }

            internal override string Extension
            {
                get { return "tex"; }
            }

            internal override void Apply(Dictionary<string, string> values)
            {
                string value;
                if (values.TryGetValue("font_name", out value))
                {
                    Font.Name = value;
                }
                if (values.TryGetValue("font_height", out value))
                {
                    Font.Height = double.Parse(value, CultureInfo.InvariantCulture);
                }
                if (values.TryGetValue("frame", out value))
                {
                    Frame.Type = (FrameTypes)Enum.Parse(typeof(FrameTypes), value);
                }
            }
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

        public DrawingColors Color { get; set; }
    }
}
