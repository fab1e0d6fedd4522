/*
 * Holds the option values for one plugin run, copied from the dialog's StructuresData at
 * construction and then rewritten in place into the codes the hole-dimension worker expects. The
 * plugin builds one controller in its own constructor and later reads the public fields directly.
 * ReadInput records the picked input list. A null or empty list, or any exception while reading
 * it, clears IsValid. IsValid starts true and nothing shown sets it back to true. A Model instance
 * is created at construction and exposed through CurrentModel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Tekla.Structures.Plugins;
using Tekla.Structures.Model;
using Tekla.Structures.Drawing;
using Tekla.Structures.Drawing.Tools;
using PeldaRia;
using Tekla.Structures.Geometry3d;

class DimensionOptionsController
{
    #region Fields

    /// <summary>
    /// Created in the constructor and reachable from outside only through CurrentModel.
    /// </summary>
    private Model m_Model;

    // Private properties     
    private bool m_Validate_Input;

    /// <summary>
    /// Last list handed to ReadInput, stored even when it is null or empty.
    /// </summary>
    private List<DrawingPluginBase.InputDefinition> m_InputList;

    /// <summary>
    /// Plugin that owns this controller, taken from the constructor argument.
    /// </summary>
    private DimensionHolesAlongProfileNetm046Plugin m_DimensionHolesAlongProfileNetm046Plugin;

    private DrawingObject oPart;

    /// <summary>
    /// Public option fields read by the plugin's Run; after construction they hold the remapped
    /// codes, not the raw dialog values.
    /// </summary>
    public string dimensionSettingName;
    public int holeOrientationType;
    public int holeUniqueDistanceType;
    public string fontSize;
    public int textFormat;
    public int combineEqualDimensionsType;
    public int dimensionRelatedType;
    public int totalDimensionConstructAs;
    public int writeLengthPropertyToUda;
    public string udaPropertyLengthPropertyName;
    public int udaPropertyLengthPropertyType;

    #endregion

    #region Constructor

    public DimensionOptionsController(DimensionHolesAlongProfileNetm046Plugin plugin, StructuresData OldData)
    {
        // IsValid starts true; only ReadInput can clear it.
        m_Validate_Input = true;

        // thru the constructor handover the plugin class interface to korrekt address the input  
        m_DimensionHolesAlongProfileNetm046Plugin = plugin;

        m_Model = new Model();

        // Each dialog field is copied one to one. OldData and its dimLineSetting must be non-null,
        // because the remapping reads Length directly.
        dimensionSettingName = OldData.dimLineSetting;
        holeOrientationType = OldData.holeOrientationType;
        holeUniqueDistanceType = OldData.holeUniqueDistances;
        fontSize = OldData.fontSize;
        textFormat = OldData.textFormat;
        combineEqualDimensionsType = OldData.combineEqualDimensions;
        dimensionRelatedType = OldData.dimensionRelatedTo;
        totalDimensionConstructAs = OldData.totalDimensionConstructAs;
        writeLengthPropertyToUda = OldData.writeLengthToUDA;
        udaPropertyLengthPropertyName = OldData.UDA_LengthPropertyName;
        udaPropertyLengthPropertyType = OldData.UDA_LengthPropertyType;

        // Must run after all fields are copied, because it rewrites them in place. Running it
        // twice would shift values again, e.g. textFormat 1 becomes 2 and then 3.
        OldTo_New_Structures();
    }

    #endregion

    #region Implementation

    /// <summary>
    /// Get the input of the drawing window
    /// </summary>
    /// <param name="input">List<DrawingPluginBase.InputDefinition></param>
    public void ReadInput(List<DrawingPluginBase.InputDefinition> InputList)
    {
        try
        {
            // Stored before validation, so a null or empty list is kept as given.
            m_InputList = InputList;

            // cannot procceed without an input
            if (InputList == null || InputList.Count == 0)
            {
                IsValid = false;
                return;
            }

            if (InputList.Count > 0)
            {
                // Only the first definition is read, and its result is not kept; an exception from
                // it reaches the catch and marks the input invalid.
                InputList[0].GetInput();
            }
        }
        catch
        {
            // Any failure while reading the input marks the controller invalid.
            IsValid = false;
        }
    }

    /// <summary>
    /// Map the drawing input with the plugin's dialog form StructuresData Object
    /// </summary>
    private void OldTo_New_Structures()
    {

        // An empty setting name is replaced by Line1; any non-empty name is kept unchanged.
        int selectNumber = dimensionSettingName.Length;

        switch (selectNumber)
        {
            case 0:
                dimensionSettingName = "Line1";
                break;
            default:
                break;
        }
        // hole orientation
        if (holeOrientationType == 1)
        {
            // Two-state codes are shifted: dialog value 1 becomes 2, and 0 or any other value
            // becomes 1. Unique distances, combining and total dimension below follow the same
            // rule.
            holeOrientationType = 2;
        }
        else
        {
            holeOrientationType = 1;
        }

        // unique distances
        if (holeUniqueDistanceType == 1)
        {
            holeUniqueDistanceType = 2;
        }
        else
        {
            holeUniqueDistanceType = 1;
        }

        // text format
        if (textFormat == 1)
        {
            // Text format 1 to 4 maps to 2 to 5; every other value, such as 0, maps to 1.
            textFormat = 2;
        }
        else if (textFormat == 2)
        {
            textFormat = 3;
        }
        else if (textFormat == 3)
        {
            textFormat = 4;
        }
        else if (textFormat == 4)
        {
            textFormat = 5;
        }
        else
        {
            textFormat = 1;
        }

        // combine dimensions
        if (combineEqualDimensionsType == 1)
        {
            combineEqualDimensionsType = 2;
        }
        else
        {
            combineEqualDimensionsType = 1;
        }

        // dimension related to
        if (dimensionRelatedType == 1)
        {
            // 1 maps to 2 and 2 maps to 3; anything else, such as 0, maps to 1.
            dimensionRelatedType = 2;
        }
        else if (dimensionRelatedType == 2)
        {
            dimensionRelatedType = 3;
        }
        else
        {
            dimensionRelatedType = 1;
        }

        // total dimension
        if (totalDimensionConstructAs == 1)
        {
            totalDimensionConstructAs = 2;
        }
        else
        {
            totalDimensionConstructAs = 1;
        }

        // write UDA        
        if (writeLengthPropertyToUda == 1)
        {
            // The UDA flag is only normalised: 1 stays 1 and every other value becomes 0.
            writeLengthPropertyToUda = 1;
        }
        else
        {
            writeLengthPropertyToUda = 0;
        }

        // uda pproperty length type
        if (udaPropertyLengthPropertyType == 1)
        {
            // Types 1 and 2 pass through unchanged; every other value, including 0, becomes 3.
            udaPropertyLengthPropertyType = 1;
        }
        else if (udaPropertyLengthPropertyType == 2)
        {
            udaPropertyLengthPropertyType = 2;
        }
        else
        {
            udaPropertyLengthPropertyType = 3;
        }
    }
    #endregion

    #region Properties

    public Model CurrentModel
    {
        get { return m_Model; }
        protected set { m_Model = value; }
    }

    public bool IsValid
    {
        get { return m_Validate_Input; }
        // The protected setter lets ReadInput clear the flag; outside code can only read it.
        protected set { m_Validate_Input = value; }
    }

    public DrawingObject SelectedDrawingObject
    {
        get { return oPart; }
        protected set { oPart = value; }
    }

    #endregion
}
