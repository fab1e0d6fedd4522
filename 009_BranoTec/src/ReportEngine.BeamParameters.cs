using Tekla.Structures.Model;

using BranoTec;

partial class ReportEngine
{
    /// <summary>
    /// Walks the parts of the model: beams, columns and polybeams when byDetailTop (the dialog's
    /// beams check) is set, plates when sawCut (its plates check) is set. GetBeamTotalAmount keeps
    /// those that pass its filters. The selection filter names (location, file) and the filter use
    /// (byDetailBottom) are not applied.
    /// </summary>
    private void GetBeamParameters(string location, string file, bool sawCut, bool byDetailTop, bool byDetailBottom)
    {
        int beamAmount = 0;
        ModelObjectEnumerator objects = model.GetModelObjectSelector().GetAllObjects();

        while (objects.MoveNext())
        {
            Part part = objects.Current as Part;
            if (part != null && (part is ContourPlate ? sawCut : byDetailTop))
                GetBeamTotalAmount(part, ref beamAmount, sawCut, byDetailTop, byDetailBottom);
        }
    }
}
