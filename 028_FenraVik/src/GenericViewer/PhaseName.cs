using System.Linq;
using Tekla.Structures.Model;

namespace FenraVik.GenericViewer
{
    /// <summary>
    /// The name of the part's phase; inserted parts are put into the phase of the selected entry.
    /// </summary>
    public class PhaseName : AttributeProperty
    {
        protected override string AttributeName => "PHASE.NAME";

        public override void UpdateOnChange(ModelObject modelObject, PartData part)
        {
            var phaseNumber = 0;
            if (modelObject is Part && part.TeklaObjects.First().GetReportProperty("PHASE", ref phaseNumber))
            {
                modelObject.SetPhase(new Phase(phaseNumber));
            }
        }
    }
}
