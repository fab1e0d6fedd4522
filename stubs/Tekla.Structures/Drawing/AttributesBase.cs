// Stand-in for the Tekla Structures API: the base of the drawing attribute sets that the user
// saves under a name. They are read from <model folder>/attributes/<name>.<extension>, as
// "name=value" lines.
using System.Collections.Generic;
using System.IO;
using Tekla.Structures.Dialog;
using Tekla.Structures.Model;

namespace Tekla.Structures.Drawing
{
    public abstract class AttributesBase
    {
        /// <summary>Reads the named attribute file; false, with the values left, when the model has none.</summary>
        public bool LoadAttributes(string attributesFileName)
        {
            string file = Path.Combine(ModelStore.Folder ?? ".", "attributes", attributesFileName + "." + Extension);
            if (!File.Exists(file))
            {
                return false;
            }
            Apply(FormBase.ReadAttributeFile(file));
            return true;
        }

        /// <summary>The extension of the attribute files of this kind.</summary>
        internal abstract string Extension { get; }

        internal virtual void Apply(Dictionary<string, string> values)
        {
        }
    }
}
