// Stand-in for the Tekla Structures API: host operations; a prompt is printed to the console.
using System;
using System.Linq;

namespace Tekla.Structures.Model.Operations
{
    public static class Operation
    {
        public static void DisplayPrompt(string message)
        {
            Console.WriteLine(message);
        }

        /// <summary>True when the selection filter of that name selects the object (see ModelObjectSelector.GetObjectsByFilterName).</summary>
        public static bool ObjectMatchesToFilter(ModelObject modelObject, string filterName)
        {
            return modelObject != null && new ModelObjectSelector().GetObjectsByFilterName(filterName).Cast<ModelObject>().Any(o => o.Identifier.ID == modelObject.Identifier.ID);
        }
    }
}
