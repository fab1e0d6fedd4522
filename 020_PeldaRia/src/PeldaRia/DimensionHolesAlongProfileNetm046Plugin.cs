/*
 * Drawing plugin that lets the user pick a profile part and a point in a general arrangement
 * drawing, then dimensions the holes along that part through a DimensionHolesAlongProfile worker.
 * The constructor builds a DimensionOptionsController from the dialog's StructuresData, and that
 * controller remaps the dialog values. DefineInput picks the part and the point and returns them
 * as two input definitions in a fixed order. Run reads them back by index, passes a permission
 * check, and copies the controller's option fields into the worker. StructuresData binds each
 * dialog attribute name to a field.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Drawing;
using Tekla.Structures.Drawing.UI;
using Tekla.Structures.Drawing.Tools;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model.Operations;
using Tekla.Structures.Plugins;
using pelnovel;

namespace PeldaRia
{
    /// <summary>
    /// Registers the plugin under this name and ties it to the dialog form given by its full type
    /// name.
    /// </summary>
    [Plugin("PeldaRia")]
    [PluginUserInterface("PeldaRia.DimensionHolesAlongProfileNetm046Form")]
    public class DimensionHolesAlongProfileNetm046Plugin : DrawingPluginBase
    {

        #region private members

        #region general properties

        /// <summary>
        /// Created once per plugin instance; holds the remapped options that Run hands to the
        /// worker.
        /// </summary>
        private DimensionOptionsController m_ControlProperties;
        /// <summary>
        /// Filled by DefineInput. Run uses its input parameter only while this is still null.
        /// </summary>
        private List<InputDefinition> m_InputList = null;
        /// <summary>
        /// Recreated on each DefineInput call once the drawing connection is up; supplies prompt
        /// texts by key.
        /// </summary>
        private CSLocalization m_CSLocalization;

        #endregion

        #endregion

        /// <summary>
        /// NET plugin constructor, make transformation to the correct cs-format
        /// </summary>
        /// <param name="data"> Structures data Object</param>     
        public DimensionHolesAlongProfileNetm046Plugin(StructuresData data)
        {
            // Reads the values of the plugin dialog
            m_ControlProperties = new DimensionOptionsController(this, data);
        }


        #region DrawingPluginBase Overrides

        /// <summary>
        /// Contains the functionality to pick the input of the dialog window
        /// Returns a list of <see cref="DrawingPluginBase.InputDefinition"></see> objects
        /// </summary>
        /// <returns> List<InputDefinition></returns>
        public override List<InputDefinition> DefineInput()
        {
            // Reset first, so a failed or cancelled pick never leaves an older list in place.
            m_InputList = null;
            DrawingHandler drawingHandler = new DrawingHandler();

            // Without a connection to the drawing editor, nothing is picked and null is returned.
            if (drawingHandler.GetConnectionStatus())
            {
                Drawing drawing = drawingHandler.GetActiveDrawing();

                m_CSLocalization = new CSLocalization("en-EN");

                // Only general arrangement drawings are accepted. Any other open drawing gets a
                // prompt and null is returned; with no active drawing, null is returned without a
                // prompt.
                if (drawing is GADrawing)
                {
                    // Create the list 
                    m_InputList = new List<InputDefinition>();

                    // Make a new Picker
                    Picker picker = drawingHandler.GetPicker();

                    try
                    {
                        // Picks an input from the drawing 
                        DrawingObject drawingObject = null;
                        ViewBase viewPart = null; ViewBase viewPoint = null;

                        Point PickedPoint = null;

                        // The part is picked first and the dimension point second; each pick also
                        // returns the view it was made in.
                        picker.PickObject(m_CSLocalization.GetText("DPATAN_PickProfilePart"), out drawingObject, out viewPart);
                        picker.PickPoint(m_CSLocalization.GetText("DPATAN_PickDimPoint"), out PickedPoint, out viewPoint);

                        // Picked object and point must be in the same view  
                        if (viewPoint.IsSameDatabaseObject(viewPart) && viewPart != null && drawingObject != null && PickedPoint != null)
                        {
                            // Adding order matters: index 0 carries the view and the part, index 1
                            // the view and the point, and Run reads them back in that order.
                            View View = viewPart as View;
                            m_InputList.Add(InputDefinitionFactory.CreateInputDefinition(View, drawingObject));
                            m_InputList.Add(InputDefinitionFactory.CreateInputDefinition(View, PickedPoint));
                        }
                    }
                    catch
                    {
                        // Picking was cancelled               
                    }
                    // After a cancelled pick, or picks made in different views, the list is empty
                    // rather than null.
                    return m_InputList;
                }
                else if (drawing != null)
                {
                    //Inform the user to select correct the object
                    Tekla.Structures.Model.Operations.Operation.DisplayPrompt(m_CSLocalization.GetText("DPATAN_SelectWarning"));
                }
            }
            return m_InputList;
        }

        /// <summary>
        /// Runs the drawing addin
        /// Called after DefineInput() is ready and closed
        /// Creates the hole dimensions along the profile
        /// </summary>
        /// <param name="input"> List<InputDefinition> input </param>
        public override bool Run(List<InputDefinition> input)
        {

            try
            {
                // Security Check
                pelnovel.Security mmm = pelnovel.Security.GetInstance();
                mmm.SecretProgramNameString = "PROGRAM-GUID-PLACEHOLDER"; //Put the GUID for current plugin here
                mmm.SecretVersionNumberString = "SECRET-VERSION-PLACEHOLDER";   //Put the secret version number here
                // Dimensioning goes ahead only when ObtainPermission returns true; otherwise
                // nothing is created.
                if (mmm.ObtainPermission(true))
                {
                    // When DefineInput already filled the list on this instance, that list is
                    // reused and ReadInput is skipped, so IsValid keeps its initial true.
                    // Otherwise the list passed in is stored and checked, which can clear IsValid.
                    if (m_InputList == null)
                    {
                        m_InputList = input;
                        m_ControlProperties.ReadInput(m_InputList);
                    }
                    if (m_ControlProperties.IsValid)
                    {
                        // Index 0 yields the view and the picked object, index 1 the picked point,
                        // matching the order DefineInput adds them.
                        View view = InputDefinitionFactory.GetView(m_InputList[0]) as View;
                        DrawingObject drwObj = InputDefinitionFactory.GetDrawingObject(m_InputList[0]);
                        Point TextPosition = InputDefinitionFactory.GetPoint(m_InputList[1]);

                        if (view != null && drwObj != null && TextPosition != null)
                        {
                            // Only drawing Part objects are dimensioned; any other picked object
                            // is skipped without a message.
                            Part PartObject = drwObj as Part;
                            if (PartObject != null)
                            {
                                // Each option arrives here already remapped by the controller,
                                // e.g. a dialog text format of 1 reaches the worker as 2.
                                DimensionHolesAlongProfile WorkerClass = new DimensionHolesAlongProfile()
                                {
                                    View = view,
                                    ProfilePart = PartObject,
                                    TextPositionPoint = TextPosition,
                                    HoleOrientationType = m_ControlProperties.holeOrientationType,
                                    HoleUniqueDistanceType = m_ControlProperties.holeUniqueDistanceType,
                                    DimensionSettingName = m_ControlProperties.dimensionSettingName,
                                    FontSize = m_ControlProperties.fontSize,
                                    TextFormat = m_ControlProperties.textFormat,
                                    DimensionRelatedType = m_ControlProperties.dimensionRelatedType,
                                    CombineEqualDimensionsType = m_ControlProperties.combineEqualDimensionsType,
                                    TotalDimensionConstructAs = m_ControlProperties.totalDimensionConstructAs,
                                    WriteLengthPropertyToUDA = m_ControlProperties.writeLengthPropertyToUda,
                                    UDAPropertyLengthPropertyName = m_ControlProperties.udaPropertyLengthPropertyName,
                                    UDAPropertyLengthPropertyType = m_ControlProperties.udaPropertyLengthPropertyType
                                };
                                WorkerClass.DoIt();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                e.ToString();
            }
            // Run returns true on every path, including a refused permission or an exception, such
            // as one from a list with fewer than two entries, caught above.
            return true;
        }

        #endregion

    }

    /// <summary>
    /// Each StructuresField key names the dialog attribute whose value fills the field below it;
    /// the filled object is what the plugin constructor receives.
    /// </summary>
    public class StructuresData
    {
        [StructuresField("dim_line_set")]
        public string dimLineSetting;
        [StructuresField("hole_orient")]
        public int holeOrientationType;
        [StructuresField("hole_dist_unique")]
        public int holeUniqueDistances;
        [StructuresField("font_size")]
        public string fontSize;
        [StructuresField("text_format")]
        public int textFormat;
        [StructuresField("combine_dim")]
        public int combineEqualDimensions;
        [StructuresField("dim_related")]
        public int dimensionRelatedTo;
        [StructuresField("total_dist")]
        public int totalDimensionConstructAs;
        [StructuresField("write_uda")]
        public int writeLengthToUDA;
        [StructuresField("uda_name")]
        public string UDA_LengthPropertyName;
        [StructuresField("uda_len_type")]
        public int UDA_LengthPropertyType;
    }

}
