/*
 * Places one bolt array along a line between two picked points on a single picked part, as a Tekla
 * plugin. DefineInput picks the part and then the two points. Run first passes a Security
 * permission check. It then fills unset dialog values with defaults and calls CreateBolts, which
 * pulls both points inward by the start and end offsets and splits the remaining span into equal
 * spacings no larger than MaxHOH. CreateBolts can drop the first or last spacing before handing
 * the points to Insert. The fields count and hoh carry the spacing from GetHOH through CreateBolts
 * into Insert, so GetHOH must run before both.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using Tekla.Structures;
using Tekla.Structures.Datatype;
using Tekla.Structures.Geometry3d;
using TSM = Tekla.Structures.Model;
using TSMUI = Tekla.Structures.Model.UI;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Plugins;
using pelnovel;

#region TSPlugin!
namespace BelnoRen
{
    // data which will be displayed in the dialog
    public class PluginData
    {
        /// <summary>
        /// Bolt, the washers and the nuts are read as flags in Insert, where only the value 1
        /// switches the item on.
        /// </summary>
        [StructuresField("Bolt")]
        public int Bolt;
        [StructuresField("BoltDistanceY")]
        public String BoltDistanceY;
        [StructuresField("BoltRotation")]
        public int BoltRotation;
        [StructuresField("BoltSize")]
        public double BoltSize;
        /// <summary>
        /// The dialog attribute name "BoltStd" differs from the field name, so the dialog must use
        /// the attribute name.
        /// </summary>
        [StructuresField("BoltStd")]
        public String BoltStandard;
        /// <summary>
        /// CreateFirst and CreateLast are flags in CreateBolts, where any nonzero value counts as
        /// set.
        /// </summary>
        [StructuresField("CreateFirst")]
        public int CreateFirst;
        [StructuresField("CreateLast")]
        public int CreateLast;
        [StructuresField("EndOffset")]
        public double EndOffset;
        [StructuresField("ExtraLength")]
        public double ExtraLength;
        [StructuresField("Length")]
        public double Length;
        [StructuresField("MaxHOH")]
        public double MaxHOH;
        [StructuresField("Nut1")]
        public int Nut1;
        [StructuresField("Nut2")]
        public int Nut2;
        [StructuresField("OffsetY")]
        public double OffsetY;
        [StructuresField("StartOffset")]
        public double StartOffset;
        [StructuresField("Tolerance")]
        public double Tolerance;
        [StructuresField("Washer1")]
        public int Washer1;
        [StructuresField("Washer2")]
        public int Washer2;
        [StructuresField("Washer3")]
        public int Washer3;
    }
    /// <summary>
    /// The PluginUserInterface attribute names the form type shown for these values.
    /// </summary>
    [Plugin("BelnoRen")]
    [PluginUserInterface("BelnoRen.MainForm")]
    public class BoltsBetweenPoints : PluginBase
    {
        #region Fields
        /// <summary>
        /// hoh is the spacing between bolts along the line, set by GetHOH and possibly used again
        /// by CreateBolts to shift the end points.
        /// </summary>
        private double hoh;
        private PluginData m_PluginData;
        /// <summary>
        /// mdistance holds the span between the two offset points and is the input to GetHOH.
        /// </summary>
        private double mdistance;
        private Model m_Model;
        /// <summary>
        /// count is the number of X spacings still to add; CreateBolts lowers it for dropped end
        /// bolts and Insert counts it down to zero.
        /// </summary>
        private int count;
        #endregion

        #region Private properties
        private Model Model
        {
            get { return m_Model; }
            set { m_Model = value; }
        }

        private PluginData PluginData
        {
            get { return m_PluginData; }
            set { m_PluginData = value; }
        }
        #endregion

        public BoltsBetweenPoints(PluginData data)
        {
            Model = new Model();
            PluginData = data;
        }
        /// <summary>
        /// The input order here is the order Run reads back: index 0 is the part identifier and
        /// index 1 is the list of two points.
        /// </summary>
        public override List<InputDefinition> DefineInput()
        {
            List<InputDefinition> Inputs = new List<InputDefinition>();
            Picker picker = new Picker();
            // to pick
            ModelObject ModelObject = picker.PickObject(TSMUI.Picker.PickObjectEnum.PICK_ONE_PART);
            ArrayList Points = picker.PickPoints(TSMUI.Picker.PickPointEnum.PICK_TWO_POINTS);

            Inputs.Add(new InputDefinition(ModelObject.Identifier));
            Inputs.Add(new InputDefinition(Points));

            return Inputs;
        }

        /// <summary>
        /// Any exception inside the block is caught, and Run returns true whether or not bolts were
        /// inserted.
        /// </summary>
        public override bool Run(List<InputDefinition> input)
        {
            try
            {
                Security security = Security.GetInstance();
                security.SecretProgramNameString = @"Bolts Between Points .NET";
                security.SecretVersionNumberString = @"1.0.0.0";
                if (security.ObtainPermission(true))
                {
                    // Excutes only if permitted
                    GetValuesFromDialog();
                    // The cast with as gives null if the selected object is not a Part.
                    Part part = Model.SelectModelObject((Identifier)input[0].GetInput()) as Part;
                    ArrayList Points = input[1].GetInput() as ArrayList;
                    Point CPointA = Points[0] as Point;
                    Point CPointB = Points[1] as Point;
                    CreateBolts(part, CPointA, CPointB);
                }
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Sets default values for properties left empty in the dialog.
        /// </summary>
        private void GetValuesFromDialog()
        {
            // Each value that IsDefaultValue reports as unset gets a fixed default, for example a
            // MaxHOH of 250 and a BoltRotation of 1, which GetOrientation maps to TOP.
            if (base.IsDefaultValue(PluginData.MaxHOH)) PluginData.MaxHOH = 250;
            if (base.IsDefaultValue(PluginData.BoltDistanceY)) PluginData.BoltDistanceY = "0";
            if (base.IsDefaultValue(PluginData.CreateFirst)) PluginData.CreateFirst = 0;
            if (base.IsDefaultValue(PluginData.CreateLast)) PluginData.CreateLast = 0;
            if (base.IsDefaultValue(PluginData.BoltSize)) PluginData.BoltSize = 16;
            if (base.IsDefaultValue(PluginData.BoltStandard)) PluginData.BoltStandard = "4.6";
            if (base.IsDefaultValue(PluginData.BoltRotation)) PluginData.BoltRotation = 1;
            if (base.IsDefaultValue(PluginData.Length)) PluginData.Length = 110;
            if (base.IsDefaultValue(PluginData.ExtraLength)) PluginData.ExtraLength = 0;
            if (base.IsDefaultValue(PluginData.Tolerance)) PluginData.Tolerance = 2;
            if (base.IsDefaultValue(PluginData.Bolt)) PluginData.Bolt = 1;
            if (base.IsDefaultValue(PluginData.Washer1)) PluginData.Washer1 = 1;
            if (base.IsDefaultValue(PluginData.Washer2)) PluginData.Washer2 = 1;
            if (base.IsDefaultValue(PluginData.Washer3)) PluginData.Washer3 = 1;
            if (base.IsDefaultValue(PluginData.Nut1)) PluginData.Nut1 = 1;
            if (base.IsDefaultValue(PluginData.Nut2)) PluginData.Nut2 = 1;
            if (base.IsDefaultValue(PluginData.StartOffset)) PluginData.StartOffset = 25;
            if (base.IsDefaultValue(PluginData.EndOffset)) PluginData.EndOffset = 25;
            if (base.IsDefaultValue(PluginData.OffsetY)) PluginData.OffsetY = 0;
        }

        /// <summary>
        /// Parses the BoltDistanceY text into distances in millimetres, which become the Y rows of
        /// the array. The list stays empty when the current unit type is not millimetres or the
        /// text is null or empty, and the method returns null if parsing throws.
        /// </summary>
        private List<double> GetValuesForBoltShifter(string value)
        {
            try
            {
                List<double> values = new List<double>();
                if(Tekla.Structures.Datatype.Distance.CurrentUnitType == Tekla.Structures.Datatype.Distance.UnitType.Millimeter)
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        DistanceList tmpDistanceList = new DistanceList();
                        tmpDistanceList = DistanceList.Parse(value, CultureInfo.InvariantCulture, Tekla.Structures.Datatype.Distance.UnitType.Millimeter);
                        foreach (Tekla.Structures.Datatype.Distance TmpValue in tmpDistanceList)
                        {
                            values.Add(TmpValue.ConvertTo(Tekla.Structures.Datatype.Distance.UnitType.Millimeter));
                        }
                    }
                }
                return values;
            }
            catch (Exception ex)
            {
                MessageBox.Show("GetValuesForBoltShifter: " + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// The offsets move both points toward each other. With points 1000 apart and start and end
        /// offsets of 25 each, the span becomes 950, and GetHOH with MaxHOH 250 gives count 4 and
        /// hoh 237.5. With CreateFirst set, the start moves forward by 237.5 and count drops to 3.
        /// If CreateLast is also set, the end moves back by 237.5 and count drops to 2.
        /// </summary>
        private void CreateBolts(Part part, Point CPointA, Point CPointB)
        {
            // Set points Orientation
            Vector DirectionA = new Vector(CPointB - CPointA);
            double L1 = DirectionA.Normalize(PluginData.StartOffset);
            Vector DirectionB = new Vector(CPointA - CPointB);
            double L2 = DirectionB.Normalize(PluginData.EndOffset);

            // Add offsets to points.
            CPointA += DirectionA;
            CPointB += DirectionB;

            // Get Y distances for bolts array.
            List<double> YValues = GetValuesForBoltShifter(PluginData.BoltDistanceY);

            // Calculate bolts distances in x axis
            mdistance = Geo.GetDistanceBeetveenTwoPoints3D(CPointA, CPointB);
            GetHOH();

            if(PluginData.CreateFirst != 0)
            {
                // Create Bolt as the first one.
                DirectionA = new Vector(CPointB - CPointA);
                DirectionA.Normalize(hoh);
                CPointA += DirectionA;
                count -= 1;

                // Create Bolt as last one.
                if(PluginData.CreateLast != 0)
                {
                    // When count has fallen to 0 after dropping the first spacing, nothing is
                    // inserted. When it is exactly 1, the end point is not moved, but count still
                    // drops to 0.
                    if (count < 1)
                        return;
                    if (count > 1)
                    {
                        DirectionB = new Vector(CPointA - CPointB);
                        DirectionB.Normalize(hoh);
                        CPointB += DirectionB;
                    }
                    count -= 1;
                }
            }
            else if (PluginData.CreateLast != 0)
            {
                // Create Bolt as last one.
                DirectionB = new Vector(CPointA - CPointB);
                DirectionB.Normalize(hoh);
                CPointB += DirectionB;
                count -= 1;
            }

            Insert(part, CPointA, CPointB, YValues);
        }

        /// <summary>
        /// Rounding the count up keeps each spacing at or below MaxHOH: a span of 950 with MaxHOH
        /// 250 gives ceil(3.8) = 4 spacings of 237.5.
        /// </summary>
        private void GetHOH()
        {
            // Calculate bolts numbers without left and right bolts ( Bolt can be defined at the beginning of line or in the end ).
            count = Convert.ToInt32(Math.Ceiling(mdistance / PluginData.MaxHOH));

            // Calculate distances between bolts.
            hoh = Convert.ToDouble(mdistance / count);
        }

        /// <summary>
        /// Builds one BoltArray that bolts the part to itself from CPointA, with count spacings of
        /// hoh along X and one Y row per value. Holes are switched off, and the bolt type is always
        /// site.
        /// </summary>
        private void Insert(Part part, Point CPointA, Point CPointB, List<double> YValues)
        {
            BoltArray boltarray = new BoltArray();
            boltarray.PartToBeBolted = part;
            boltarray.PartToBoltTo = part;
            boltarray.FirstPosition = CPointA;

            boltarray.SecondPosition = CPointB;
            boltarray.BoltSize = PluginData.BoltSize;
            boltarray.Tolerance = PluginData.Tolerance;
            boltarray.BoltStandard = PluginData.BoltStandard;
            boltarray.BoltType = BoltGroup.BoltTypeEnum.BOLT_TYPE_SITE; // Set site by default
            boltarray.CutLength = PluginData.Length;
            boltarray.Length = PluginData.Length;
            boltarray.ExtraLength = PluginData.ExtraLength;
            boltarray.ThreadInMaterial = BoltGroup.BoltThreadInMaterialEnum.THREAD_IN_MATERIAL_YES;
            boltarray.Position.Depth = Position.DepthEnum.MIDDLE;
            boltarray.Position.Plane = Position.PlaneEnum.MIDDLE;
            boltarray.Position.Rotation = GetOrientation();
            boltarray.Bolt = PluginData.Bolt == 1;
            boltarray.Washer1 = PluginData.Washer1 == 1;
            boltarray.Washer2 = PluginData.Washer2 == 1;
            boltarray.Washer3 = PluginData.Washer3 == 1;
            boltarray.Nut1 = PluginData.Nut1 == 1;
            boltarray.Nut2 = PluginData.Nut2 == 1;
            boltarray.Hole1 = false;
            boltarray.Hole2 = false;
            boltarray.Hole3 = false;
            boltarray.Hole4 = false;
            boltarray.Hole5 = false;
            // The side offset goes to PlaneOffset for FRONT and BACK rotations and to DepthOffset
            // for TOP and BELOW. Subtracting half the Y total centres the rows on the line. For Y
            // values 100 and 100 with an OffsetY of 0, the offset is -100.
            if (boltarray.Position.Rotation == Position.RotationEnum.FRONT || boltarray.Position.Rotation == Position.RotationEnum.BACK)
            {
                if (YValues.Count > 0)
                {
                    boltarray.Position.PlaneOffset = -1 * ((YValues.Sum() / 2) + PluginData.OffsetY);
                }
                else
                {
                    boltarray.Position.PlaneOffset = -1 * PluginData.OffsetY;
                }
            }
            else
            {
                if (YValues.Count > 0)
                {
                    boltarray.Position.DepthOffset = -1 * ((YValues.Sum() / 2) + PluginData.OffsetY);
                }
                else
                {
                    boltarray.Position.DepthOffset = -1 * PluginData.OffsetY;
                }
            }

            // This loop empties count, so the shared field is 0 after each insert.
            while (count > 0)
            {
                boltarray.AddBoltDistX(hoh);
                count -= 1;
            }

            foreach (double value in YValues)
            {
                boltarray.AddBoltDistY(value);
            }

            // Creates Bolt.
            boltarray.Insert();
        }

        /// <summary>
        /// Maps BoltRotation 0 to 3 onto FRONT, TOP, BACK and BELOW; any other value falls back to
        /// FRONT.
        /// </summary>
        private Position.RotationEnum GetOrientation()
        {
            Position.RotationEnum OrientationValue = Position.RotationEnum.FRONT;
            switch (PluginData.BoltRotation)
            {
                case 0:
                    OrientationValue = Position.RotationEnum.FRONT;
                    break;
                case 1:
                    OrientationValue = Position.RotationEnum.TOP;
                    break;
                case 2:
                    OrientationValue = Position.RotationEnum.BACK;
                    break;
                case 3:
                    OrientationValue = Position.RotationEnum.BELOW;
                    break;
            }
            return OrientationValue;
        }
    }
}
#endregion
