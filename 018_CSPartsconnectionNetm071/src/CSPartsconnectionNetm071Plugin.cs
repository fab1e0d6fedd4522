/*
 * Runs as a Tekla Structures plugin that joins two or three picked parts with a connection built
 * from a pair of picked points. DefineInput collects the parts and points and passes them to
 * StructuresDataPlugin, which validates them and exposes them as wall, slab and thirdPart. Run
 * checks input and permission, then moves through several local coordinate systems and drives
 * PartsConnection through a fixed order of compute and create steps. The user's original work
 * plane is restored and the temporary beam removed once the steps finish, even when one of them
 * throws.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Plugins;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Geometry3d;
using _Model = Tekla.Structures.Model;
using CSlib = pelnovel;
using CSDef = pelnovel.Definition;

namespace CS_Parts_connection_Net_m071
{
    /// <summary>
    /// Plugin entry class; the form named in PluginUserInterface supplies the dialog values read
    /// through mData.
    /// </summary>
    [Plugin("CS_Parts_connection_Net_m071")]
    [PluginUserInterface("CS_Parts_connection_Net_m071.CSPartsconnectionNetm071Form")]
    public class CSPartsconnectionNetm071Plugin : PluginBase
    {
        #region Variables

        /// <summary>
        /// Wraps the dialog data and the resolved input objects; PartsConnection receives it by
        /// reference, so both work on the same instance.
        /// </summary>
        private StructuresDataPlugin mData;
        private CSlib.CSLocalization localisation;
        /// <summary>
        /// Replaced with a new Model at the start of each build in Run.
        /// </summary>
        private _Model.Model modelObj;
        /// <summary>
        /// Only DefineInput fills this; Run treats null as a sign that this instance never picked
        /// input and falls back to the list it is given.
        /// </summary>
        private List<PluginBase.InputDefinition> inputList;

        #endregion

        #region composite
        /// <summary>
        /// Localisation is set here because DefineInput and SetInputObjects both read prompts from
        /// it.
        /// </summary>
        public CSPartsconnectionNetm071Plugin(StructuresData _data)
        {
            mData = new StructuresDataPlugin(this, _data);
            modelObj = new _Model.Model();
            Localise();
        }

		public override List<InputDefinition> DefineInput()
        {
            Picker picker = new Picker();
            /// Get input
            inputList = new List<InputDefinition>(); //  Needs to be filled otherwise, below, SetInputObjects(null) will be called if Pickpoint is the last of the input

            try
            {
                // The picked objects are cast to Part, and the loop below keeps at most the first
                // three.
                ModelObjectEnumerator numerator = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_PARTS, localisation.GetText("PickSlab"));
                // Picking repeats until at least two parts are selected, so a single part is
                // rejected with an error prompt.
                while (numerator.GetSize() <= 1)
                {
                    numerator = picker.PickObjects(Picker.PickObjectsEnum.PICK_N_PARTS, localisation.GetText("PickError") + CSDef.endl + localisation.GetText("PickSlab"));
                }
                while (numerator.MoveNext())
                {
                    Part part = numerator.Current as Part;
                    inputList.Add(new PluginBase.InputDefinition(part.Identifier));
                    if (inputList.Count == 3)
                    {
                        break;
                    }
                }

                // Two points follow the parts, so a full pick yields four or five entries: two or
                // three parts, then the points.
                Point p1 = picker.PickPoint(localisation.GetText("PickPart1"));
                Point p2 = picker.PickPoint(localisation.GetText("PickPart2"));
                inputList.Add(new PluginBase.InputDefinition(p1));
                inputList.Add(new PluginBase.InputDefinition(p2));
            }
            catch { }

            mData.SetInputObjects(inputList, localisation);
            return inputList;
        }

        /// <summary>
        /// Inserts a beam and then deletes it, so the model ends the call without this beam.
        /// </summary>
        private void CreateFastBoneObject()
        {
            var tbTmp = new Beam(new Point(0, 0, 0), new Point(0, 100, 0));
            tbTmp.Profile.ProfileString = "I 980-250-30-25";
            tbTmp.Class = "7";
            tbTmp.Insert();
            tbTmp.Delete();
        }

        public override bool Run(List<InputDefinition> input)
        {
            // A null or empty list stops the run with false; every other path, failures included,
            // returns true.
            if (input == null || input.Count <= 0)
            {
                return false;
            }

            try
            {
                CSlib.Security security = CSlib.Security.GetInstance();
                security.SecretProgramNameString = "105";
                security.SecretVersionNumberString = program.version;

                // The whole build is skipped unless permission is granted, but Run still returns
                // true.
                bool permission = security.ObtainPermission(true);

                if (inputList == null)
                {
                    inputList = input;
                    mData.SetInputObjects(inputList, localisation);
                }

                if (permission)
                {
                    if (mData.isInputValid)
                    {
                        WorkPlaneHandler workPlaneHandler = null;
                        TransformationPlane orgTransformationPlane = null;
                        PartsConnection pc = null;

                        try
                        {
                            modelObj = new _Model.Model();
                            workPlaneHandler = modelObj.GetWorkPlaneHandler();
                            orgTransformationPlane = workPlaneHandler.GetCurrentTransformationPlane();

                            pc = new PartsConnection(ref mData, ref modelObj, localisation);

                            // cs and GPoint start as the wall's system and origin and keep those
                            // values unless ComputeHelpPoints assigns them before it throws.
                            CoordinateSystem cs = mData.wall.GetCoordinateSystem();
                            Point GPoint = cs.Origin;

                            try
                            {
                                pc.ComputeHelpPoints(mData.wall, mData.slab, out cs, out GPoint, mData.thirdPart);
                            }
                            catch (Exception Exc)
                            { Exc.ToString(); }

                            CSlib.SetPlane planeWall2 = new CSlib.SetPlane(modelObj);
                            planeWall2.AddModelObjects(new ModelObject[] { mData.wall, mData.slab });
                            if (mData.thirdPart != null)
                            { planeWall2.AddModelObjects(new ModelObject[] { mData.thirdPart }); }
                            // The parts are viewed in the helper coordinate system only long
                            // enough to test which side of Z the slab is on.
                            planeWall2.Begin(cs);

                            int dir = 1;
                            // Example: if the slab is not in minus Z, dir is -1 and the plane
                            // below is built with its X axis reversed.
                            if (pc.IsSlabInMinusZ(mData.slab) == false) { dir = -1; }

                            planeWall2.End();

                            planeWall2.AddModelObjects(new ModelObject[] { (ModelObject)PartsConnection.slabSideLineBeam });
                            planeWall2.AddPoints(new Point[] { cs.Origin, GPoint });
                            // This plane stays open until the end of the build, so every later
                            // step works in this flipped system.
                            planeWall2.Begin(cs.Origin, cs.AxisX * dir, cs.AxisY);
                            Point vBase;
                            pc.MoveCoordSystem(mData.wall, mData.slab, GPoint, out vBase);

                            var planeSlabSideLine = new CSlib.SetPlane(modelObj);
                            planeSlabSideLine.AddModelObjects(new ModelObject[] { (ModelObject)PartsConnection.slabSideLineBeam });
                            planeSlabSideLine.AddModelObjects(new ModelObject[] { mData.wall, mData.slab });

                            // A second plane at vBase is nested inside the first and must be
                            // closed before it, as the ends below do.
                            planeSlabSideLine.Begin(new CoordinateSystem(vBase, new Vector(1000, 0, 0), new Vector(0, 1000, 0)));


                            // Swaps the ends so that the side-line beam's start X is not greater
                            // than its end X in this plane, and saves the change with Modify.
                            if (CSlib.Compare.GT(PartsConnection.slabSideLineBeam.StartPoint.X, PartsConnection.slabSideLineBeam.EndPoint.X) == true)
                            {
                                Point pTemp = new Point(PartsConnection.slabSideLineBeam.StartPoint);
                                PartsConnection.slabSideLineBeam.StartPoint = PartsConnection.slabSideLineBeam.EndPoint;
                                PartsConnection.slabSideLineBeam.EndPoint = pTemp;
                                PartsConnection.slabSideLineBeam.Modify();
                            }

                            CSlib.SetPlane setPlane = new CSlib.SetPlane(modelObj);
                            CoordinateSystem cs2 = mData.wall.GetCoordinateSystem();
                            setPlane.AddModelObjects(new ModelObject[] { mData.wall });
                            // This plane is opened and closed right away around the wall and two
                            // points, without wrapping any later steps.
                            setPlane.Begin(cs2);
                            Vector vPoz = new Vector(0, 0, 100);
                            Point pExtra = mData.wall.GetSolid().MaximumPoint;
                            setPlane.AddPoints(new Point[] { vPoz, pExtra });
                            setPlane.End();

                            // The side beam is prepared for cuts before any fitting or cut is
                            // created.
                            pc.ComputeSlabSideBeamForCuts(mData.slab);

                            // A fitting is created only when the first cut option is above zero
                            // and the second is zero.
                            if (mData.cutsCB1 > 0 && mData.cutsCB2 == 0)
                            { pc.CreateFitting(mData.wall, mData.slab, cs); }

                            // The anchor layout in X is computed before the creation calls that
                            // follow.
                            pc.ComputeAnchorDistributionInX(mData.wall, mData.slab);

                            //  main function to create wall / slab connection setup

                            pc.CreateCCPDetails(mData.wall, mData.slab, mData.thirdPart, cs);
                            // Creation runs in this order: details, parts, items, seams, joints,
                            // slab cuts, extra cuts.
                            pc.CreateCCPParts(mData.wall, mData.slab, mData.thirdPart, cs);
                            pc.CreateItems(mData.wall, mData.slab, mData.thirdPart, cs);
                            pc.CreateCCPSeams(mData.wall, mData.slab, cs);
                            pc.CreateCCPJoints(mData.wall, mData.slab);
                            pc.CreateSlabCuts(mData.wall, mData.slab, cs);
                            pc.CreateExtraCuts(mData.wall, mData.slab, cs);

                            CreateFastBoneObject();
                            // Planes close in the reverse of their opening order, inner plane
                            // first.
                            planeSlabSideLine.End();
                            planeWall2.End();
                        }
                        catch (Exception Exc)
                        { Exc.ToString(); }
                        finally
                        {
                            if (pc != null)
                            {
                                // Deletes the temporary beam whether the build finished or threw.
                                pc.deleteTempBeam();
                            }
                            if (workPlaneHandler != null && orgTransformationPlane != null)
                            {
                                // Restores the plane saved before any change, so the user's view
                                // is the same after a failure.
                                workPlaneHandler.SetCurrentTransformationPlane(orgTransformationPlane);
                            }
                        }

                    }
                }
            }
            catch (Exception Exc)
            { Exc.ToString(); }
            return true;
        }
        #endregion

        #region private_methods
        /// <summary>
        /// Called from the constructor, before anything reads the localisation.
        /// </summary>
        private void Localise()
        {
            localisation = LayoutConstants.bx;
        }

        #endregion

    }
}
