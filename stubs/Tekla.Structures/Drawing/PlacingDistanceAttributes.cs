// Stand-in for the Tekla Structures API: how far from other objects the drawing keeps a text when
// it arranges it, and how far it searches for a free place.
namespace Tekla.Structures.Drawing
{
    public class PlacingDistanceAttributes
    {
        public double MinimalDistance { get; set; }

        public double SearchMargin { get; set; }
    }
}
