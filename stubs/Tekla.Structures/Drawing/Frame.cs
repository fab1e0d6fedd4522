// Stand-in for the Tekla Structures API: the frame around a drawing text and how the drawing
// may move the text when it arranges it.
namespace Tekla.Structures.Drawing
{
    public class Frame
    {
        public FrameTypes Type { get; set; }
    }

    public class PlacingAttributes
    {
        public PlacingAttributes()
        {
            PlacingQuarter = new PlacingQuarterAttributes();
            PlacingDistance = new PlacingDistanceAttributes();
        }

        /// <summary>True when the drawing keeps the text where it was put.</summary>
        public bool IsFixed { get; set; }

        public PlacingQuarterAttributes PlacingQuarter { get; set; }

        public PlacingDistanceAttributes PlacingDistance { get; set; }
    }

    /// <summary>The quarters around its point where the text may go.</summary>
    public class PlacingQuarterAttributes
    {
        public bool TopLeft { get; set; }
    }
}
