using Tekla.Structures.Plugins;

namespace CS_Opening_and_border_dimensioning_Net_m061
{
    /// <summary>
    /// The plug-in's dialog values, each field bound by its StructuresField name; DimensionSettings
    /// reads them. Switches are 1 for on. The original attribute names are not in the project.
    /// </summary>
    public class StructuresData
    {
        [StructuresField("Enabled")] public int Enabled;

        // Opening and hole dimensions, and the cutting parts left out of the openings
        [StructuresField("DimensionOpenings")] public int DimensionOpenings;
        [StructuresField("OpeningHorizontal")] public int OpeningHorizontal;
        [StructuresField("OpeningVertical")] public int OpeningVertical;
        [StructuresField("DimensionHoles")] public int DimensionHoles;
        [StructuresField("HoleHorizontal")] public int HoleHorizontal;
        [StructuresField("HoleVertical")] public int HoleVertical;
        [StructuresField("ExcludedClasses")] public string ExcludedClasses;
        [StructuresField("ExcludedNames")] public string ExcludedNames;

        // Border texts: inside the outline and outside the openings
        [StructuresField("DimensionOutline")] public int DimensionOutline;
        [StructuresField("DimensionBorder")] public int DimensionBorder;
        [StructuresField("DimInside")] public int DimInside;
        [StructuresField("DistDimInside")] public double DistDimInside;
        [StructuresField("BorderLocationDimInside")] public int BorderLocationDimInside;
        [StructuresField("UserDimInside")] public string UserDimInside;
        [StructuresField("DimOutside")] public int DimOutside;
        [StructuresField("DistDimOutside")] public double DistDimOutside;
        [StructuresField("BorderLocationDimOutside")] public int BorderLocationDimOutside;
        [StructuresField("UserDimOutside")] public string UserDimOutside;
        [StructuresField("DistDashDimension")] public double DistDashDimension;
    }
}
