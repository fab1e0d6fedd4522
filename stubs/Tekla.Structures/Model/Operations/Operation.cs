// Stand-in for the Tekla Structures API: host operations; a prompt is printed to the console.
using System;

namespace Tekla.Structures.Model.Operations
{
    public static class Operation
    {
        public static void DisplayPrompt(string message)
        {
            Console.WriteLine(message);
        }
    }
}
