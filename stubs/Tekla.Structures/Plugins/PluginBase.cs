// Stand-in for the Tekla Structures API: the base of a model plug-in. TeklaHost creates it with
// its data class, calls DefineInput and hands the inputs to Run.
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Plugins
{
    public abstract class PluginBase
    {
        public enum InputObjectDependency
        {
            NOT_DEPENDENT,
            DEPENDENT,
            GEOMETRICALLY_DEPENDENT,
        }

        public abstract List<InputDefinition> DefineInput();

        public abstract bool Run(List<InputDefinition> input);

        public bool IsDefaultValue(int value)
        {
            return DefaultValues.IsDefault(value);
        }

        public bool IsDefaultValue(double value)
        {
            return DefaultValues.IsDefault(value);
        }

        public bool IsDefaultValue(string value)
        {
            return DefaultValues.IsDefault(value);
        }

        /// <summary>One input of the plug-in: an object's identifier, a point or a list of them.</summary>
        public class InputDefinition
        {
            private readonly object input;

            public InputDefinition(Identifier identifier)
            {
                input = identifier;
            }

            public InputDefinition(Point point)
            {
                input = point;
            }

            public InputDefinition(ArrayList list)
            {
                input = list;
            }

            public object GetInput()
            {
                return input;
            }
        }
    }

    /// <summary>The host's empty values: a field the attribute file leaves unset holds one of these.</summary>
    internal static class DefaultValues
    {
        internal const int Int = int.MinValue;
        internal const double Double = -2147483648.0;
        internal const string String = "";

        internal static bool IsDefault(int value)
        {
            return value == Int;
        }

        internal static bool IsDefault(double value)
        {
            return value == Double;
        }

        internal static bool IsDefault(string value)
        {
            return value == String;
        }
    }
}
