// Stand-in for the Tekla Structures API: a grid line shown in a drawing view, stored in its view
// (see DatabaseObject) with its end points in view coordinates and its label:
//   <GridLine id="110" start="0 -1000 0" end="0 8000 0" label="A"/>
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public class GridLine : DrawingObject
    {
        internal GridLine()
            : base(null)
        {
            Attributes = new GridLineAttributes();
        }

        public GridLineAttributes Attributes { get; set; }

        public GridLabel StartLabel { get; private set; }

        public GridLabel EndLabel { get; private set; }

        internal override void Read(XElement element)
        {
            string label = (string)element.Attribute("label") ?? string.Empty;
            StartLabel = new GridLabel(ReadPoint(element, "start"), label);
            EndLabel = new GridLabel(ReadPoint(element, "end"), label);
        }

        public class GridLineAttributes
        {
            public bool DrawTextAtStartOfGridLine { get; set; }

            public bool DrawTextAtEndOfGridLine { get; set; }
        }
    }

    /// <summary>The label at one end of a grid line.</summary>
    public class GridLabel
    {
        internal GridLabel(Point gridPoint, string labelText)
        {
            GridPoint = gridPoint;
            LabelText = labelText;
        }

        public Point GridPoint { get; private set; }

        public string LabelText { get; private set; }
    }
}
