// Stand-in for the Tekla Structures API: a symbol of a symbol file placed in a drawing view,
// stored with its point, file and number.
using System.Globalization;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public class Symbol : DrawingObject
    {
        public Symbol(ViewBase view, Point insertionPoint, SymbolInfo symbolInfo)
            : this(view, insertionPoint, symbolInfo, new SymbolAttributes())
        {
        }

        public Symbol(ViewBase view, Point insertionPoint, SymbolInfo symbolInfo, SymbolAttributes attributes)
            : base(view)
        {
            InsertionPoint = insertionPoint;
            SymbolInfo = symbolInfo;
            Attributes = attributes;
        }

        public Point InsertionPoint { get; set; }

        public SymbolInfo SymbolInfo { get; set; }

        public SymbolAttributes Attributes { get; set; }

        /// <summary>
        /// Only the point, symbol file, number and height are stored here; the colour, angle, frame
        /// and preferred placing are dropped, whereas Tekla keeps them with the inserted symbol.
        /// </summary>
        internal override void Write(XElement element)
        {
            element.SetAttributeValue("point", Text(InsertionPoint));
            element.SetAttributeValue("file", SymbolInfo.SymbolFile);
            element.SetAttributeValue("index", SymbolInfo.SymbolIndex);
            element.SetAttributeValue("height", Attributes.Height.ToString(CultureInfo.InvariantCulture));
        }

        public class SymbolAttributes
        {
            public SymbolAttributes()
            {
                Frame = new Frame();
            }

            public Frame Frame { get; set; }

            public double Height { get; set; }

            public DrawingColors Color { get; set; }

            /// <summary>Angle in degrees.</summary>
            public double Angle { get; set; }

            public PreferredPlacingTypes PreferredPlacing { get; set; }
        }
    }

    public class SymbolInfo
    {
        public SymbolInfo(string symbolFile, int symbolIndex)
        {
            SymbolFile = symbolFile;
            SymbolIndex = symbolIndex;
        }

        public string SymbolFile { get; set; }

        public int SymbolIndex { get; set; }
    }
}
