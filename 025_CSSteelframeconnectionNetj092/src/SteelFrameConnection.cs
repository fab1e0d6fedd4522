/*
 * Defines the dialog field set and a connection that joins one primary part to one or more
 * secondary parts. Run asks the Security singleton for permission, inserts and removes a throwaway
 * beam, then turns each dialog value into a property of a SteelFrameConnections worker. It then
 * calls CreateStdConnection with Primary and Secondaries. The integer cutback type is mapped to
 * text first, because the cutback distance is only forwarded for the fixed type. Blank values are
 * skipped so the worker keeps its own settings, and a refused permission, no secondaries or an
 * exception make Run return false.
 */
using System;
using System.Windows.Forms;

using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Solid;

using Tekla.Structures.Plugins;

namespace CS_Steel_frame_connection_Net_j092
{
    /// <summary>
    /// Holds one value per dialog attribute. Tekla fills each field by the name in its
    /// StructuresField attribute, which for the four placement switches differs from the C# name
    /// (Dimples, Lipcut, Notch, Swage).
    /// </summary>
    public class SteelFrameConnectionData
    {
        public SteelFrameConnectionData()
        {
        }
        /// <summary>
        /// CutbackType, CutBackDist, CutbackOrigin and SwageSizeType are read only by
        /// SteelFrameConnection.Run; HowickDetail.Run does not read them.
        /// </summary>
        [StructuresField("CutbackType")]
        public int CutbackType;
        [StructuresField("CutBackDist")]
        public double CutBackDist;
        [StructuresField("NotchSize")]
        public double NotchSize;
        [StructuresField("LipcutSize")]
        public double LipcutSize;
        [StructuresField("SwageSize")]
        public double SwageSize;
        [StructuresField("DimpleSize")]
        public double DimpleSize;
        /// <summary>
        /// For the four placement switches, 1 means off and any other value means on.
        /// </summary>
        [StructuresField("Dimples")]
        public int PlaceDimples;
        [StructuresField("Lipcut")]
        public int PlaceLipcut;
        [StructuresField("Notch")]
        public int PlaceNotch;
        [StructuresField("Swage")]
        public int PlaceSwage;
        [StructuresField("UseTrussTool")]
        public int UseTrussTool;
        [StructuresField("DimpleBackmark")]
        public double DimpleBackmark;
        [StructuresField("TrussCutSize")]
        public double TrussCutSize;
        [StructuresField("DimpleOuterOversize")]
        public double DimpleOuterOversize;
        [StructuresField("CutbackOrigin")]
        public int CutbackOrigin;
        [StructuresField("SwageSizeType")]
        public int SwageSizeType;
    }

    /// <summary>
    /// Registered as a connection placed on the collision plane, and it accepts several secondary
    /// parts, which Run passes on together.
    /// </summary>
    [Plugin("CS_Steel_frame_connection_Net_j092")]
    [PluginUserInterface("CS_Steel_frame_connection_Net_j092.SteelFrameConnectionDialog")]
    [PositionType(PositionTypeEnum.COLLISION_PLANE)]
    [SecondaryType(ConnectionBase.SecondaryType.SECONDARYTYPE_MULTIPLE)]
    [AutoDirectionType(AutoDirectionTypeEnum.AUTODIR_BASIC)]
    public class SteelFrameConnection : ConnectionBase
    {
        private SteelFrameConnectionData inputValues;
        /// <summary>
        /// Assigned here, again in the constructor and again inside Run, so each permitted Run
        /// works with a freshly created Model handle.
        /// </summary>
        private Model myModel = new Model();
        
        /// <summary>
        /// Method: SteelFrameConnection
        /// Summary: Connection constructor
        /// </summary>
        /// <param name="data">Plugin input data</param>
        public SteelFrameConnection(SteelFrameConnectionData data)
        {
            inputValues = data;
            myModel = new Model();
        }

        /// <summary>
        /// Method: Run
        /// Summary: Creates the connection between the primary and secondaries
        /// </summary>
        /// <returns>True if the connection was created</returns>
        override public Boolean Run()
        {
            Boolean success = false;
           
            try
            {
                pelnovel.Security security = pelnovel.Security.GetInstance();
                security.SecretProgramNameString = Security.APRODCONN;
                security.SecretVersionNumberString = Security.VERSIONNUMBER;
                if (security.ObtainPermission(true))
                {
                    myModel = new Model();
                    // Unlike the detail, the throwaway beam is only inserted after permission has
                    // been granted.
                    this.DummyForceLibraryLink();
                    // At least one secondary part is needed; with none nothing is created and Run
                    // returns false.
                    if (this.Secondaries.Count > 0)
                    {
                        // GetCutBackType is stored before the Fixed comparison below, because that
                        // comparison reads the text stored in CutBackType.
                        SteelFrameConnections classFrameConns
                            = new SteelFrameConnections();

                        // Cutback distance
                        classFrameConns.CutBackType
                            = GetCutBackType();
                        // The cutback distance is only passed on when the type is "Fixed" (compared
                        // ignoring case); with "Off" the worker keeps its own distance.
                        if (String.Compare(classFrameConns.CutBackType,
                                "Fixed", true) == 0)
                        {
                            classFrameConns.CutBackDistance
                                = inputValues.CutBackDist;
                        }

                        // IsDefaultValue is true for a blank dialog field, so a guarded value
                        // replaces the worker's own only when the user entered it.
                        if (!IsDefaultValue(inputValues.LipcutSize))
                        {
                            classFrameConns.MinLipCutSize = inputValues.LipcutSize;
                        }
                        if (!IsDefaultValue(inputValues.NotchSize))
                        {
                            classFrameConns.MinNotchSize = inputValues.NotchSize;
                        }
                        
                        // An entered 0 limits swaging to one side; any other value leaves
                        // LimitToOneSide false.
                        classFrameConns.LimitToOneSide =
                            (inputValues.SwageSizeType == 0) ? true : false;
                        // Example: SwageSizeType 0 with a blank swage size sets MinSwageSize to
                        // 0.0, while SwageSizeType 1 with a blank size keeps the worker's own
                        // minimum; an entered size wins in both cases.
                        if (!IsDefaultValue(inputValues.SwageSize))
                        {
                            classFrameConns.MinSwageSize = inputValues.SwageSize;
                        }
                        else if (classFrameConns.LimitToOneSide)
                        {
                            classFrameConns.MinSwageSize = 0.0;
                        }
                        if (!IsDefaultValue(inputValues.DimpleSize))
                        {
                            classFrameConns.DimpleSize = inputValues.DimpleSize;
                        }
                        // An entered 0 turns the truss tool on and any other entered value turns
                        // it off; a blank field leaves the worker's setting.
                        if (!IsDefaultValue(inputValues.UseTrussTool))
                        {
                            classFrameConns.TrussTool =
                                (inputValues.UseTrussTool == 0) ? true : false;
                        }
                        if (!IsDefaultValue(inputValues.TrussCutSize))
                        {
                            classFrameConns.TrussCutLength
                                = inputValues.TrussCutSize;
                        }
                        if (!IsDefaultValue(inputValues.DimpleOuterOversize))
                        {
                            classFrameConns.SetDimpleOuterOversize
                                = inputValues.DimpleOuterOversize;
                        }
                        // The origin is passed through as the raw integer from the dialog; a blank
                        // field leaves the worker's own origin.
                        if (!IsDefaultValue(inputValues.CutbackOrigin))
                        {
                            classFrameConns.SetCutbackOrigin
                                = inputValues.CutbackOrigin;
                        }
                        // These switches are written even when blank: 1 turns a feature off and
                        // every other value turns it on.
                        classFrameConns.PlaceDimples
                            = (inputValues.PlaceDimples != 1) ? true : false;
                        classFrameConns.PlaceLipcut
                            = (inputValues.PlaceLipcut != 1) ? true : false;
                        classFrameConns.PlaceSwage
                            = (inputValues.PlaceSwage != 1) ? true : false;
                        classFrameConns.PlaceNotch
                            = (inputValues.PlaceNotch != 1) ? true : false;

                        if (!IsDefaultValue(inputValues.DimpleBackmark))
                        {
                            classFrameConns.DimpleBackmark =
                                inputValues.DimpleBackmark;
                        }
                        // Passes the whole Secondaries list in one call, and the worker's boolean
                        // result becomes Run's return value.
                        success = classFrameConns.CreateStdConnection(Primary,
                                                                Secondaries);
                    }
                }
            }
            catch (System.Exception e)
            {
                // The exception text is kept only in a local, so any failure shows to the caller
                // just as a false result.
                string s = e.ToString();
            }
            return success;
        }

        /// <summary>
        /// Method: DummyForceLibraryLink
        /// Summary: Force a link to the pelnovel library which holds the
        ///          important libraries which get dragged in dynamically.
        ///          Any reference will work.
        /// </summary>
        private void DummyForceLibraryLink()
        {
            // Inserts a 100 mm beam along Y from the origin and then deletes it, so the model is
            // meant to keep no new part.
            Beam onlyToForceLibraryLinkBeam =
                new Beam(new Point(0.0, 0.0, 0.0), new Point(0.0, 100.0, 0.0));
            onlyToForceLibraryLinkBeam.Profile.ProfileString
                = "STD_KSEC_ASC_UNIVERSAL_SECTIONS";
            onlyToForceLibraryLinkBeam.Class = "2";
            onlyToForceLibraryLinkBeam.Insert();
            onlyToForceLibraryLinkBeam.Delete();
        }

        /// <summary>
        /// Method: GetCutBackType
        /// Summary: Converts the input manual selecttion field back to a 
        ///          string recognised by Tekla
        /// </summary>
        /// <returns>The cutback type</returns>
        private string GetCutBackType()
        {
            // Starting from Off means any CutbackType other than 1 yields Off, including 0, 2,
            // negatives and a blank field. Example: 1 gives Fixed and the distance is forwarded,
            // while 3 gives Off and it is not.
            string retType = "Off";
            switch (inputValues.CutbackType)
            {
                case 1:
                    retType = "Fixed";
                    break;
                case 2:
                    retType = "Off";
                    break;
            }
            return retType;
        }
    } //class
} //namespace
