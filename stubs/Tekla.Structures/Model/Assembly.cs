// Stand-in for the Tekla Structures API: an assembly (or cast unit) of parts. A part's element
// names its assembly by the attribute "assembly".
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Tekla.Structures.Model
{
    public class Assembly : ModelObject
    {
        private readonly List<ModelObject> added = new List<ModelObject>();
        private readonly List<ModelObject> removed = new List<ModelObject>();

        public string Name { get; set; }

        public NumberingSeries AssemblyNumber { get; set; } = new NumberingSeries { Prefix = string.Empty, StartNumber = 1 };

        internal int MainPartId { get; set; }

        public bool Add(ModelObject modelObject)
        {
            added.Add(modelObject);
            return true;
        }

        public bool Remove(ModelObject modelObject)
        {
            removed.Add(modelObject);
            return true;
        }

        public ModelObject GetMainPart()
        {
            return FromStore(ModelStore.Find(MainPartId));
        }

        /// <summary>The assemblies added to this one.</summary>
        public ArrayList GetSubAssemblies()
        {
            return new ArrayList(ModelStore.Objects.Elements("Assembly").Where(e => (int?)e.Attribute("assembly") == Identifier.ID).Select(FromStore).ToList());
        }

        /// <summary>Moves the parts added since the last change into this assembly and the removed ones out.</summary>
        public override bool Modify()
        {
            foreach (var modelObject in added)
            {
                ModelStore.Find(modelObject.Identifier.ID)?.SetAttributeValue("assembly", Identifier.ID);
            }
            foreach (var modelObject in removed)
            {
                ModelStore.Find(modelObject.Identifier.ID)?.SetAttributeValue("assembly", null);
            }
            added.Clear();
            removed.Clear();
            return base.Modify();
        }

        internal override void Read(XElement element)
        {
            Name = (string)element.Attribute("name") ?? string.Empty;
            MainPartId = (int?)element.Attribute("main") ?? 0;
            AssemblyNumber.Prefix = (string)element.Attribute("assemblyPrefix") ?? string.Empty;
            AssemblyNumber.StartNumber = (int?)element.Attribute("assemblyStart") ?? 1;
        }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("name", Name);
            element.SetAttributeValue("main", MainPartId);
            element.SetAttributeValue("assemblyPrefix", AssemblyNumber.Prefix);
            element.SetAttributeValue("assemblyStart", AssemblyNumber.StartNumber);
        }
    }
}
