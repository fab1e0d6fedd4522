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

        /// <summary>The parts of this assembly other than its main part.</summary>
        public ArrayList GetSecondaries()
        {
            return new ArrayList(ModelStore.Objects.Elements().Where(e => (int?)e.Attribute("assembly") == Identifier.ID && (int?)e.Attribute("id") != MainPartId)
                .Select(FromStore).OfType<Part>().ToList());
        }

        /// <summary>The assembly this one is added to; null for a top-level assembly.</summary>
        public Assembly GetAssembly()
        {
            return FromStore(ModelStore.Find((int?)ModelStore.Find(Identifier.ID)?.Attribute("assembly") ?? 0)) as Assembly;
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

        /// <summary>
        /// POS_ASSEMBLY_HIERARCHY is the number of assemblies this one lies in (0 at the top),
        /// POSITION_OBJECT the assembly position (from the series of the main part, as a part's
        /// ASSEMBLY.ASSEMBLY_POS).
        /// </summary>
        internal override string ReportProperty(XElement element, string name)
        {
            if (name == "POS_ASSEMBLY_HIERARCHY")
            {
                var father = GetAssembly();
                return father == null ? "0" : (int.Parse(father.ReportProperty(ModelStore.Find(father.Identifier.ID), name)) + 1).ToString();
            }
            return name == "POSITION_OBJECT" ? Part.PositionText(ModelStore.Find(MainPartId) ?? element, "assembly") : base.ReportProperty(element, name);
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
