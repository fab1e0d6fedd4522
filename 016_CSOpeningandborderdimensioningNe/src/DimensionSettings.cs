/*
 * Turns the dialog values into the typed fields the dimensioners read. The constructor keeps the
 * plugin and the data object and calls RefreshDialog at once, so the fields are filled on
 * construction; a later RefreshDialog reads the same data object again. Each number passes through
 * Value, which asks the plugin whether it is the host's empty value and then uses 0; a text that
 * is null becomes empty.
 */
using System;
using System.Collections.Generic;

using CS_Opening_and_border_dimensioning_Net_m061;
using Constants = CS_Opening_and_border_dimensioning_Net_m061.Constants;

using Tekla.Structures.Plugins;

/// <summary>
/// The plug-in's settings as the dimensioners read them, taken from the dialog values. Empty
/// values (the host's empty ones) are off, 0 or an empty text.
/// </summary>
class DimensionSettings
{
    /// <summary>
    /// Used only to ask, through IsDefaultValue, whether a dialog value is the host's empty one.
    /// </summary>
    private CSOpeningandborderdimensioningNetm061Plugin plugin;
    private StructuresData data;
    private List<DrawingPluginBase.InputDefinition> selectedObjects;

    public bool Enabled;
    public bool DimensionOpenings, DimensionHoles, DimensionOutline, DimensionBorder;
    public bool dimInside, dimOutside;
    public int OpeningHorizontal, OpeningVertical, HoleHorizontal, HoleVertical;
    public string ExcludedClassesText, ExcludedNamesText;
    public string userDimInside, userDimOutside;
    public double distDimInside, distDimOutside, distDashDimension;
    public Constants.borderTextLocation borderLocationDimInside, borderLocationDimOutside;

    //constructor
    public DimensionSettings(CSOpeningandborderdimensioningNetm061Plugin plugin, StructuresData data)
    {
        this.plugin = plugin;
        this.data = data;
        RefreshDialog();
    }

    //keep the inputs picked for the dimensioning
    public void SetSelectedObjects(List<DrawingPluginBase.InputDefinition> selectedObjects)
    {
        this.selectedObjects = selectedObjects;
    }

    //take the dialog values
    public void RefreshDialog()
    {
        // A switch is on only for exactly 1, so 0, an empty value that Value turned into 0, or any
        // other number means off.
        Enabled = Value(data.Enabled) == 1;

        DimensionOpenings = Value(data.DimensionOpenings) == 1;
        OpeningHorizontal = Value(data.OpeningHorizontal);
        OpeningVertical = Value(data.OpeningVertical);
        DimensionHoles = Value(data.DimensionHoles) == 1;
        HoleHorizontal = Value(data.HoleHorizontal);
        HoleVertical = Value(data.HoleVertical);
        ExcludedClassesText = data.ExcludedClasses ?? String.Empty;
        ExcludedNamesText = data.ExcludedNames ?? String.Empty;

        DimensionOutline = Value(data.DimensionOutline) == 1;
        DimensionBorder = Value(data.DimensionBorder) == 1;
        dimInside = Value(data.DimInside) == 1;
        distDimInside = Value(data.DistDimInside);
        // The number is cast to the enum as it stands, so an empty value becomes
        // (borderTextLocation)0.
        borderLocationDimInside = (Constants.borderTextLocation)Value(data.BorderLocationDimInside);
        userDimInside = data.UserDimInside ?? String.Empty;
        dimOutside = Value(data.DimOutside) == 1;
        distDimOutside = Value(data.DistDimOutside);
        borderLocationDimOutside = (Constants.borderTextLocation)Value(data.BorderLocationDimOutside);
        userDimOutside = data.UserDimOutside ?? String.Empty;
        distDashDimension = Value(data.DistDashDimension);
    }

    /// <summary>
    /// A value the plugin reports as empty becomes 0; any other value is kept unchanged.
    /// </summary>
    private int Value(int value)
    {
        return plugin.IsDefaultValue(value) ? 0 : value;
    }

    private double Value(double value)
    {
        return plugin.IsDefaultValue(value) ? 0 : value;
    }
}
