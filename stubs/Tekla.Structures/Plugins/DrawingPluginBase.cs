// Stand-in for the Tekla Structures API: the base of a drawing plug-in. TeklaHost creates it
// with its data class, calls DefineInput and hands the inputs to Run.
using System.Collections.Generic;

namespace Tekla.Structures.Plugins
{
    public abstract class DrawingPluginBase
    {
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

        /// <summary>One input of a drawing plug-in: the view and what was picked in it.</summary>
        public class InputDefinition
        {
            internal InputDefinition(object view, object input)
            {
                View = view;
                Input = input;
            }

            internal object View { get; private set; }

            internal object Input { get; private set; }

            public object GetInput()
            {
                return Input;
            }
        }
    }
}
