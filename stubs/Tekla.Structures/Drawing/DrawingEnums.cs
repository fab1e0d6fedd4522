// Stand-in for the Tekla Structures API: the choices of drawing colours, line types, arrowheads
// and text frames (those the code names; black is the default colour).
namespace Tekla.Structures.Drawing
{
    public enum DrawingColors
    {
        Black,
        Brown,
    }

    public enum LineTypes
    {
        SolidLine,
    }

    public enum ArrowheadPositions
    {
        Both,
        None,
    }

    public enum ArrowheadTypes
    {
        NoArrow,
    }

    public enum FrameTypes
    {
        None,
        Rectangular,
        Sharpened,
        Round,
        Line,
    }
}
