// Stand-in for the Tekla Structures API: the attributes that every dimension set has. From its
// attribute file (see AttributesBase, extension "dim") it takes the font of its texts and its
// colour: font_name=Arial, font_height=3.5, color=Brown (a DrawingColors name).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Tekla.Structures.Drawing
{
    public abstract class DimensionSetBaseAttributes : AttributesBase
    {
        protected DimensionSetBaseAttributes()
        {
            Text = new DimensionTextAttributes();
            Format = new DimensionFormatAttributes();
        }

        /// <summary>The text frame of a dimension value.</summary>
        public enum FrameTypes
        {
            NoFrame,
            Rectangle,
            Sharpened,
            Round,
            Line,
        }

        /// <summary>The stand-in writes values in whole millimetres (see StraightDimension).</summary>
        public enum DimensionValueFormats
        {
            NoDecimals,
        }

        public enum DimensionValueUnits
        {
            Millimeter,
            Inch,
        }

        public enum DimensionValuePrecisions
        {
            OnePerOne,
        }

        /// <summary>The kinds of dimension values; the code only names the type.</summary>
        public enum DimensionValueType
        {
        }

        public DimensionTextAttributes Text { get; set; }

        public DimensionValueType DimensionType { get; set; }

        public DrawingColors Color { get; set; }

        public DimensionFormatAttributes Format { get; set; }

        internal override string Extension
        {
            get { return "dim"; }
        }

        internal override void Apply(Dictionary<string, string> values)
        {
            string value;
            if (values.TryGetValue("font_name", out value))
            {
                Text.Font.Name = value;
            }
            if (values.TryGetValue("font_height", out value))
            {
                Text.Font.Height = double.Parse(value, CultureInfo.InvariantCulture);
            }
            if (values.TryGetValue("color", out value))
            {
                Color = (DrawingColors)Enum.Parse(typeof(DrawingColors), value);
            }
        }

        public class DimensionTextAttributes
        {
            public DimensionTextAttributes()
            {
                Font = new FontAttributes();
            }

            public FontAttributes Font { get; set; }

            public FrameTypes Frame { get; set; }
        }

        public class DimensionFormatAttributes
        {
            public DimensionFormatAttributes()
            {
            }

            public DimensionFormatAttributes(DimensionValuePrecisions precision, DimensionValueFormats format, DimensionValueUnits unit)
            {
                Precision = precision;
                Format = format;
                Unit = unit;
            }

            public DimensionValuePrecisions Precision { get; set; }

            public DimensionValueFormats Format { get; set; }

            public DimensionValueUnits Unit { get; set; }
        }
    }
}
