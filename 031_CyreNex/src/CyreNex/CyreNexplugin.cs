/*
 * Builds a plaster wall on one picked part as a Tekla Structures plugin. DefineInput lets the user
 * pick the part and passes it to the StructuresDataPlugin, which holds the selected wall and all
 * settings. Run gets permission from Security and may load wall-type settings through
 * WallDataBridge. It then derives a local coordinate system from the wall's geometry and its layer
 * and frame widths, and calls PlasterWall to create the wall in that plane. The public Set methods
 * write into the same dataPlugin fields that GetOffset and PlasterWall read, and pass each value
 * on to Between.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

using pelnovel;
using Tekla.Structures.Plugins;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Model;
using Tekla.Structures.Geometry3d;
using Model = Tekla.Structures.Model.Model;

namespace CyreNex
{
    /// <summary>
    /// With NOT_DEPENDENT the plugin is not re-run when the picked input part is modified.
    /// </summary>
    [InputObjectDependency(PluginBase.InputObjectDependency.NOT_DEPENDENT)]
    [Plugin("CyreNex")]
    [PluginUserInterface("CyreNex.CyreNexForm")]
	public class CyreNexPlugin : PluginBase
	{
		/// <summary>
		/// Shared state for the whole plugin: Run, GetOffset, the width helpers and every Set
		/// method read or write its fields.
		/// </summary>
		private StructuresDataPlugin dataPlugin;
		/// <summary>
		/// Stays null until DefineInput runs on this instance; Run checks for null to decide
		/// whether to use the input Tekla passes in.
		/// </summary>
		private List <InputDefinition> inputList;
        private Model model;
        private CSLocalization localization;

		public CyreNexPlugin(StructuresData data)
		{
            // Localization has to exist before dataPlugin is built, because the constructor is
            // handed it.
            InitializeLocalization();               
			dataPlugin = new StructuresDataPlugin ( this, data, localization );
            model = new Model();           
		}

		/// <summary>
		/// If the pick is cancelled or fails, the list stays empty, and that empty list is still
		/// given to dataPlugin and returned.
		/// </summary>
		public override List<InputDefinition> DefineInput()
		{
			inputList = new List <InputDefinition>();

			Picker picker = new Picker();

			try
			{
				// The prompt shown during the pick is looked up in the string table and translated
				// through localization.
				ModelObject modelObject = picker.PickObject ( Picker.PickObjectEnum.PICK_ONE_PART, localization.GetText ( EmbeddedStringTable.GetString ( 59761 )));
				inputList.Add(new InputDefinition( modelObject.Identifier ));	
			}
			catch
			{
				// Input selection was cancelled
			}
			
			dataPlugin.SetInputObjects(inputList);
            return inputList;			
		}

		/// <summary>
		/// Returns true in every case, including denied permission and any caught exception; an
		/// exception stops the run at the step where it was thrown.
		/// </summary>
		public override bool Run(List<InputDefinition> input)
		{
			try
			{
                Security security = Security.GetInstance();
                security.SecretProgramNameString = EmbeddedStringTable.GetString(59717);
                security.SecretVersionNumberString = EmbeddedStringTable.GetString(23488);

                // No model change is made unless ObtainPermission returns true.
                bool result = security.ObtainPermission();

                if (result)
                {
                    // A beam from the origin to (10, 0, 0) is inserted and then deleted at once,
                    // before any wall work starts.
                    Beam testBeam = new Beam();
                    testBeam.Class = EmbeddedStringTable.GetString(23722);
                    testBeam.StartPoint = new Point();
                    testBeam.EndPoint = new Point(10, 0, 0);
                    testBeam.Profile.ProfileString = EmbeddedStringTable.GetString(59677);
                    testBeam.Insert();
                    testBeam.Delete();

                    // When DefineInput has not run on this instance, inputList is null, so the
                    // input Tekla supplies is taken and handed to dataPlugin.
                    if ( inputList == null )
                    {
                        inputList = input;
			            dataPlugin.SetInputObjects ( inputList );
                    }
                    
                    if ( dataPlugin.isInputValid )
                    {
                        // For group type 1 the wall-type user property is read from the selected
                        // wall. The seven Push calls run only when both that type and
                        // configFilePath are non-empty.
                        if ( dataPlugin.groupType == 1 )
                        {
                            string sWallType = string.Empty;
                            dataPlugin.selectedWall.GetUserProperty ( dataPlugin.udaWallType, ref sWallType );
                            WallDataBridge dataBridge = new WallDataBridge ( this, dataPlugin.configFilePath );

                            if ( sWallType != string.Empty && dataPlugin.configFilePath != string.Empty )
                            {
                                dataBridge.PushBoardLayers ( sWallType );
                                dataBridge.PushFrameValues ( sWallType );
                                dataBridge.PushFrame2Values ( sWallType );
                                dataBridge.PushInsulationValues ( sWallType );
                                dataBridge.PushPlateValues ( sWallType );
                                dataBridge.PushProfileValues ( sWallType );
                                dataBridge.PushResistances ( sWallType );
                            }
                        }

                        // The order matters: the base system comes from the wall, then GetOffset
                        // moves its origin along local Z, and only then is it made the current
                        // plane.
                        CoordinateSystem sl = GetWallCoordinateSystem();

                        sl = GetOffset(sl);

                        SetPlane plane = new SetPlane(this.model);
                        // PlasterWall creates its objects between Begin and End, so it works in
                        // the plane sl.
                        plane.Begin(sl);
                        {
                            PlasterWall plasterWall = new PlasterWall(this.dataPlugin,this.model,this.dataPlugin.selectedWall);                                
                            plasterWall.CreateWall();                                    
                        }

                        plane.End();    
                    }
                }                   
			}
			catch(Exception exc)
			{
				exc.ToString();
			}
			return true;
		}

        #region OtherMethods

        private void InitializeLocalization()
        {
            this.localization = new CSLocalization(EmbeddedStringTable.GetString(23609));
        }

        /// <summary>
        /// Chooses the wall's working axes. Parts that are not a ContourPlate use their own system
        /// unchanged. For a contour plate whose local X has a nonzero Z, X and Y are swapped and
        /// the origin becomes the midpoint of the first two contour points, so the contour needs at
        /// least two points. For example (0,0,0) and (1000,0,0) give (500,0,0). If X is level but Y
        /// points down, Y is reversed and the plate origin kept. Otherwise the plate's own system
        /// is used.
        /// </summary>
        private CoordinateSystem GetWallCoordinateSystem()
        {
            CoordinateSystem systen = new CoordinateSystem();

            bool ContourType = this.dataPlugin.selectedWall.GetType() == typeof(ContourPlate);

            if ( ContourType == true )
            {               
                Vector sec_vector = this.dataPlugin.selectedWall.GetCoordinateSystem().AxisX;
                Vector thrd_vector = this.dataPlugin.selectedWall.GetCoordinateSystem().AxisY;
                ArrayList pointsList = (this.dataPlugin.selectedWall as ContourPlate).Contour.ContourPoints;
                
                if (!Compare.ZR(sec_vector.Z))
                {
                    Point fPoint = pointsList[0] as Point;
                    Point lPoint = pointsList[1] as Point;

                    systen.AxisX = thrd_vector;
                    systen.AxisY = sec_vector;
                    systen.Origin = new Point((fPoint.X + lPoint.X) / 2, (fPoint.Y + lPoint.Y) / 2, (fPoint.Z + lPoint.Z) / 2);
                  
                }
                else
                    if (Compare.LT(thrd_vector.Z, 0.0))
                    {
                        systen.AxisX = sec_vector;
                        systen.AxisY = thrd_vector * -1.0;
                        systen.Origin = this.dataPlugin.selectedWall.GetCoordinateSystem().Origin;
                    }
                    else
                    {
                        systen = this.dataPlugin.selectedWall.GetCoordinateSystem();
                    }
            }
            else
            {
                systen = this.dataPlugin.selectedWall.GetCoordinateSystem();
            }            
            
            return systen;
        }

        /// <summary>
        /// Builds a new origin in the local frame of system, moving only along local Z from 0, then
        /// passes it to the plane through AddPoints before End. The resulting point becomes the
        /// origin of the same system object that was passed in, which is also returned.
        /// </summary>
        private CoordinateSystem GetOffset(CoordinateSystem system)
        {
            SetPlane plane = new SetPlane(this.model);
            plane.Begin(system);

            Point origin = new Point();
            Point pointMax = this.dataPlugin.selectedWall.GetSolid().MaximumPoint;
            Point pointMin = this.dataPlugin.selectedWall.GetSolid().MinimumPoint;

            // Half the bounding-box extent along local Z. For example, with a minimum Z of -50 and
            // a maximum of 50 it is 50.
            double wallWidth = (pointMax.Z - pointMin.Z) / 2.0;
            double halfProfWidth = this.GetProfileWidth() / 2.0;
            double lyWidth1 = GetLayerWidth(true);
            double lyWidth2 = GetLayerWidth(false);

            // Frame types 1 and 3 add the profile width to doubleFrameWidth. Types 2 and 4
            // subtract it, and when doubleFrameWidth is zero it is first set to two profile widths
            // and written back to dataPlugin. For example, profile 70 and width 0 give 140 - 70 =
            // 70. Any other type leaves 0.
            double doubleFrameWidth = 0.0;
            if ( this.dataPlugin.frameType == 1 || this.dataPlugin.frameType == 3 )
            {
                doubleFrameWidth = this.GetProfileWidth() + this.dataPlugin.doubleFrameWidth;
            }
            else
                if ( this.dataPlugin.frameType == 2 || this.dataPlugin.frameType == 4 )
                {
                    if ( Compare.ZR ( this.dataPlugin.doubleFrameWidth ))
                    {
                        this.dataPlugin.doubleFrameWidth = this.GetProfileWidth() * 2;
                    }

                    doubleFrameWidth = this.dataPlugin.doubleFrameWidth - this.GetProfileWidth();
                }

            // The wall position picks which side the origin is shifted toward. Any value other
            // than 0 to 3 leaves origin.Z at 0. For example, case 2 with wallWidth 100,
            // halfProfWidth 35, lyWidth2 25 and no extra offset gives -(100 - 60) = -40.
            switch (this.dataPlugin.wallPosition)
            {
                case 0:
                    {                          
                        // Case 0 centres between the two board stacks. With lyWidth2 30, lyWidth1
                        // 10, no extra offset and no double frame it gives +10.
                        origin.Z = origin.Z + ((lyWidth2 - lyWidth1) / 2) - this.dataPlugin.extraOffset - (doubleFrameWidth / 2);
                        break;
                    }
                case 2:
                    {
                        origin.Z = origin.Z - (wallWidth - (halfProfWidth + lyWidth2) + this.dataPlugin.extraOffset);
                        break;
                    }
                case 1:
                    {
                        origin.Z = origin.Z + (wallWidth - (halfProfWidth + lyWidth1) + this.dataPlugin.extraOffset - doubleFrameWidth );
                        break;
                    }
                case 3:
                    {
                        origin.Z = origin.Z - (doubleFrameWidth / 2) + this.dataPlugin.extraOffset;
                        break;
                    }
            }

            plane.AddPoints(origin);

            plane.End();

            // Writes the new origin into the caller's object, so the system passed in is changed
            // as well as returned.
            system.Origin = origin;

            return system;
        }

        /// <summary>
        /// Returns the widest first profile dimension among the ten profile roles whose index is at
        /// least 0, or 0 when none is set. The second-set fields such as bottomProfile2 are not
        /// checked. Each index must be valid for beamProfile.
        /// </summary>
        private double GetProfileWidth()
        {
            double valor = 0.0;

            if (this.dataPlugin.winVerProfile >= 0)
            {
                valor = this.ComparisonWidth(this.dataPlugin.beamProfile[this.dataPlugin.winVerProfile], valor);
            }
            if (this.dataPlugin.doorVertProfile >= 0)
            {
                valor = this.ComparisonWidth(this.dataPlugin.beamProfile[this.dataPlugin.doorVertProfile], valor);
            }
            if (this.dataPlugin.winHorProfile >= 0)
            {
                valor = this.ComparisonWidth(this.dataPlugin.beamProfile[this.dataPlugin.winHorProfile], valor);
            }
            if (this.dataPlugin.doorHorProfile >= 0)
            {
                valor = this.ComparisonWidth(this.dataPlugin.beamProfile[this.dataPlugin.doorHorProfile], valor);
            }
            if (this.dataPlugin.topProfile >= 0)
            {
                valor = this.ComparisonWidth(this.dataPlugin.beamProfile[this.dataPlugin.topProfile], valor);
            }
            if (this.dataPlugin.endVerProfile >= 0)
            {
                valor = this.ComparisonWidth(this.dataPlugin.beamProfile[this.dataPlugin.endVerProfile], valor);
            }
            if (this.dataPlugin.stVerProfile >= 0)
            {
                valor = this.ComparisonWidth(this.dataPlugin.beamProfile[this.dataPlugin.stVerProfile], valor);
            }
            if (this.dataPlugin.midLineProfile >= 0)
            {
                valor = this.ComparisonWidth(this.dataPlugin.beamProfile[this.dataPlugin.midLineProfile], valor);
            }
            if (this.dataPlugin.verticalProfile >= 0)
            {
                valor = this.ComparisonWidth(this.dataPlugin.beamProfile[this.dataPlugin.verticalProfile], valor);
            }
            if (this.dataPlugin.bottomProfile >= 0)
            {
                valor = this.ComparisonWidth(this.dataPlugin.beamProfile[this.dataPlugin.bottomProfile], valor);
            }
            return valor;
        }

        /// <summary>
        /// Keeps valor unless the first value from PlasterWall.GetProfileData for this profile is
        /// greater, using Compare.GT. For example, a value of 90 against valor 70 returns 90.
        /// </summary>
        private double ComparisonWidth(string profileString, double valor)
        {
            List<double> datos = PlasterWall.GetProfileData(profileString);

            if ( Compare.GT(datos[0],valor) )
            {
                valor = datos[0];
            }
            return valor;
        }

        /// <summary>
        /// plateLayers slots 0 to 2 hold one side's boards and 3 to 5 the other's. platesOrder 0
        /// maps ckLayer true to slots 0 to 2, and any other order swaps the sides. A slot value of
        /// 0 is empty; any other value is a 1-based index into thickness. For example, slots
        /// {1,0,2} with thickness {12.5,15} give 27.5.
        /// </summary>
        private double GetLayerWidth(bool ckLayer)
        {
            double total = 0.0;

            if (this.dataPlugin.platesOrder == 0)
            {              
                if (ckLayer)
                {
                    for (int f = 0; f < 3; f++)
                    {
                        if (this.dataPlugin.plateLayers[f] != 0)
                        {
                            total = total + this.dataPlugin.thickness[this.dataPlugin.plateLayers[f]-1];
                        }
                    }
                }
                else
                {
                    for (int f = 3; f < 6; f++)
                    {
                        if (this.dataPlugin.plateLayers[f] != 0)
                        {
                            total = total + this.dataPlugin.thickness[this.dataPlugin.plateLayers[f]-1];
                        }
                    }
                }
            }
            else
            {
                if (ckLayer)
                {
                    for (int f = 3; f < 6; f++)
                    {
                        if (this.dataPlugin.plateLayers[f] != 0)
                        {
                            total = total + this.dataPlugin.thickness[this.dataPlugin.plateLayers[f]-1];
                        }
                    }
                }
                else
                {
                    for (int f = 0; f < 3; f++)
                    {
                        if (this.dataPlugin.plateLayers[f] != 0)
                        {
                            total = total + this.dataPlugin.thickness[this.dataPlugin.plateLayers[f]-1];
                        }
                    }
                }
            }
            return total;
        }
        #endregion
        #region From Form Functions
        public void SetBoardLayers(List<int> value, string wallAssemblyName)
        {
            // value must hold at least plateLayers.Length entries; the same list and name are then
            // forwarded to Between.
            for (int x = 0; x < this.dataPlugin.plateLayers.Length; x++)
            {
                this.dataPlugin.plateLayers[x] = value[x];
            }
            this.dataPlugin.wallAssembyName = wallAssemblyName;
            Between.SetBoardLayers(value, wallAssemblyName);
        }

        /// <summary>
        /// Expects 15 entries in a fixed order, each resolved by GetProfileIndex. verticalProfile
        /// and bottomProfile are assigned first, so later entries that name them through the
        /// special strings resolve to the new indexes rather than the old ones.
        /// </summary>
        public void SetFrameValues(List<string> value)
        {
            if (value[0] == EmbeddedStringTable.GetString(23574))
            {
                this.dataPlugin.bottomProfile = (this.GetProfileIndex(value[1]));
            }

            this.dataPlugin.verticalProfile = this.GetProfileIndex(value[0]);
            this.dataPlugin.bottomProfile = this.GetProfileIndex(value[1]);
            this.dataPlugin.bottomProfile2 = this.GetProfileIndex(value[2]);
            this.dataPlugin.stVerProfile = this.GetProfileIndex(value[3]);
            this.dataPlugin.stVerProfile2 = this.GetProfileIndex(value[4]);
            this.dataPlugin.endVerProfile = this.GetProfileIndex(value[5]);
            this.dataPlugin.endVerProfile2 = this.GetProfileIndex(value[6]);
            this.dataPlugin.topProfile = this.GetProfileIndex(value[7]);
            this.dataPlugin.topProfile2 = this.GetProfileIndex(value[8]);
            this.dataPlugin.doorVertProfile = this.GetProfileIndex(value[9]);
            this.dataPlugin.winVerProfile = this.GetProfileIndex(value[10]);
            this.dataPlugin.midLineProfile = this.GetProfileIndex(value[11]);
            this.dataPlugin.verticalFrame = this.GetProfileIndex(value[12]);
            this.dataPlugin.doorFrame = this.GetProfileIndex(value[13]);
            this.dataPlugin.windowFrame = this.GetProfileIndex(value[14]);

            Between.SetFrameValues(value);
        }

        /// <summary>
        /// Values arrive 1-based and are stored 0-based for frontOrBack, frameType and framePlate.
        /// maxVerDistance is read only when createExtraVer is 1, and doubleFrameWidth only when
        /// frameType is above 0. Entries 7 to 12 are read only when frameType is 3 or more. For
        /// example, value[5] = 4 gives frameType 3 and reads entries 6 to 12.
        /// </summary>
        public void SetFrame2Values(List<double> value)
        {
            this.dataPlugin.frontOrBack[0] = (int)value[0] - 1;
            this.dataPlugin.frontOrBack[1] = (int)value[1] - 1;
            this.dataPlugin.frontOrBack[2] = (int)value[2] - 1;

            this.dataPlugin.createExtraVer = (int)value[3];
            if (this.dataPlugin.createExtraVer == 1)
            {
                this.dataPlugin.maxVerDistance = value[4];
            }

            this.dataPlugin.frameType = (int)value[5] - 1;
            if (this.dataPlugin.frameType > 0)
            {
                this.dataPlugin.doubleFrameWidth = value[6];

                if (this.dataPlugin.frameType >= 3)
                {
                    this.dataPlugin.framePlate = (int)value[7] - 1;
                    this.dataPlugin.framePlateHeight = value[8];
                    this.dataPlugin.framePlateSideOffset = value[9];
                    this.dataPlugin.framePlateGapNumber = (int)value[10];
                    this.dataPlugin.framePlateGapDistance = value[11];
                    this.dataPlugin.framePlateBottomOffset = value[12];
                }
            }

            Between.SetFrame2Values(value);
        }

        /// <summary>
        /// Reads four strings per beam slot: profile, direction, material and rotation. Slot 2 uses
        /// entries 8 to 11, so the list needs four times beamProfile.Length entries.
        /// </summary>
        public void SetProfileValue(List<string> value)
        {
            for (int x = 0; x < this.dataPlugin.beamProfile.Length; x++)
            {
                int indexer = x * 4;
                this.dataPlugin.beamProfile[x] = value[indexer];
                this.dataPlugin.beamDirection[x] = this.GetProfileDirection(value[indexer + 1]);
                this.dataPlugin.beamMaterial[x] = value[indexer + 2];
                this.dataPlugin.beamRotation[x] = this.GetProfileRotation(value[indexer + 3]);
            }
            Between.SetProfileValue(value);
        }

        /// <summary>
        /// Reads four strings per plate slot: thickness, maximum width, maximum height and
        /// material. A parse failure ends the loop with earlier slots already updated and skips
        /// Between. double.Parse follows the current culture.
        /// </summary>
        public void SetPlateValue(List<string> value)
        {
            try
            {
                for (int x = 0; x < this.dataPlugin.thickness.Length; x++)
                {
                    int indexer = x * 4;
                    this.dataPlugin.thickness[x] = double.Parse(value[indexer]);
                    this.dataPlugin.maxWidth[x] = double.Parse(value[indexer + 1]);
                    this.dataPlugin.maxHeight[x] = double.Parse(value[indexer + 2]);
                    this.dataPlugin.material[x] = value[indexer + 3];
                }
                Between.SetPlateValue(value);
            }
            catch
            { }
        }

        /// <summary>
        /// Stores values only when createInsulation is 0. Any other value leaves the insulation
        /// settings, including createInsulation itself, unchanged and skips Between.
        /// </summary>
        public void SetInsulationValues(List<string> value, int createInsulation)
        {
            if (createInsulation == 0)
            {
                try
                {
                    this.dataPlugin.createInsulation = createInsulation;
                    this.dataPlugin.insulationThick = double.Parse(value[0]);
                    this.dataPlugin.insulationWidth = double.Parse(value[1]);
                    this.dataPlugin.insulationHeight = double.Parse(value[2]);
                    this.dataPlugin.insulationMaterial = value[3];
                    Between.SetInsulationValues(value, createInsulation);
                }
                catch
                { }
            }
        }

        public void SetResistences(List<string> value)
        {
            Between.SetResistences(value);
        }

        /// <summary>
        /// Two special strings map to the current verticalProfile or bottomProfile index. Any other
        /// string is read as a 1-based number, so "0" gives -1, which GetProfileWidth skips. A
        /// non-numeric string throws a FormatException.
        /// </summary>
        private int GetProfileIndex(string value)
        {
            int valor = -1;

            if (value == EmbeddedStringTable.GetString(23568))
            {
                valor = this.dataPlugin.verticalProfile;
            }
            else
                if (value == EmbeddedStringTable.GetString(23574))
                {
                    valor = this.dataPlugin.bottomProfile;
                }
                else
                {
                    valor = int.Parse(value) - 1;
                }

            return valor;
        }

        /// <summary>
        /// Returns 1 only for the second table string; every other input, including unmatched ones,
        /// gives 0.
        /// </summary>
        private int GetProfileDirection(string value)
        {
            int valor = 0;

            if (value == EmbeddedStringTable.GetString(23572))
            {
                valor = 0;
            }
            else
                if (value == EmbeddedStringTable.GetString(24554))
                {
                    valor = 1;
                }

            return valor;
        }

        /// <summary>
        /// Compares the upper-cased input with three table strings; anything unmatched keeps TOP.
        /// </summary>
        private Position.RotationEnum GetProfileRotation(string value)
        {
            Position.RotationEnum rotValue = Position.RotationEnum.TOP;

            if (value.ToUpper() == EmbeddedStringTable.GetString(24552))
            {
                rotValue = Position.RotationEnum.FRONT;
            }                
            else
                if (value.ToUpper() == EmbeddedStringTable.GetString(24550))
                {
                    rotValue = Position.RotationEnum.BACK;
                }                
                else
                    if (value.ToUpper() == EmbeddedStringTable.GetString(24569))
                    {
                        rotValue = Position.RotationEnum.BELOW;
                    }                
            
            return rotValue;
        }
        #endregion
    }
}
