// Stand-in for the Tekla Structures API: the drawn shapes (lines and the like) and their
// attributes: line type and colour, and the arrowheads of open shapes.
namespace Tekla.Structures.Drawing
{
    public abstract class GraphicObject : DrawingObject
    {
        protected GraphicObject(ViewBase view)
            : base(view)
        {
        }

        public class GraphicObjectAttributes
        {
            public GraphicObjectAttributes()
            {
                Line = new LineTypeAttributes();
            }

            public LineTypeAttributes Line { get; set; }
        }
    }

    public abstract class OpenGraphicObject : GraphicObject
    {
        protected OpenGraphicObject(ViewBase view)
            : base(view)
        {
        }

        public class OpenGraphicObjectAttributes : GraphicObjectAttributes
        {
            public OpenGraphicObjectAttributes()
            {
                Arrowhead = new ArrowheadAttributes();
            }

            public ArrowheadAttributes Arrowhead { get; set; }
        }
    }

    public class LineTypeAttributes
    {
        public DrawingColors Color { get; set; }

        public LineTypes Type { get; set; }
    }

    public class ArrowheadAttributes
    {
        public ArrowheadPositions ArrowPosition { get; set; }

        public ArrowheadTypes Head { get; set; }
    }
}
