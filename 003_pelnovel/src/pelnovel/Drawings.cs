using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;
using Line = Tekla.Structures.Drawing.Line;
using Part = Tekla.Structures.Model.Part;

namespace pelnovel
{
    public static class Drawings
    {
        /// <summary>
        /// The code of an attribute type in a mark's item text.
        /// </summary>
        public static int GetPartCodeValue(DrawingPartMark.AttributePartTypes type)
        {
            return (int)type;
        }

        /// <summary>
        /// The localisation key of the attribute type's name.
        /// </summary>
        public static string GetPartTranslationValue(DrawingPartMark.AttributePartTypes type)
        {
            return type.ToString();
        }

        /// <summary>
        /// Width and height of a text block in view units.
        /// </summary>
        public class Size
        {
            public double Width { get; set; }

            public double Height { get; set; }
        }

        /// <summary>
        /// A label of a part drawn as one text in a view. Type 1 shows the given text; type 0 shows
        /// the part's attributes named by the item codes, each code optionally followed by a
        /// separator and a value (the name of the UDA, the text or the template attribute).
        /// </summary>
        public class DrawingPartMark
        {
            /// <summary>
            /// Marker that callers put between the count and the length of a literal text.
            /// </summary>
            private const string TextSeparatorMarker = "DeleteTextZAero9910";

            /// <summary>
            /// Width of a character relative to the font height.
            /// </summary>
            private const double CharacterWidth = 0.8;

            public enum AttributePartTypes
            {
                Length,
                Size,
                Symbol,
                UDA,
                Text,
                Template,
            }

            private readonly View view;
            private readonly Text.TextAttributes textAttributes;
            private readonly double scale;
            private readonly string markText;

            public DrawingPartMark(Part mainPart, View view, string items, string items2, string standard, int type, string text, double scale, Text.TextAttributes textAttributes)
            {
                this.view = view;
                this.scale = scale;
                this.textAttributes = textAttributes ?? new Text.TextAttributes();
                if (type == 1)
                {
                    markText = string.Join(" ", text.Split(new[] { TextSeparatorMarker }, StringSplitOptions.RemoveEmptyEntries));
                }
                else
                {
                    markText = string.Join(" ", ItemTexts(mainPart, items).Concat(ItemTexts(mainPart, items2)));
                }
            }

            public Size TotalSize
            {
                get
                {
                    double height = textAttributes.Font.Height * scale;
                    return new Size
                    {
                        Width = markText.Length * height * CharacterWidth,
                        Height = markText.Length == 0 ? 0 : height,
                    };
                }
            }

            /// <summary>
            /// Turns the mark along the line.
            /// </summary>
            public void SetSymbolAngle(Line line)
            {
                textAttributes.Angle = Math.Atan2(line.EndPoint.Y - line.StartPoint.Y, line.EndPoint.X - line.StartPoint.X) * Constants.RAD_TO_DEG;
            }

            /// <summary>
            /// Inserts the mark's text at the point, along the line.
            /// </summary>
            public void Draw(Line line, Point point)
            {
                SetSymbolAngle(line);
                new Text(view, point, markText, textAttributes).Insert();
            }

            private static IEnumerable<string> ItemTexts(Part part, string items)
            {
                foreach (Match item in Regex.Matches(items ?? string.Empty, @"(\d+)([^\d\s;|,][^\s;|,]*)?"))
                {
                    AttributePartTypes code = (AttributePartTypes)int.Parse(item.Groups[1].Value);
                    string value = item.Groups[2].Success ? item.Groups[2].Value.Substring(1) : string.Empty;
                    switch (code)
                    {
                        case AttributePartTypes.Length:
                            yield return Math.Round(Length(part)).ToString(CultureInfo.InvariantCulture);
                            break;
                        case AttributePartTypes.Size:
                            yield return part.Profile.ProfileString;
                            break;
                        case AttributePartTypes.UDA:
                            string text = string.Empty;
                            int number = 0;
                            double real = 0;
                            if (part.GetUserProperty(value, ref text))
                            {
                                yield return text;
                            }
                            else if (part.GetUserProperty(value, ref number))
                            {
                                yield return number.ToString(CultureInfo.InvariantCulture);
                            }
                            else if (part.GetUserProperty(value, ref real))
                            {
                                yield return real.ToString(CultureInfo.InvariantCulture);
                            }
                            break;
                        default:
                            yield return value;
                            break;
                    }
                }
            }

            /// <summary>
            /// Extent of the part's body along the part's X axis.
            /// </summary>
            private static double Length(Part part)
            {
                Vector axis = part.GetCoordinateSystem().AxisX.GetNormal();
                List<double> along = new List<double>();
                FaceEnumerator faces = part.GetSolid().GetFaceEnumerator();
                while (faces.MoveNext())
                {
                    LoopEnumerator loops = faces.Current.GetLoopEnumerator();
                    while (loops.MoveNext())
                    {
                        VertexEnumerator vertices = loops.Current.GetVertexEnumerator();
                        while (vertices.MoveNext())
                        {
                            along.Add(Vector.Dot(new Vector(vertices.Current), axis));
                        }
                    }
                }
                return along.Count == 0 ? 0 : along.Max() - along.Min();
            }
        }
    }
}
