/*
 * Runs as an end detail on one main part at one picked point. Run first inserts and removes a
 * throwaway beam, then asks the Security singleton for permission. Only when permission is granted
 * does it copy the dialog values into a SteelFrameConnections worker and pass it the primary part
 * and the picked point. Values the user left blank are skipped so the worker keeps its own
 * settings, while the four placement switches are always written. A refused permission, a wrong
 * number of points or any exception makes Run return false.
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
    /// Registered as an end detail that takes no secondary parts, so Run has only Primary and the
    /// picked Positions to work from.
    /// </summary>
    [Plugin("CS_Steel_frame_detail_Net_d092")]
    [PluginUserInterface("CS_Steel_frame_connection_Net_j092.SteelFrameDetailDialog")]
    [PositionType(PositionTypeEnum.MIDDLE_PLANE)]
    [SecondaryType(ConnectionBase.SecondaryType.SECONDARYTYPE_ZERO)]
    [DetailType(DetailTypeEnum.END)]
    [AutoDirectionType(AutoDirectionTypeEnum.AUTODIR_SEATING)]
    public class HowickDetail : ConnectionBase
    {
        /// <summary>
        /// Dialog values handed in by Tekla when the detail is built; Run only reads them and never
        /// writes back to them.
        /// </summary>
        private SteelFrameConnectionData inputValues;
        /// <summary>
        /// Handle to the open model, created in the constructor and created again at the start of
        /// each permitted Run.
        /// </summary>
        private Model myModel;

        /// <summary>
        /// Method: HowickDetail
        /// Summary: Detail constructor
        /// </summary>
        /// <param name="data">Plugin input data</param>
        public HowickDetail(SteelFrameConnectionData data)
        {
            inputValues = data;
            myModel = new Model();
        }

        /// <summary>
        /// Method: Run
        /// Summary: Creates the detail at the picked position
        /// </summary>
        /// <returns>True if the detail was created</returns>
        override public Boolean Run()
        {
            Boolean success = false;
            // Called before the permission check, so the temporary beam is inserted and deleted
            // even when permission is later refused.
            this.DummyForceLibraryLink();
           
            try
            {
                // Program name and version are set on the shared instance before ObtainPermission
                // is called, and nothing below runs unless that call returns true.
                pelnovel.Security security = pelnovel.Security.GetInstance();
                security.SecretProgramNameString = Security.APRODDLL;
                security.SecretVersionNumberString = Security.VERSIONNUMBER;
                if (security.ObtainPermission(true))
                {
                    myModel = new Model();
                    // A detail needs exactly one picked point; with zero or several points the
                    // worker is never created and Run returns false.
                    if (this.Positions.Count == 1)
                    {
                        SteelFrameConnections classFrameConns = new SteelFrameConnections();

                        // IsDefaultValue is true for a field left blank in the dialog, so each
                        // guarded assignment overrides the worker's value only when the user
                        // entered one.
                        if (!IsDefaultValue(inputValues.LipcutSize))
                        {
                            classFrameConns.MinLipCutSize = inputValues.LipcutSize;
                        }
                        if (!IsDefaultValue(inputValues.NotchSize))
                        {
                            classFrameConns.MinNotchSize = inputValues.NotchSize;
                        }
                        if (!IsDefaultValue(inputValues.SwageSize))
                        {
                            classFrameConns.MinSwageSize = inputValues.SwageSize;
                        }
                        if (!IsDefaultValue(inputValues.DimpleSize))
                        {
                            classFrameConns.DimpleSize = inputValues.DimpleSize;
                        }
                        // An entered 0 turns the truss tool on and any other entered value turns
                        // it off; a blank field leaves the worker's own setting.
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
                        // These four switches are not guarded by IsDefaultValue: 1 turns the
                        // feature off and every other value, 0 for example, turns it on.
                        classFrameConns.PlaceDimples
                            = (inputValues.PlaceDimples != 1) ? true : false;
                        classFrameConns.PlaceSwage
                            = (inputValues.PlaceSwage != 1) ? true : false;
                        classFrameConns.PlaceNotch
                            = (inputValues.PlaceNotch != 1) ? true : false;
                        classFrameConns.PlaceLipcut
                            = (inputValues.PlaceLipcut != 1) ? true : false;

                        if (!IsDefaultValue(inputValues.DimpleBackmark))
                        {
                            classFrameConns.DimpleBackmark =
                                inputValues.DimpleBackmark;
                        }
                        // The worker's boolean result becomes the value Run returns.
                        success = classFrameConns.CreateConnectionAtPoint(Primary, Positions[0]);
                    }
                }
            }
            catch (System.Exception e)
            {
                // The exception text is kept in a local and reported nowhere, so a failure shows
                // only as Run returning false.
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
            // meant to keep no new part from this call.
            Beam onlyToForceLibraryLinkBeam = 
                new Beam(new Point(0.0, 0.0, 0.0), new Point(0.0, 100.0, 0.0));
            onlyToForceLibraryLinkBeam.Profile.ProfileString 
                = "STD_KSEC_ASC_UNIVERSAL_SECTIONS";
            onlyToForceLibraryLinkBeam.Class = "2";
            onlyToForceLibraryLinkBeam.Insert();
            onlyToForceLibraryLinkBeam.Delete();
        }
    } //class
} //namespace
