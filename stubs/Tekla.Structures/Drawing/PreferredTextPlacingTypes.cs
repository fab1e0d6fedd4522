// Stand-in for the Tekla Structures API: the placings that texts and symbols prefer (see
// PreferredPlacingTypes).
namespace Tekla.Structures.Drawing
{
    public class PreferredTextPlacingTypes : PreferredPlacingTypes
    {
        private PreferredTextPlacingTypes(string name)
            : base(name)
        {
        }

        public static PreferredTextPlacingTypes AlongLinePlacingType()
        {
            return new PreferredTextPlacingTypes("AlongLine");
        }

        public static PreferredTextPlacingTypes PointPlacingType()
        {
            return new PreferredTextPlacingTypes("Point");
        }
    }

    public class PreferredSymbolPlacingTypes : PreferredPlacingTypes
    {
        private PreferredSymbolPlacingTypes(string name)
            : base(name)
        {
        }

        public static PreferredSymbolPlacingTypes PointPlacingType()
        {
            return new PreferredSymbolPlacingTypes("Point");
        }
    }
}
