// Stand-in for the Tekla Structures API: the base of a connection or detail plug-in. TeklaHost
// fills the primary part, the secondaries and the picked positions before Run.
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Plugins
{
    public abstract class ConnectionBase
    {
        public enum SecondaryType
        {
            SECONDARYTYPE_ZERO,
            SECONDARYTYPE_MULTIPLE,
        }

        protected ConnectionBase()
        {
            Secondaries = new List<Identifier>();
            Positions = new List<Point>();
        }

        public Identifier Primary { get; set; }

        public List<Identifier> Secondaries { get; set; }

        public List<Point> Positions { get; set; }

        public abstract bool Run();

        public static bool IsDefaultValue(int value)
        {
            return DefaultValues.IsDefault(value);
        }

        public static bool IsDefaultValue(double value)
        {
            return DefaultValues.IsDefault(value);
        }

        public static bool IsDefaultValue(string value)
        {
            return DefaultValues.IsDefault(value);
        }
    }
}
