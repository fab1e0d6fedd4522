// Stand-in for the Tekla Structures API: the phases of the model, kept in model.xml as
//   <Phases><Phase number="1" name="Phase 1" current="true"/></Phases>
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Tekla.Structures.Model
{
    public class Phase
    {
        public Phase()
        {
            PhaseName = string.Empty;
        }

        public Phase(int phaseNumber) : this()
        {
            PhaseNumber = phaseNumber;
        }

        public int PhaseNumber { get; set; }

        public string PhaseName { get; set; }

        /// <summary>1 for the current phase, else 0.</summary>
        public int IsCurrentPhase { get; set; }

        /// <summary>Reads the phase of this number from the model; false where the model has none.</summary>
        public bool Select()
        {
            var element = Find();
            if (element == null)
            {
                return false;
            }
            PhaseName = (string)element.Attribute("name") ?? string.Empty;
            IsCurrentPhase = (bool?)element.Attribute("current") == true ? 1 : 0;
            return true;
        }

        /// <summary>A user attribute of the phase: &lt;Phase ...&gt;&lt;Uda name=".." value=".."/&gt;&lt;/Phase&gt;.</summary>
        public bool GetUserProperty(string name, ref string value)
        {
            var uda = Find()?.Elements("Uda").FirstOrDefault(e => (string)e.Attribute("name") == name);
            if (uda == null)
            {
                return false;
            }
            value = (string)uda.Attribute("value");
            return true;
        }

        private System.Xml.Linq.XElement Find()
        {
            return ModelStore.Section("Phases").Elements("Phase").FirstOrDefault(e => (int?)e.Attribute("number") == PhaseNumber);
        }
    }

    public class PhaseCollection : IEnumerable
    {
        private readonly List<Phase> phases;

        internal PhaseCollection()
        {
            phases = ModelStore.Section("Phases").Elements("Phase").Select(e => new Phase
            {
                PhaseNumber = (int?)e.Attribute("number") ?? 0,
                PhaseName = (string)e.Attribute("name") ?? string.Empty,
                IsCurrentPhase = (bool?)e.Attribute("current") == true ? 1 : 0,
            }).ToList();
        }

        public IEnumerator GetEnumerator()
        {
            return phases.GetEnumerator();
        }
    }
}
