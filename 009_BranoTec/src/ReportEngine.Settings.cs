/*
 * Holds the report filter settings as static properties, so every engine and the form read the
 * same values. HoleFilterMode uses 0 to keep all parts and 1 to keep only parts with holes, and
 * CheckHole also treats 2 as keeping only parts without holes. SelectedBeams collects the parts
 * that pass the filters.
 */
using System.Collections.Generic;

using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

using TS = Tekla.Structures.Model;
using TSCatalog = Tekla.Structures.Catalogs;

using Tekla.Structures.Geometry3d;
using Tekla.Structures.Filtering;
using Tekla.Structures.Filtering.Categories;

using BranoTec;

partial class ReportEngine
{
    public const int HoleFilterNone = 0;
    public const int HoleFilterAll = 1;

    public static int MinimumAngle { get; set; }
    public static int MaximumAngle { get; set; }
    /// <summary>
    /// A double here, but it is truncated to an int when each BeamParameters is built, so 2.9
    /// becomes 2.
    /// </summary>
    public static double CutWidth { get; set; }
    public static int SegmentCount { get; set; }
    public static bool IncludeSawCuts { get; set; }
    public static bool IncludeHoleCuts { get; set; }
    public static bool IncludeMiterCuts { get; set; }
    public static bool IncludeNotchCuts { get; set; }
    public static int FirstRowIndex { get; set; }
    public static int SecondRowIndex { get; set; }
    public static string ProjectName { get; set; }
    public static string ReportTitle { get; set; }
    public static int SortColumn { get; set; }
    public static int HoleFilterMode { get; set; }
    public static bool CheckMinimumLength { get; set; }
    public static double MinimumLength { get; set; }

    public static List<BeamParameters> SelectedBeams {get; set; }

    /// <summary>
    /// Replaces the static SelectedBeams list, so creating a new engine drops the beams collected
    /// by any earlier one. modelCoordinateSystem is the global frame: origin (0,0,0), X along
    /// (1,0,0), Y along (0,1,0).
    /// </summary>
    public ReportEngine(Form1 mainForm)
    {
        model = new Tekla.Structures.Model.Model();
        SelectedBeams = new List<BeamParameters>();
        modelCoordinateSystem = new Tekla.Structures.Geometry3d.CoordinateSystem(
            new Tekla.Structures.Geometry3d.Point(0, 0, 0),
            new Tekla.Structures.Geometry3d.Vector(1, 0, 0),
            new Tekla.Structures.Geometry3d.Vector(0, 1, 0));

        this.mainForm = mainForm;    
    }
}
