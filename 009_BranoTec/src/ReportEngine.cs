/*
 * Builds a list of beams for the report. Parts are counted when their class attribute matches an
 * enabled cut type, they pass the hole filter and they meet the minimum length. Execute collects
 * beam parameters and then sets the work plane to the global frame. The helpers compare model
 * objects by Identifier.ID, select the collected parts in the model view and release COM
 * references. Filtering reads the static settings, so those must be set before Execute runs.
 */
using System;
using System.Collections.Generic;

using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;
using TS = Tekla.Structures.Model;
using TSCatalog = Tekla.Structures.Catalogs;

using pelnovel;
using BranoTec;

internal partial class ReportEngine
{
    public void Execute(string location, string file, bool sawCut, bool byDetailTop, bool byDetailBottom)
    {
        try
        {
            // Rebuilt on every call with global axes, so the work plane set afterwards is always
            // the model's global frame.
            coordinateSystem = new Tekla.Structures.Geometry3d.CoordinateSystem(
                        new Tekla.Structures.Geometry3d.Point(0, 0, 0),
                        new Tekla.Structures.Geometry3d.Vector(1, 0, 0),
                        new Tekla.Structures.Geometry3d.Vector(0, 1, 0));

            GetBeamParameters(location, file, sawCut, byDetailTop, byDetailBottom);

            pelnovel.SetPlane set = new pelnovel.SetPlane(model);
            set.Begin(coordinateSystem);
        }
        catch (Exception ex)
        {
            throw ex;
        }
    }

    /// <summary>
    /// &amp;&amp; binds tighter than ||, so each looked-up class string is paired with its own
    /// Include flag. A part passes if it matches any enabled pair. The hole filter runs before the
    /// length check, and only parts passing both are counted and added to SelectedBeams.
    /// </summary>
    private void GetBeamTotalAmount(Tekla.Structures.Model.Part part, ref int beamAmount, bool sawCut, bool byDetailTop, bool byDetailBottom)
    {
        string prefix = "";
        string result = prefix;

        bool flag = part.GetReportProperty("CLASS_ATTR", ref result);

        if (result.Equals(ResourceStringDecoder.LookupString(15133)) && IncludeSawCuts ||
            result.Equals(ResourceStringDecoder.LookupString(15126)) && IncludeHoleCuts ||
            result.Equals(ResourceStringDecoder.LookupString(15120)) && IncludeMiterCuts ||
            result.Equals(ResourceStringDecoder.LookupString(15335)) && IncludeNotchCuts)
        {
            BeamParameters b = new BeamParameters(part, model, (int)CutWidth, sawCut, byDetailTop, byDetailBottom);

            if (this.CheckHole(b.properties.hasHoles))
                if (this.CheckThickness(part))
                {
                    beamAmount++;
                    SelectedBeams.Add(b);
                }
        }
    }

    /// <summary>
    /// The work plane is moved to the part's own coordinate system before reading the solid, so the
    /// bounding box X extent is measured along the part's local X axis. The plane is then restored.
    /// For example, an extent of 250 against MinimumLength 300 with CheckMinimumLength on returns
    /// false. A null part leaves the extent at 0.
    /// </summary>
    private bool CheckThickness(Part part)
    {
        double x = 0;

        if (null != part)
        {
            pelnovel.SetPlane set = new pelnovel.SetPlane(new Tekla.Structures.Model.Model());
            set.Begin(part.GetCoordinateSystem());

            Solid solid = part.GetSolid();
            x = solid.MaximumPoint.X - solid.MinimumPoint.X;
            set.End();
        }

        if (CheckMinimumLength && pelnovel.Compare.LT(x, MinimumLength))
            return false;

        return true;
    }

    /// <summary>
    /// Any HoleFilterMode other than 0, 1 or 2 rejects every part. hasHoles is compared only with 1
    /// and 0.
    /// </summary>
    private bool CheckHole(int hasHoles)
    {
        if (HoleFilterMode == HoleFilterNone ||
            HoleFilterMode == HoleFilterAll && hasHoles == 1 ||
            HoleFilterMode == 2 && hasHoles == 0)
            return true;
        return false;
    }

    /// <summary>
    /// Passes all collected parts to one Select call, so they become the model's current selection
    /// together.
    /// </summary>
    private void ShowOneObjectAtTime()
    {
        System.Collections.ArrayList array = new System.Collections.ArrayList();
        foreach (BeamParameters bp in SelectedBeams)
            array.Add(bp.part);

        Tekla.Structures.Model.UI.ModelObjectSelector selector = new Tekla.Structures.Model.UI.ModelObjectSelector();
        selector.Select(array);
    }

    /// <summary>
    /// When in_out is true, objects whose ID appears in oldList are removed from newList; otherwise
    /// the reverse is removed. The i-- after RemoveAt keeps the index on the element that moved
    /// into the freed slot, so all duplicates with a matching ID are removed.
    /// </summary>
    private void GetUserSelectionList(List<ModelObject> oldList, List<ModelObject> newList, bool in_out)
    {
        if (in_out)
        {
            foreach (ModelObject part in oldList)
                for (int i = 0; i < newList.Count ; i++)
                    if (newList[i].Identifier.ID == part.Identifier.ID)
                    {
                        newList.RemoveAt(i);
                        i--;
                    }
        }
        else
        {
            foreach (ModelObject part in newList)
                for (int i = 0; i < oldList.Count; i++)
                    if (oldList[i].Identifier.ID == part.Identifier.ID)
                    {
                        oldList.RemoveAt(i);
                        i--;
                    }
        }
    }

    //Garbage Collection Code
    public static void ReleaseCom(object obj)
    {
        // Failures from ReleaseComObject are ignored, and a full garbage collection runs in every
        // case.
        try
        {
            System.Runtime.InteropServices.Marshal.ReleaseComObject(obj);
            obj = null;
        }
        catch (Exception ex)
        {
            obj = null;
        }
        finally
        {
            GC.Collect();
        }
    }

    /// <summary>
    /// Matches by Identifier.ID rather than by reference, so separately fetched copies of one model
    /// object are found.
    /// </summary>
    private bool isInList(List<ModelObject> l, ModelObject o)
    {
        foreach (ModelObject i in l)
            if (i.Identifier.ID == o.Identifier.ID)
                return true;
        
        return false;
    }

    /// <summary>
    /// A null enumerator gives an empty list instead of an exception.
    /// </summary>
    private List<ModelObject> GetListFromEnumerator(ModelObjectEnumerator iterator)
    {
        List<ModelObject> s = new List<ModelObject>();

        if (iterator != null)
            while (iterator.MoveNext())
                s.Add(iterator.Current);

        return s;
    }

    #region Global variables
    //Model
    public Tekla.Structures.Model.Model model;

    public Tekla.Structures.Geometry3d.CoordinateSystem modelCoordinateSystem;

    /// <summary>
    /// Set anew on each Execute call and used as the work plane afterwards.
    /// </summary>
    private Tekla.Structures.Geometry3d.CoordinateSystem coordinateSystem;

    public Form1 mainForm;
    #endregion
}
