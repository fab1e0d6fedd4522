/*
 * Turns the plugin's dialog data into fields a connection can read. Single values become plain
 * fields, and each tab's three numbered rows become three-element arrays. The constructor fills
 * all of these at once. SetInputObjects must then run before wall, slab, thirdPart or the two
 * points are read, and isInputValid says whether they were set. GetWeldStructureList builds its
 * result from the two weld sizes. The constructor stores those sizes raw so it can tell an unset
 * size from 0.
 */
using System.Collections.Generic;
using Tekla.Structures;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using pelnovel;
using Model = Tekla.Structures.Model.Model;

namespace CS_Parts_connection_Net_m071
{
    /// <summary>
    /// The dialog values as PartsConnection reads them: the rows of each tab gathered into arrays,
    /// unset numbers (the host's empty values) read as 0, except where the code tests for the empty
    /// value itself (the cut values, offs1-3, ht, hb, ccppCbVerRot, itemVertOffset), plus the
    /// picked parts and edge points.
    /// </summary>
    public class StructuresDataPlugin : IConnectionWeld
    {
        private readonly PluginBase parent;
        /// <summary>
        /// Own model handle, used by SetInputObjects to turn picked identifiers into parts.
        /// </summary>
        private readonly Model model;

        /// <summary>
        /// False until SetInputObjects finds at least two parts and two points; while false, the
        /// fields on the next two lines keep their earlier values, null on a fresh object.
        /// </summary>
        public bool isInputValid;
        public Part wall, slab, thirdPart;
        public Point firstPoint, secondPoint;

        /// <summary>
        /// weldSizeAbove and weldSizeBelow are stored without conversion, so they may hold
        /// Constants.DEF; GetWeldStructureList relies on that.
        /// </summary>
        public double distStart, distEnd, topOffsetVal, jointDisVal, weldSizeAbove, weldSizeBelow;
        public double cutsBvalue, cutsBLvalue, cutsBRvalue, cutsB2value, cutsHT2value, cutsHT2value2, cutsOffset4, cutsOffset5;
        public double offs1, offs2, offs3, hb, ht;
        public int distribLineNumber, numberExtraDet, locationSystem, leftRight, interSwitch, distriSwitch;
        public int cutsCB1, cutsCB2, cutsCB3, cutsCB4, cutsCB5, cutsCB6, cutsCB7, cutsCB8, cutsCB9, cutsCB10;
        public int ccpjRotation1, ccpjRotation2, ccpjNr, ccpjAppNr;
        public string distribLineOffset, extraDistStart, extraDistEnd, distanceList1, distanceList2, ccpjName, ccpjFile1, ccpjFile2;

        public string[] ccpdName, ccpdFile;
        public int[] ccpdCreatePos, ccpdConTo, ccpdVer, ccpdPos, ccpdOrientation;
        public double[] ccpdCbVerRot, ccpdHOffset;
        public string[] ccppName, ccppFile;
        public int[] ccppCreatePos, ccppConTo, ccppVer, ccppPos, ccppDirection, ccppRotation, ccppConnection, mirrorCcpp, mirrorDirCcpp, mirrorRotCcpp;
        public double[] ccppCbVerRot, ccppHOffset;
        public string[] ccpsName, ccpsFile;
        public int[] ccpsCreatePos, ccpsVer, ccpsPos, ccpsDirection, ccpsUpdir;
        public double[] ccpsCbVerRot, ccpsHOffset;
        public string[] itemShape, itemMaterial, itemName, itemClass, itemPartPrefix, itemAssmPrefix;
        public int[] itemPartNumber, itemAssmNumber, itemCreatePos, itemConnectTo, itemVertPos, itemHorPos, itemDirection, itemRotation, itemConnection, mirrorItem, mirrorDirItem, mirrorRorItem;
        public double[] itemVertOffset, itemHorOffset;

        public StructuresDataPlugin(PluginBase parentPlugin, StructuresData data)
        {
            parent = parentPlugin;
            model = new Model();

            // Passed through Double, so an empty field and an entered 0 both end up as 0.0 here.
            distStart = Double(data.distStart);
            distEnd = Double(data.distEnd);
            topOffsetVal = Double(data.topOffsetVal);
            jointDisVal = Double(data.jointDisVal);
            // Stored unconverted, so an empty field reaches the caller as Constants.DEF rather
            // than 0.
            cutsBvalue = data.cutsBvalue;
            cutsBLvalue = data.cutsBLvalue;
            cutsBRvalue = data.cutsBRvalue;
            cutsB2value = data.cutsB2value;
            cutsHT2value = data.cutsHT2value;
            cutsHT2value2 = data.cutsHT2value2;
            cutsOffset4 = data.cutsOffset4;
            cutsOffset5 = data.cutsOffset5;
            offs1 = data.offs1;
            offs2 = data.offs2;
            offs3 = data.offs3;
            hb = data.hb;
            ht = data.ht;
            // Kept raw on purpose; GetWeldStructureList converts them only after testing for the
            // empty value.
            weldSizeAbove = data.weldSizeAbove;
            weldSizeBelow = data.weldSizeBelow;
            // Int turns the unset marker int.MinValue into 0, so option fields left empty behave
            // like the first option index.
            locationSystem = Int(data.locationSystem);
            leftRight = Int(data.leftRight);
            numberExtraDet = Int(data.numberExtraDet);
            distribLineNumber = Int(data.distribLineNumber);
            interSwitch = Int(data.interSwitch);
            distriSwitch = Int(data.distriSwitch);
            cutsCB1 = Int(data.cutsCB1);
            cutsCB2 = Int(data.cutsCB2);
            cutsCB3 = Int(data.cutsCB3);
            cutsCB4 = Int(data.cutsCB4);
            cutsCB5 = Int(data.cutsCB5);
            cutsCB6 = Int(data.cutsCB6);
            cutsCB7 = Int(data.cutsCB7);
            cutsCB8 = Int(data.cutsCB8);
            cutsCB9 = Int(data.cutsCB9);
            cutsCB10 = Int(data.cutsCB10);
            ccpjRotation1 = Int(data.ccpjRotation1);
            ccpjRotation2 = Int(data.ccpjRotation2);
            ccpjNr = Int(data.ccpjNr);
            ccpjAppNr = Int(data.ccpjAppNr);
            // Text fields are copied as they are; nothing here substitutes an empty or null
            // string.
            distribLineOffset = data.distribLineOffset;
            extraDistStart = data.extraDistStart;
            extraDistEnd = data.extraDistEnd;
            distanceList1 = data.distanceList1;
            distanceList2 = data.distanceList2;
            ccpjName = data.ccpjName;
            ccpjFile1 = data.ccpjFile1;
            ccpjFile2 = data.ccpjFile2;

            // Details tab
            ccpdName = new[] { data.ccpdName1, data.ccpdName2, data.ccpdName3 };
            // In every array of this and the following blocks, indexes 0, 1 and 2 hold rows 1, 2
            // and 3 of the tab.
            ccpdFile = new[] { data.ccpdFile1, data.ccpdFile2, data.ccpdFile3 };
            ccpdCreatePos = new[] { Int(data.ccpdCreatePos1), Int(data.ccpdCreatePos2), Int(data.ccpdCreatePos3) };
            ccpdConTo = new[] { Int(data.ccpdConTo1), Int(data.ccpdConTo2), Int(data.ccpdConTo3) };
            ccpdVer = new[] { Int(data.ccpdVer1), Int(data.ccpdVer2), Int(data.ccpdVer3) };
            ccpdCbVerRot = new[] { Double(data.ccpdCbVerRot1), Double(data.ccpdCbVerRot2), Double(data.ccpdCbVerRot3) };
            ccpdPos = new[] { Int(data.ccpdPos1), Int(data.ccpdPos2), Int(data.ccpdPos3) };
            ccpdHOffset = new[] { Double(data.ccpdHOffset1), Double(data.ccpdHOffset2), Double(data.ccpdHOffset3) };
            ccpdOrientation = new[] { Int(data.ccpdOrientation1), Int(data.ccpdOrientation2), Int(data.ccpdOrientation3) };
            // Parts (custom components) tab
            ccppName = new[] { data.ccppName1, data.ccppName2, data.ccppName3 };
            ccppFile = new[] { data.ccppFile1, data.ccppFile2, data.ccppFile3 };
            ccppCreatePos = new[] { Int(data.ccppCreatePos1), Int(data.ccppCreatePos2), Int(data.ccppCreatePos3) };
            ccppConTo = new[] { Int(data.ccppConTo1), Int(data.ccppConTo2), Int(data.ccppConTo3) };
            ccppVer = new[] { Int(data.ccppVer1), Int(data.ccppVer2), Int(data.ccppVer3) };
            // Unlike ccpdCbVerRot and ccpsCbVerRot, these are not passed through Double, so an
            // empty row keeps Constants.DEF.
            ccppCbVerRot = new[] { data.ccppCbVerRot1, data.ccppCbVerRot2, data.ccppCbVerRot3 };
            ccppPos = new[] { Int(data.ccppPos1), Int(data.ccppPos2), Int(data.ccppPos3) };
            ccppHOffset = new[] { Double(data.ccppHOffset1), Double(data.ccppHOffset2), Double(data.ccppHOffset3) };
            ccppDirection = new[] { Int(data.ccppDirection1), Int(data.ccppDirection2), Int(data.ccppDirection3) };
            ccppRotation = new[] { Int(data.ccppRotation1), Int(data.ccppRotation2), Int(data.ccppRotation3) };
            ccppConnection = new[] { Int(data.ccppConnection1), Int(data.ccppConnection2), Int(data.ccppConnection3) };
            mirrorCcpp = new[] { Int(data.mirrorCcpp1), Int(data.mirrorCcpp2), Int(data.mirrorCcpp3) };
            mirrorDirCcpp = new[] { Int(data.mirrorDirCcpp1), Int(data.mirrorDirCcpp2), Int(data.mirrorDirCcpp3) };
            mirrorRotCcpp = new[] { Int(data.mirrorRotCcpp1), Int(data.mirrorRotCcpp2), Int(data.mirrorRotCcpp3) };
            // Seams tab
            ccpsName = new[] { data.ccpsName1, data.ccpsName2, data.ccpsName3 };
            ccpsFile = new[] { data.ccpsFile1, data.ccpsFile2, data.ccpsFile3 };
            ccpsCreatePos = new[] { Int(data.ccpsCreatePos1), Int(data.ccpsCreatePos2), Int(data.ccpsCreatePos3) };
            ccpsVer = new[] { Int(data.ccpsVer1), Int(data.ccpsVer2), Int(data.ccpsVer3) };
            ccpsCbVerRot = new[] { Double(data.ccpsCbVerRot1), Double(data.ccpsCbVerRot2), Double(data.ccpsCbVerRot3) };
            ccpsPos = new[] { Int(data.ccpsPos1), Int(data.ccpsPos2), Int(data.ccpsPos3) };
            ccpsHOffset = new[] { Double(data.ccpsHOffset1), Double(data.ccpsHOffset2), Double(data.ccpsHOffset3) };
            ccpsDirection = new[] { Int(data.ccpsDirection1), Int(data.ccpsDirection2), Int(data.ccpsDirection3) };
            ccpsUpdir = new[] { Int(data.ccpsUpdir1), Int(data.ccpsUpdir2), Int(data.ccpsUpdir3) };
            // Items tab
            itemShape = new[] { data.itemShape1, data.itemShape2, data.itemShape3 };
            itemMaterial = new[] { data.itemMaterial1, data.itemMaterial2, data.itemMaterial3 };
            itemName = new[] { data.itemName1, data.itemName2, data.itemName3 };
            itemClass = new[] { data.itemClass1, data.itemClass2, data.itemClass3 };
            itemPartPrefix = new[] { data.itemPartPrefix1, data.itemPartPrefix2, data.itemPartPrefix3 };
            // Part and assembly start numbers fall back to 1 instead of 0: an empty
            // itemPartNumber2 gives itemPartNumber[1] == 1, while an entered 7 stays 7.
            itemPartNumber = new[] { Int(data.itemPartNumber1, 1), Int(data.itemPartNumber2, 1), Int(data.itemPartNumber3, 1) };
            itemAssmPrefix = new[] { data.itemAssmPrefix1, data.itemAssmPrefix2, data.itemAssmPrefix3 };
            itemAssmNumber = new[] { Int(data.itemAssmNumber1, 1), Int(data.itemAssmNumber2, 1), Int(data.itemAssmNumber3, 1) };
            itemCreatePos = new[] { Int(data.itemCreatePos1), Int(data.itemCreatePos2), Int(data.itemCreatePos3) };
            itemConnectTo = new[] { Int(data.itemConnectTo1), Int(data.itemConnectTo2), Int(data.itemConnectTo3) };
            itemVertPos = new[] { Int(data.itemVertPos1), Int(data.itemVertPos2), Int(data.itemVertPos3) };
            // Vertical offsets stay raw (empty remains Constants.DEF), whereas horizontal offsets
            // two lines below are converted to 0.0.
            itemVertOffset = new[] { data.itemVertOffset1, data.itemVertOffset2, data.itemVertOffset3 };
            itemHorPos = new[] { Int(data.itemHorPos1), Int(data.itemHorPos2), Int(data.itemHorPos3) };
            itemHorOffset = new[] { Double(data.itemHorOffset1), Double(data.itemHorOffset2), Double(data.itemHorOffset3) };
            itemDirection = new[] { Int(data.itemDirection1), Int(data.itemDirection2), Int(data.itemDirection3) };
            itemRotation = new[] { Int(data.itemRotation1), Int(data.itemRotation2), Int(data.itemRotation3) };
            itemConnection = new[] { Int(data.itemConnection1), Int(data.itemConnection2), Int(data.itemConnection3) };
            mirrorItem = new[] { Int(data.mirrorItem1), Int(data.mirrorItem2), Int(data.mirrorItem3) };
            mirrorDirItem = new[] { Int(data.mirrorDirItem1), Int(data.mirrorDirItem2), Int(data.mirrorDirItem3) };
            mirrorRorItem = new[] { Int(data.mirrorRorItem1), Int(data.mirrorRorItem2), Int(data.mirrorRorItem3) };
        }

        /// <summary>
        /// Maps the host's unset integer int.MinValue to the given fallback and leaves every other
        /// value alone: Int(int.MinValue) is 0, Int(int.MinValue, 1) is 1, Int(5, 1) is 5.
        /// </summary>
        private static int Int(int value, int unset = 0)
        {
            return value == int.MinValue ? unset : value;
        }

        /// <summary>
        /// Exact comparison with Constants.DEF: DEF becomes 0.0, 12.5 stays 12.5; any other value,
        /// including one just next to DEF, passes through.
        /// </summary>
        private static double Double(double value)
        {
            return value == Constants.DEF ? 0.0 : value;
        }

        /// <summary>
        /// Reads the input of DefineInput: the wall, the slab and an optional third part, then the
        /// two points of the edge. Valid with two parts and two points.
        /// </summary>
        public void SetInputObjects(List<PluginBase.InputDefinition> input, CSLocalization localization)
        {
            // Parts and points are collected in input order; that order decides which part is the
            // wall and which the slab.
            List<Part> parts = new List<Part>();
            List<Point> points = new List<Point>();
            // A null input list is treated as empty, which leaves isInputValid false.
            foreach (PluginBase.InputDefinition definition in input ?? new List<PluginBase.InputDefinition>())
            {
                object value = definition.GetInput();
                // An identifier is used only if the model resolves it to a Part; other model
                // objects and unresolved identifiers are skipped without error.
                if (value is Identifier && model.SelectModelObject((Identifier)value) is Part)
                {
                    parts.Add((Part)model.SelectModelObject((Identifier)value));
                }
                else if (value is Point)
                {
                    points.Add(new Point((Point)value));
                }
            }

            // Parts beyond the third and points beyond the second are ignored; for example three
            // parts and one point give false, and two parts and three points give true.
            isInputValid = parts.Count >= 2 && points.Count >= 2;
            // On invalid input the part and point fields are not cleared, so callers must check
            // isInputValid before reading them.
            if (isInputValid)
            {
                wall = parts[0];
                slab = parts[1];
                // The third part is optional; with exactly two parts it is set to null.
                thirdPart = parts.Count > 2 ? parts[2] : null;
                firstPoint = points[0];
                secondPoint = points[1];
            }
        }

        /// <summary>The weld set of the dialog; empty when no size is given.</summary>
        public List<pelnovel.Connection.weldStructureData> GetWeldStructureList()
        {
            List<pelnovel.Connection.weldStructureData> welds = new List<pelnovel.Connection.weldStructureData>();
            // A weld is added when at least one size was entered; with both empty the list stays
            // empty.
            if (weldSizeAbove != Constants.DEF || weldSizeBelow != Constants.DEF)
            {
                // An empty side becomes 0 through Double: above 6 with below empty gives one entry
                // with SizeAbove 6 and SizeBelow 0.
                welds.Add(new pelnovel.Connection.weldStructureData { SizeAbove = Double(weldSizeAbove), SizeBelow = Double(weldSizeBelow) });
            }
            return welds;
        }
    }
}
