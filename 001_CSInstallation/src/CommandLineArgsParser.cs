namespace CS_Installation
{
    using System;
    using System.Linq;

    /// <summary>
    /// The switches of the command line. The relaunches lower-case the command line and keep the
    /// executable's folder in it, so a switch is found among the other tokens in any case.
    /// </summary>
    public class CommandLineArgsParser
    {
        private readonly string[] args;

        public CommandLineArgsParser(string[] args)
        {
            this.args = args;
        }

        public bool Contains(string argument)
        {
            return args.Any(item => string.Equals(item, argument, StringComparison.OrdinalIgnoreCase));
        }
    }
}
