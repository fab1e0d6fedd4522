// Stand-in for the Tekla Structures API: the placing that a text or mark prefers when the
// drawing arranges it, kept by name.
namespace Tekla.Structures.Drawing
{
    public abstract class PreferredPlacingTypes
    {
        protected PreferredPlacingTypes(string name)
        {
            Name = name;
        }

        internal string Name { get; private set; }

        public static PreferredPlacingTypes AlongLinePlacingType()
        {
            return PreferredTextPlacingTypes.AlongLinePlacingType();
        }
    }

    public class PreferredMarkPlacingTypes : PreferredPlacingTypes
    {
        private PreferredMarkPlacingTypes(string name)
            : base(name)
        {
        }

        public static PreferredMarkPlacingTypes AlongLineOrWithLeaderLineAndParentObjectAlongPartPlacingType()
        {
            return new PreferredMarkPlacingTypes("AlongLineOrWithLeaderLineAndParentObjectAlongPart");
        }
    }
}
