// Stand-in for the Tekla Structures API: a set of straight dimensions and its attributes (see
// StraightDimensionSetHandler for how a set is stored).
using System.Linq;
using System.Xml.Linq;

namespace Tekla.Structures.Drawing
{
    public class StraightDimensionSet : DrawingObject
    {
        internal StraightDimensionSet(ViewBase view)
            : base(view)
        {
        }

        /// <summary>The dimensions of the set.</summary>
        public DrawingObjectEnumerator GetObjects()
        {
            return new DrawingObjectEnumerator(Element.Parent.Elements("StraightDimension").Where(e => (int?)e.Attribute("set") == Id).Select(FromElement));
        }

        /// <summary>Deletes the set with its dimensions.</summary>
        public override bool Delete()
        {
            var element = Element;
            element?.Parent.Elements("StraightDimension").Where(e => (int?)e.Attribute("set") == Id).Remove();
            return base.Delete();
        }

        public class StraightDimensionSetAttributes : DimensionSetBaseAttributes
        {
            /// <summary>The attributes for dimensioning the object (the defaults for every object here).</summary>
            public StraightDimensionSetAttributes(ModelObject modelObject)
            {
            }

            /// <summary>The attributes of the named attribute file (the defaults where the model has none).</summary>
            public StraightDimensionSetAttributes(ModelObject modelObject, string attributesFile)
                : this(modelObject)
            {
                LoadAttributes(attributesFile);
            }
        }
    }
}
