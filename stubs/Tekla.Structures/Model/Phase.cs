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

        public int PhaseNumber { get; set; }

        public string PhaseName { get; set; }

        /// <summary>1 for the current phase, else 0.</summary>
        public int IsCurrentPhase { get; set; }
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
