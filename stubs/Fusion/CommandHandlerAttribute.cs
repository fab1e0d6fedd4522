// Stand-in for the host's Fusion MVVM framework: marks a view model method that the framework
// offers to its view as a command.
using System;

namespace Fusion
{
    [AttributeUsage(AttributeTargets.Method)]
    public class CommandHandlerAttribute : Attribute
    {
    }
}
