/*
 * Turns one flat StructuresData record into the numbered arrays and resolved settings that wall
 * generation reads. The constructor copies the numbered input values into slot arrays: six per
 * layer, ten per beam or connection, four per steel layer. When offsetsOrder is not 0 it swaps the
 * start-side and end-side inputs. It also replaces profile codes 10 and 11 with the resolved
 * bottom and vertical profile indexes. It then calls FillStudHeights, which puts fallbacks into
 * every value the owning plugin reports as unset, and FillListDistances, which clamps plate
 * distances to each layer's width limits. SetInputObjects is called later and finds the picked
 * wall part in the model.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using pelnovel;
using Tekla.Structures;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using InputDefinition = Tekla.Structures.Plugins.PluginBase.InputDefinition;
using Position = Tekla.Structures.Model.Position;
using Model = Tekla.Structures.Model.Model;

namespace CyreNex
{
	/// <summary>
	/// Data wrapper
	/// </summary>
	public class StructuresDataPlugin
	#region Fields
	{
		/// <summary>
		/// Input definitions last passed to SetInputObjects. The list is stored even when it is
		/// null or empty, and only its first entry is ever read, to find the wall part.
		/// </summary>
		private List<InputDefinition> _input;
        /// <summary>
        /// Owning plugin. In this class it is used only for IsDefaultValue, so that method alone
        /// decides which values count as unset and get replaced in FillStudHeights.
        /// </summary>
        private readonly CyreNexPlugin _parrentPlugin;
        /// <summary>
        /// Localization source. It is read only when the four resistance UDA names are unset, to
        /// supply their default labels.
        /// </summary>
        private readonly CSLocalization _csLocalization;
        /// <summary>
        /// One zone string per layer slot, filled from Zone1 to Zone6. Unset entries become empty
        /// strings in FillStudHeights.
        /// </summary>
        public string[] zones;
        /// <summary>
        /// Six start offsets, one per layer slot. Which input values land here depends on
        /// offsetsOrder: when it is not 0, the input's EndOffset values fill this list and the
        /// StartOffset values fill endOffsets.
        /// </summary>
        public List<double> startOffsets;
        public List<double> endOffsets;
        /// <summary>
        /// One direction code per layer slot, filled from Direction1 to Direction6. Unset entries
        /// become 0.
        /// </summary>
        public int[] directions;
        /// <summary>
        /// Per layer slot, a 1-based index into the width arrays. FillListDistances subtracts one
        /// to choose the maxWidth and minWidth entry, and skips the slot when the result is
        /// negative, so a value of 0 leaves that slot's distances unclamped.
        /// </summary>
        public int[] plateLayers;
        public int[] restDirection;
        /// <summary>
        /// Holds two rows each of start counts, end counts, start distances and end distances. The
        /// constructor fills it, FillStudHeights zeroes unset entries, and FillListDistances clamps
        /// the distances.
        /// </summary>
        public  PlateDistances plateDistances;
        public double plateDisHor;
        public double plateDisVer;
        public double topEdge;
        public double bottomEdge;
        public int platesOrder;
        /// <summary>
        /// Read by the constructor to choose between the straight and the swapped start/end
        /// mapping. That choice is made on the raw input, before FillStudHeights replaces an unset
        /// value with 0.
        /// </summary>
        public int offsetsOrder;
        public int wallPosition;
        public double extraOffset;
        /// <summary>
        /// Forced to 0 when the input's Indicator equals 1. Otherwise it is copied from GrouptType.
        /// </summary>
        public int groupType;
        public string configFilePath;
        /// <summary>
        /// This profile field and the other single-profile int fields below are indexes into the
        /// ten-entry beamProfile array. Input codes 10 and 11 are replaced in the constructor by
        /// the resolved bottomProfile and verticalProfile.
        /// </summary>
        public int winVerProfile;
        public int doorVertProfile;
        public int winHorProfile;
        public int doorHorProfile;
        public int topProfile;
        public int endVerProfile;
        public int stVerProfile;
        public int midLineProfile;
        public int verticalProfile;
        public int bottomProfile;
        /// <summary>
        /// The second profile set is shifted down by one from the input unless the value is unset.
        /// Unset values become -1 in FillStudHeights, which keeps them apart from a real slot 0.
        /// </summary>
        public int topProfile2;
        public int endVerProfile2;
        public int stVerProfile2;
        public int bottomProfile2;
        /// <summary>
        /// Three entries copied from FrontOrBack1 to FrontOrBack3. When unset, slot 0 falls back to
        /// 0 and slots 1 and 2 fall back to 3.
        /// </summary>
        public int[] frontOrBack;
        public int createExtraVer;
        public int splitPosition;
        public int beamJoin;
        public int doorFrame;
        public int windowFrame;
        public int verticalFrame;
        public int frameType;// Single/Double
        public int framePlate;
        /// <summary>
        /// Falls back to 1 when unset. The paired framePlateGapDistance falls back to 1000.
        /// </summary>
        public int framePlateGapNumber;
        public double studTopPlay;
        public double studOpenTopPlay;
        public double studOpenBotPlay;
        public double studBottomPlay;
        public double startMidPlay;
        public double studMidPlay;
        public double midOpenPlay;
        public double endMidPlay;
        /// <summary>
        /// Falls back to 12000 when unset and also when it is zero.
        /// </summary>
        public double topBottMaxLen;
        public double startOffsetFrame;
        public double endOffsetFrame;
        /// <summary>
        /// Falls back to 600 when unset.
        /// </summary>
        public double maxVerDistance;
        public double overlapLen;
        public double doubleFrameWidth;
        public double framePlateHeight;
        public double framePlateBottomOffset;
        public double framePlateSideOffset;
        public double framePlateGapDistance;
        public int startOffsetFrameType;
        public int endOffsetFrameType;
        public int topOffsetFrameType;
        public int bottomOffsetFrameType;
        public double topOffsetFrame;
        public double bottomOffsetFrame;
        public int windowCorner;
        public int doorCorner;
        /// <summary>
        /// When unset, these maxima are derived in FillStudHeights from the profile data of the end
        /// and start vertical profiles: the second value returned, halved.
        /// </summary>
        public double endOffsetMax;
        public double startOffsetMax;
        public int addOffsetStachion;
		/// <summary>
		/// Per-layer plate values, six slots each, copied from the numbered inputs. Unset fallbacks
		/// are 12.5 for thickness, 1000 for the maximum sizes and 200 for the minimum sizes.
		/// </summary>
		public double[] thickness;
		/// <summary>
		/// The two width arrays also serve as the per-layer bounds that FillListDistances applies
		/// to the plate distances.
		/// </summary>
		public double[] maxWidth;
        public double[] minWidth;
        public double[] maxHeight;
        public double[] minHeight;
        public string[] prefix;
        public int[] startNo;
        public string[] classNumbers;
        public string[] material;
        public string[] name;
        public string[] comment;
        public string[] zonePlate;
        /// <summary>
        /// Six per-layer delta arrays follow, copied from DeltaXY where X is the array and Y the
        /// layer slot. Unset entries become 0.
        /// </summary>
        public double[] delta1;
        public double[] delta2;
        public double[] delta3;
        public double[] delta4;
        public double[] delta5;
        public double[] delta6;
        /// <summary>
        /// Per layer slot. Unset entries become 100.
        /// </summary>
        public double[] flagLength;
        /// <summary>
        /// Beam settings, ten slots each. The profile index fields above select an entry of
        /// beamProfile.
        /// </summary>
        public string[] beamProfile;
        public string[] beamPrefix;
        public string[] beamClass;
        public string[] beamMaterial;
        public string[] beamName;
        public string[] beamComment;
        public string[] beamFinish;
        public string[] beamZone;
        public int[] beamStartNo;
        /// <summary>
        /// Built from the input's integer codes through IntToRotation, so any code other than 0, 2
        /// or 3 ends up as TOP.
        /// </summary>
        public Position.RotationEnum[] beamRotation;
        public int[] beamDirection;
        public int frameDirection;
        public double insulationThick;
        public double insulationWidth;
        public double insulationHeight;
        public string insMaterial;
        public string insulationName;
        public string insulationClass;
        public string insulationZone;
        public string insulationCom;
        public double verticalPlayOut;
        public double verticalPlayIn;
        public double horizontalPlayIn;
        public double horizontalPlayOut;
        /// <summary>
        /// Copied from the same InsMaterial input as insMaterial, but the two fall back differently
        /// when unset: insMaterial becomes empty, while this one becomes the insulation material
        /// constant.
        /// </summary>
        public string insulationMaterial;
        public int createInsulation;
        public string insPartPrefix;
        public int insPartStNumber;
        public int edgeType;
        public int fillEdge;
        public string fillPrefix;
        public int fillStNumber;
        public string fillMaterial;
        public string fillName;
        public string fillClass;
        public string fillComment;
        public double fillTopDistanceFront;
        public double minFillHeightFront;

        public double fillTopDistanceBack;
        public double minFillHeightBack;
        /// <summary>
        /// These four flags start true. Each pair is set false only when neither the front nor the
        /// back value was given.
        /// </summary>
        public bool minFillHeightSetBack;
        public bool fillTopDistanceSetBack;
        public bool minFillHeightSetFront;
        public bool fillTopDistanceSetFront;
        public double type1EdgeLen;
        public double type1EdgeHeight;
        public double type2EdgeLen1;
        public double type2EdgeLen2;
        public double type2EdgeHeight2;
        public double type2EdgeHeight1;
        public int shortingChamfers;
        public int fillCreateOption;
        /// <summary>
        /// Connection settings, ten slots each, that share one index. The defaulting loop in
        /// FillStudHeights walks all six arrays with a single counter, so they must keep equal
        /// lengths.
        /// </summary>
        public int[] connectionTypes;
        public string[] componentNames;
        public string[] confFiles;
        public double[] bendLengths;
        public int createJoints;
        /// <summary>
        /// Slots 0 to 7 take WinConType1 to WinConType8, and slots 8 and 9 take WinConTypeVer2 and
        /// WinConTypeVer3. Ver1 and Ver4 live in separate fields. winConRots uses the same layout.
        /// </summary>
        public int[] winConTypes;
        /// <summary>
        /// Slots 0 to 5 take DoorConType1 to DoorConType6, slots 6 and 7 take the two Mid values,
        /// and slot 8 takes DoorConTypeVer2. doorConRots uses the same layout.
        /// </summary>
        public int[] doorConTypes;
        public int[] verticalConTypes;
        public int[] winConRots;
        public int[] doorConRots;
        public int[] verticalConRots;
        /// <summary>
        /// Filled from the input's Rotation1 to Rotation10 values, not from any Direction input.
        /// </summary>
        public int[] direction;
        public int[] numberOfSeconds;
        public int[] startConType;
        public int[] startConRot;
        public int[] endConType;
        public int[] endConRot;
        /// <summary>
        /// Window and door connection values kept outside the slot arrays. Each falls back to 0
        /// when unset.
        /// </summary>
        public int winConTypeVer1;
        public int winConTypeVer4;
        public int winConRotVer1;
        public int winConRotVer4;
        public int doorConTypeVer1;
        public int doorConRotVer1;
        /// <summary>
        /// Four steel layer slots, filled from the inputs numbered 1, 2, 4 and 5 in that order.
        /// steelLayerPrefix and steelLayerAssName follow the same mapping.
        /// </summary>
        public int[] steelLayerStartNo;
        public int[] layerStartNo;
        public int frameStartNo;
        public int wallStartNo;
        public int insStartNo;
        public int createAssembly;
        public string insPrefix;
        public string wallPrefix;
        public string framePrefix;
        public string[] layerPrefix;
        public string[] steelLayerPrefix;
        public string wallAssembyName;
        public string frameAssemblyName;
        public string insulationAssName;
        public string[] layerAssemblyName;
        public string[] steelLayerAssName;
        public string fireResistance;
        public string noiseResistance;
        public string impactResistance;
        public string humidityResistance;
        public string udaWallType;
        public string fireResistanceUDA;
        public string noiseResistanceUDA;
        public string impactResistanceUDA;
        public string humidityResistanceUDA;
        public int[] steelPlate;
        public int[] verticalProfileOverlap;
        public double[] steelPlateOffsetStart;
        public int[] steelPlateSizeType;
        public double[] steelPlateOffsetEnd;
        public int[] overlapMove;
        public double steelPlateOverlapHorizontal;
        public double steelPlateOverlapVertical;
        public int secondWallSideStart;
        public int startDetail;
        public int connectionDetailStart;
        public int secondWallSideEnd;
        public int endDetail;
        public int connectionDetailEnd;
        public int[] secondWallPlateStart;
        public int[] secondWallPlateEnd;
        public int secondWallProfileStart;
        public int secondWallProfileEnd;
        public int connectionDetailStartB;
        public int connectionDetailEndB;
        public double a1_Start;
        public double a2_Start;
        public double b1_Start;
        public double b2_Start;
        public double c1_Start;
        public double c2_Start;
        public double e_Start;
        public double a1_End;
        public double a2_End;
        public double b1_End;
        public double b2_End;
        public double c1_End;
        public double c2_End;
        public double e_End;
        public int plateDivisionTypeFront;
        public int plateDivisionTypeBack;
        public int plateDivisionBegin;
        public double offsetSeams;
        public double additionalMiddleLineHeight;
        public int additionalMiddleLineType;
        public int additionalMiddleLineProfile;
		#endregion

        /// <summary>
        /// Model connection created in the constructor. SetInputObjects uses it to look up the
        /// selected wall.
        /// </summary>
        public Model model { get; protected set; }
        /// <summary>
        /// Starts true and is only ever lowered, by SetInputObjects, when the input is missing,
        /// does not resolve to a Part, or throws.
        /// </summary>
        public bool isInputValid { get; protected set; }
        /// <summary>
        /// Part found from the first input identifier. It stays null until SetInputObjects resolves
        /// one.
        /// </summary>
        public Part selectedWall { get; protected set; }

        #region Constructors
        /// <summary>
        /// Reads every setting from data in one pass. Fixed-size slot arrays are allocated and
        /// filled, start and end inputs are swapped when offsetsOrder is not 0, and profile codes
        /// are resolved. FillStudHeights then replaces unset values, and FillListDistances clamps
        /// plate distances against the now-filled width limits. Both parrentPlugin and
        /// csLocalization are used during this call.
        /// </summary>
        public StructuresDataPlugin(CyreNexPlugin parrentPlugin, StructuresData data, CSLocalization csLocalization)
		{
            // Validity is optimistic until SetInputObjects finds a problem.
            isInputValid = true;
            _parrentPlugin = parrentPlugin;
            model = new Model();
            _csLocalization = csLocalization;
            zones = new string[6];
            // The offsets are lists prefilled with six zeros because the branch below assigns by
            // index. Indexing an empty List would throw ArgumentOutOfRangeException.
            startOffsets = new List<double>
                {
                                  0d,
                                  0d,
                                  0d,
                                  0d,
                                  0d,
                                  0d
                };
            endOffsets = new List<double>
                {
                                  0d,
                                  0d,
                                  0d,
                                  0d,
                                  0d,
                                  0d
                                };
            // Created before the branch below, which adds two rows of each kind through the Add
            // methods.
            plateDistances = new PlateDistances();
            directions = new int[6];
            plateLayers = new int[6];
            restDirection = new int[6];
            plateDisHor = data.PlateDisHor;
            plateDisVer = data.PlateDisVer;
            topEdge = data.TopEdge;
            bottomEdge = data.BottomEdge;
            platesOrder = data.PlatesOrder;
            offsetsOrder = data.OffsetsOrder;
            wallPosition = data.WallPosition;
            extraOffset = data.ExtraOffset;
            // For example, Indicator 1 with GrouptType 2 gives groupType 0, while Indicator 0 with
            // GrouptType 2 gives 2.
            groupType = data.Indicator == 1 ? 0 : data.GrouptType;
            configFilePath = data.ConfigFilePath;

            zones[0] = data.Zone1;
            zones[1] = data.Zone2;
            zones[2] = data.Zone3;
            zones[3] = data.Zone4;
            zones[4] = data.Zone5;
            zones[5] = data.Zone6;

            directions[0] = data.Direction1;
            directions[1] = data.Direction2;
            directions[2] = data.Direction3;
            directions[3] = data.Direction4;
            directions[4] = data.Direction5;
            directions[5] = data.Direction6;

            plateLayers[0] = data.PlateLayer1;
            plateLayers[1] = data.PlateLayer2;
            plateLayers[2] = data.PlateLayer3;
            plateLayers[3] = data.PlateLayer4;
            plateLayers[4] = data.PlateLayer5;
            plateLayers[5] = data.PlateLayer6;

            restDirection[0] = data.RestDirection1;
            restDirection[1] = data.RestDirection2;
            restDirection[2] = data.RestDirection3;
            restDirection[3] = data.RestDirection4;
            restDirection[4] = data.RestDirection5;
            restDirection[5] = data.RestDirection6;

            // With offsetsOrder 0, start inputs go to the start side: the N1 and N2 counts and the
            // D1 and D2 distances become start rows, and N4/N3 and D4/D3 become end rows. Any
            // other value sends the same pairs to the opposite side.
            if (offsetsOrder == 0)
            {
                startOffsets[0] = data.StartOffset1;
                startOffsets[1] = data.StartOffset2;
                startOffsets[2] = data.StartOffset3;
                startOffsets[3] = data.StartOffset4;
                startOffsets[4] = data.StartOffset5;
                startOffsets[5] = data.StartOffset6;
                endOffsets[0] = data.EndOffset1;
                endOffsets[1] = data.EndOffset2;
                endOffsets[2] = data.EndOffset3;
                endOffsets[3] = data.EndOffset4;
                endOffsets[4] = data.EndOffset5;
                endOffsets[5] = data.EndOffset6;
                // The first start-count row is N11 to N16 and the second is N21 to N26. Later code
                // reads rows 0 and 1, so the order of these calls decides which row is which.
                List<int> startPlateCounts = new List<int>();
                startPlateCounts.Add(data.N11);
                startPlateCounts.Add(data.N12);
                startPlateCounts.Add(data.N13);
                startPlateCounts.Add(data.N14);
                startPlateCounts.Add(data.N15);
                startPlateCounts.Add(data.N16);
                plateDistances.AddStartCounts(startPlateCounts);
                List<int> startPlateCounts1 = new List<int>();
                startPlateCounts1.Add(data.N21);
                startPlateCounts1.Add(data.N22);
                startPlateCounts1.Add(data.N23);
                startPlateCounts1.Add(data.N24);
                startPlateCounts1.Add(data.N25);
                startPlateCounts1.Add(data.N26);
                plateDistances.AddStartCounts(startPlateCounts1);
                // On the end side, N41 to N46 is added before N31 to N36. The end rows therefore
                // run 4 then 3, mirroring 1 then 2 on the start side.
                List<int> endPlateCounts = new List<int>();
                endPlateCounts.Add(data.N41);
                endPlateCounts.Add(data.N42);
                endPlateCounts.Add(data.N43);
                endPlateCounts.Add(data.N44);
                endPlateCounts.Add(data.N45);
                endPlateCounts.Add(data.N46);
                plateDistances.AddEndCounts(endPlateCounts);
                List<int> endPlateCounts1 = new List<int>();
                endPlateCounts1.Add(data.N31);
                endPlateCounts1.Add(data.N32);
                endPlateCounts1.Add(data.N33);
                endPlateCounts1.Add(data.N34);
                endPlateCounts1.Add(data.N35);
                endPlateCounts1.Add(data.N36);
                plateDistances.AddEndCounts(endPlateCounts1);
                // The distance rows follow exactly the same pairing and order as the count rows
                // above.
                List<double> startDistances = new List<double>();
                startDistances.Add(data.D11);
                startDistances.Add(data.D12);
                startDistances.Add(data.D13);
                startDistances.Add(data.D14);
                startDistances.Add(data.D15);
                startDistances.Add(data.D16);
                plateDistances.AddStartDistances(startDistances);
                List<double> startDistances1 = new List<double>();
                startDistances1.Add(data.D21);
                startDistances1.Add(data.D22);
                startDistances1.Add(data.D23);
                startDistances1.Add(data.D24);
                startDistances1.Add(data.D25);
                startDistances1.Add(data.D26);
                plateDistances.AddStartDistances(startDistances1);
                List<double> endDistances = new List<double>();
                endDistances.Add(data.D41);
                endDistances.Add(data.D42);
                endDistances.Add(data.D43);
                endDistances.Add(data.D44);
                endDistances.Add(data.D45);
                endDistances.Add(data.D46);
                plateDistances.AddEndDistances(endDistances);
                List<double> endDistances1 = new List<double>();
                endDistances1.Add(data.D31);
                endDistances1.Add(data.D32);
                endDistances1.Add(data.D33);
                endDistances1.Add(data.D34);
                endDistances1.Add(data.D35);
                endDistances1.Add(data.D36);
                plateDistances.AddEndDistances(endDistances1);
            }
            else
            {
                // Swapped mapping: the input's start offsets become endOffsets and its end offsets
                // become startOffsets. For example, StartOffset1 = 50 and EndOffset1 = 0 give
                // endOffsets[0] = 50 and startOffsets[0] = 0.
                endOffsets[0] = data.StartOffset1;
                endOffsets[1] = data.StartOffset2;
                endOffsets[2] = data.StartOffset3;
                endOffsets[3] = data.StartOffset4;
                endOffsets[4] = data.StartOffset5;
                endOffsets[5] = data.StartOffset6;
                startOffsets[0] = data.EndOffset1;
                startOffsets[1] = data.EndOffset2;
                startOffsets[2] = data.EndOffset3;
                startOffsets[3] = data.EndOffset4;
                startOffsets[4] = data.EndOffset5;
                startOffsets[5] = data.EndOffset6;
                
                // The N1 and N2 rows go to the end side in that order, and N4 then N3 go to the
                // start side, so row 0 on each side keeps its partner from the straight mapping.
                List<int> endPlateCounts = new List<int>();
                endPlateCounts.Add(data.N11);
                endPlateCounts.Add(data.N12);
                endPlateCounts.Add(data.N13);
                endPlateCounts.Add(data.N14);
                endPlateCounts.Add(data.N15);
                endPlateCounts.Add(data.N16);
                plateDistances.AddEndCounts(endPlateCounts);
                List<int> endPlateCounts1 = new List<int>();
                endPlateCounts1.Add(data.N21);
                endPlateCounts1.Add(data.N22);
                endPlateCounts1.Add(data.N23);
                endPlateCounts1.Add(data.N24);
                endPlateCounts1.Add(data.N25);
                endPlateCounts1.Add(data.N26);
                plateDistances.AddEndCounts(endPlateCounts1);
                List<int> startPlateCounts = new List<int>();
                startPlateCounts.Add(data.N41);
                startPlateCounts.Add(data.N42);
                startPlateCounts.Add(data.N43);
                startPlateCounts.Add(data.N44);
                startPlateCounts.Add(data.N45);
                startPlateCounts.Add(data.N46);
                plateDistances.AddStartCounts(startPlateCounts);
                List<int> startPlateCounts1 = new List<int>();
                startPlateCounts1.Add(data.N31);
                startPlateCounts1.Add(data.N32);
                startPlateCounts1.Add(data.N33);
                startPlateCounts1.Add(data.N34);
                startPlateCounts1.Add(data.N35);
                startPlateCounts1.Add(data.N36);
                plateDistances.AddStartCounts(startPlateCounts1);
                // The distance rows are swapped in the same way as the counts, keeping each
                // distance row aligned with its count row.
                List<double> endDistances = new List<double>();
                endDistances.Add(data.D11);
                endDistances.Add(data.D12);
                endDistances.Add(data.D13);
                endDistances.Add(data.D14);
                endDistances.Add(data.D15);
                endDistances.Add(data.D16);
                plateDistances.AddEndDistances(endDistances);
                List<double> endDistances1 = new List<double>();
                endDistances1.Add(data.D21);
                endDistances1.Add(data.D22);
                endDistances1.Add(data.D23);
                endDistances1.Add(data.D24);
                endDistances1.Add(data.D25);
                endDistances1.Add(data.D26);
                plateDistances.AddEndDistances(endDistances1);
                List<double> startDistances = new List<double>();
                startDistances.Add(data.D41);
                startDistances.Add(data.D42);
                startDistances.Add(data.D43);
                startDistances.Add(data.D44);
                startDistances.Add(data.D45);
                startDistances.Add(data.D46);
                plateDistances.AddStartDistances(startDistances);
                List<double> startDistances1 = new List<double>();
                startDistances1.Add(data.D31);
                startDistances1.Add(data.D32);
                startDistances1.Add(data.D33);
                startDistances1.Add(data.D34);
                startDistances1.Add(data.D35);
                startDistances1.Add(data.D36);
                plateDistances.AddStartDistances(startDistances1);
            }

            // The per-layer arrays are fixed at six slots. This matches the six-entry layer loops
            // in FillListDistances and the six plateLayers values.
            thickness = new double[6];
            thickness[0] = data.Thickness1;
            thickness[1] = data.Thickness2;
            thickness[2] = data.Thickness3;
            thickness[3] = data.Thickness4;
            thickness[4] = data.Thickness5;
            thickness[5] = data.Thickness6;

            maxWidth = new double[6];
            maxWidth[0] = data.MaxWidth1;
            maxWidth[1] = data.MaxWidth2;
            maxWidth[2] = data.MaxWidth3;
            maxWidth[3] = data.MaxWidth4;
            maxWidth[4] = data.MaxWidth5;
            maxWidth[5] = data.MaxWidth6;

            minWidth = new double[6];
            minWidth[0] = data.MinWidth1;
            minWidth[1] = data.MinWidth2;
            minWidth[2] = data.MinWidth3;
            minWidth[3] = data.MinWidth4;
            minWidth[4] = data.MinWidth5;
            minWidth[5] = data.MinWidth6;

            maxHeight = new double[6];
            maxHeight[0] = data.MaxHeight1;
            maxHeight[1] = data.MaxHeight2;
            maxHeight[2] = data.MaxHeight3;
            maxHeight[3] = data.MaxHeight4;
            maxHeight[4] = data.MaxHeight5;
            maxHeight[5] = data.MaxHeight6;

            minHeight = new double[6];
            minHeight[0] = data.MinHeight1;
            minHeight[1] = data.MinHeight2;
            minHeight[2] = data.MinHeight3;
            minHeight[3] = data.MinHeight4;
            minHeight[4] = data.MinHeight5;
            minHeight[5] = data.MinHeight6;

            prefix = new string[6];
            prefix[0] = data.Prefix1;
            prefix[1] = data.Prefix2;
            prefix[2] = data.Prefix3;
            prefix[3] = data.Prefix4;
            prefix[4] = data.Prefix5;
            prefix[5] = data.Prefix6;

            startNo = new int[6];
            startNo[0] = data.StartNo1;
            startNo[1] = data.StartNo2;
            startNo[2] = data.StartNo3;
            startNo[3] = data.StartNo4;
            startNo[4] = data.StartNo5;
            startNo[5] = data.StartNo6;

            classNumbers = new string[6];
            classNumbers[0] = data.Class1;
            classNumbers[1] = data.Class2;
            classNumbers[2] = data.Class3;
            classNumbers[3] = data.Class4;
            classNumbers[4] = data.Class5;
            classNumbers[5] = data.Class6;
            
            material = new string[6];
            material[0] = data.Material1;
            material[1] = data.Material2;
            material[2] = data.Material3;
            material[3] = data.Material4;
            material[4] = data.Material5;
            material[5] = data.Material6;

            name = new string[6];
            name[0] = data.Name1;
            name[1] = data.Name2;
            name[2] = data.Name3;
            name[3] = data.Name4;
            name[4] = data.Name5;
            name[5] = data.Name6;
            
            comment = new string[6];
            comment[0] = data.Comment1;
            comment[1] = data.Comment2;
            comment[2] = data.Comment3;
            comment[3] = data.Comment4;
            comment[4] = data.Comment5;
            comment[5] = data.Comment6;

            zonePlate = new string[6];
            zonePlate[0] = data.ZonePlate1;
            zonePlate[1] = data.ZonePlate2;
            zonePlate[2] = data.ZonePlate3;
            zonePlate[3] = data.ZonePlate4;
            zonePlate[4] = data.ZonePlate5;
            zonePlate[5] = data.ZonePlate6;

            delta1 = new double[6];
            delta1[0] = data.Delta11;
            delta1[1] = data.Delta12;
            delta1[2] = data.Delta13;
            delta1[3] = data.Delta14;
            delta1[4] = data.Delta15;
            delta1[5] = data.Delta16;

            delta2 = new double[6];
            delta2[0] = data.Delta21;
            delta2[1] = data.Delta22;
            delta2[2] = data.Delta23;
            delta2[3] = data.Delta24;
            delta2[4] = data.Delta25;
            delta2[5] = data.Delta26;

            delta3 = new double[6];
            delta3[0] = data.Delta31;
            delta3[1] = data.Delta32;
            delta3[2] = data.Delta33;
            delta3[3] = data.Delta34;
            delta3[4] = data.Delta35;
            delta3[5] = data.Delta36;

            delta4 = new double[6];
            delta4[0] = data.Delta41;
            delta4[1] = data.Delta42;
            delta4[2] = data.Delta43;
            delta4[3] = data.Delta44;
            delta4[4] = data.Delta45;
            delta4[5] = data.Delta46;

            delta5 = new double[6];
            delta5[0] = data.Delta51;
            delta5[1] = data.Delta52;
            delta5[2] = data.Delta53;
            delta5[3] = data.Delta54;
            delta5[4] = data.Delta55;
            delta5[5] = data.Delta56;

            delta6 = new double[6];
            delta6[0] = data.Delta61;
            delta6[1] = data.Delta62;
            delta6[2] = data.Delta63;
            delta6[3] = data.Delta64;
            delta6[4] = data.Delta65;
            delta6[5] = data.Delta66;

            flagLength = new double[6];
            flagLength[0] = data.FlagLength1;
            flagLength[1] = data.FlagLength2;
            flagLength[2] = data.FlagLength3;
            flagLength[3] = data.FlagLength4;
            flagLength[4] = data.FlagLength5;
            flagLength[5] = data.FlagLength6;
            
            // The beam arrays have ten slots. Profile index fields resolved below must fall in 0
            // to 9 to index beamProfile.
            beamProfile = new string[10];
            beamProfile[0] = data.BeamProfile1;
            beamProfile[1] = data.BeamProfile2;
            beamProfile[2] = data.BeamProfile3;
            beamProfile[3] = data.BeamProfile4;
            beamProfile[4] = data.BeamProfile5;
            beamProfile[5] = data.BeamProfile6;
            beamProfile[6] = data.BeamProfile7;
            beamProfile[7] = data.BeamProfile8;
            beamProfile[8] = data.BeamProfile9;
            beamProfile[9] = data.BeamProfile10;

            beamPrefix = new string[10];
            beamPrefix[0] = data.BeamPrefix1;
            beamPrefix[1] = data.BeamPrefix2;
            beamPrefix[2] = data.BeamPrefix3;
            beamPrefix[3] = data.BeamPrefix4;
            beamPrefix[4] = data.BeamPrefix5;
            beamPrefix[5] = data.BeamPrefix6;
            beamPrefix[6] = data.BeamPrefix7;
            beamPrefix[7] = data.BeamPrefix8;
            beamPrefix[8] = data.BeamPrefix9;
            beamPrefix[9] = data.BeamPrefix10;

            beamClass = new string[10];
            beamClass[0] = data.BeamClass1;
            beamClass[1] = data.BeamClass2;
            beamClass[2] = data.BeamClass3;
            beamClass[3] = data.BeamClass4;
            beamClass[4] = data.BeamClass5;
            beamClass[5] = data.BeamClass6;
            beamClass[6] = data.BeamClass7;
            beamClass[7] = data.BeamClass8;
            beamClass[8] = data.BeamClass9;
            beamClass[9] = data.BeamClass10;
            
            beamMaterial = new string[10];
            beamMaterial[0] = data.BeamMaterial1;
            beamMaterial[1] = data.BeamMaterial2;
            beamMaterial[2] = data.BeamMaterial3;
            beamMaterial[3] = data.BeamMaterial4;
            beamMaterial[4] = data.BeamMaterial5;
            beamMaterial[5] = data.BeamMaterial6;
            beamMaterial[6] = data.BeamMaterial7;
            beamMaterial[7] = data.BeamMaterial8;
            beamMaterial[8] = data.BeamMaterial9;
            beamMaterial[9] = data.BeamMaterial10;

            beamName = new string[10];
            beamName[0] = data.BeamName1;
            beamName[1] = data.BeamName2;
            beamName[2] = data.BeamName3;
            beamName[3] = data.BeamName4;
            beamName[4] = data.BeamName5;
            beamName[5] = data.BeamName6;
            beamName[6] = data.BeamName7;
            beamName[7] = data.BeamName8;
            beamName[8] = data.BeamName9;
            beamName[9] = data.BeamName10;

            beamComment = new string[10];
            beamComment[0] = data.BeamComment1;
            beamComment[1] = data.BeamComment2;
            beamComment[2] = data.BeamComment3;
            beamComment[3] = data.BeamComment4;
            beamComment[4] = data.BeamComment5;
            beamComment[5] = data.BeamComment6;
            beamComment[6] = data.BeamComment7;
            beamComment[7] = data.BeamComment8;
            beamComment[8] = data.BeamComment9;
            beamComment[9] = data.BeamComment10;

            beamStartNo = new int[10];
            beamStartNo[0] = data.BeamStartNo1;
            beamStartNo[1] = data.BeamStartNo2;
            beamStartNo[2] = data.BeamStartNo3;
            beamStartNo[3] = data.BeamStartNo4;
            beamStartNo[4] = data.BeamStartNo5;
            beamStartNo[5] = data.BeamStartNo6;
            beamStartNo[6] = data.BeamStartNo7;
            beamStartNo[7] = data.BeamStartNo8;
            beamStartNo[8] = data.BeamStartNo9;
            beamStartNo[9] = data.BeamStartNo10;

            beamRotation = new Position.RotationEnum[10];
            beamRotation[0] = IntToRotation(data.BeamRotation1);
            beamRotation[1] = IntToRotation(data.BeamRotation2);
            beamRotation[2] = IntToRotation(data.BeamRotation3);
            beamRotation[3] = IntToRotation(data.BeamRotation4);
            beamRotation[4] = IntToRotation(data.BeamRotation5);
            beamRotation[5] = IntToRotation(data.BeamRotation6);
            beamRotation[6] = IntToRotation(data.BeamRotation7);
            beamRotation[7] = IntToRotation(data.BeamRotation8);
            beamRotation[8] = IntToRotation(data.BeamRotation9);
            beamRotation[9] = IntToRotation(data.BeamRotation10);

            beamDirection = new int[10];
            beamDirection[0] = data.BeamDirection1;
            beamDirection[1] = data.BeamDirection2;
            beamDirection[2] = data.BeamDirection3;
            beamDirection[3] = data.BeamDirection4;
            beamDirection[4] = data.BeamDirection5;
            beamDirection[5] = data.BeamDirection6;
            beamDirection[6] = data.BeamDirection7;
            beamDirection[7] = data.BeamDirection8;
            beamDirection[8] = data.BeamDirection9;
            beamDirection[9] = data.BeamDirection10;

            beamFinish = new string[10];
            beamFinish[0] = data.BeamFinish1;
            beamFinish[1] = data.BeamFinish2;
            beamFinish[2] = data.BeamFinish3;
            beamFinish[3] = data.BeamFinish4;
            beamFinish[4] = data.BeamFinish5;
            beamFinish[5] = data.BeamFinish6;
            beamFinish[6] = data.BeamFinish7;
            beamFinish[7] = data.BeamFinish8;
            beamFinish[8] = data.BeamFinish9;
            beamFinish[9] = data.BeamFinish10;

            beamZone = new string[10];
            beamZone[0] = data.BeamZone1;
            beamZone[1] = data.BeamZone2;
            beamZone[2] = data.BeamZone3;
            beamZone[3] = data.BeamZone4;
            beamZone[4] = data.BeamZone5;
            beamZone[5] = data.BeamZone6;
            beamZone[6] = data.BeamZone7;
            beamZone[7] = data.BeamZone8;
            beamZone[8] = data.BeamZone9;
            beamZone[9] = data.BeamZone10;

            frameDirection = data.FrameDirection;
            windowCorner = data.WindowCorner;
            doorCorner = data.DoorCorner;
            startOffsetFrame = data.StartOffsetFrame;
            endOffsetFrame = data.EndOffsetFrame;
            topBottMaxLen = data.TopBottMaxLen;

            // Raw profile codes are copied first. Codes 10 and 11 are resolved further down, after
            // verticalProfile and bottomProfile are settled.
            winVerProfile = data.WinVerProfile;
            doorVertProfile = data.DoorVertProfile;
            winHorProfile = data.WinHorProfile;
            doorHorProfile = data.DoorHorProfile;
            topProfile = data.TopProfile;
            endVerProfile = data.EndVerProfile;
            stVerProfile = data.StVerProfile;
           
            topProfile2 = data.TopProfile2;
            endVerProfile2 = data.EndVerProfile2;
            stVerProfile2 = data.StVerProfile2;
            bottomProfile2 = data.BottomProfile2;
            createExtraVer = data.CreateExtraVer;
            maxVerDistance = data.MaxVerDistance;
            splitPosition = data.SplitPosition;
            beamJoin = data.BeamJoin;
            overlapLen = data.OverlapLen;
            doorFrame = data.DoorFrame;
            windowFrame = data.WindowFrame;
            verticalFrame = data.VerticalFrame;
            frameType = data.FrameType;
            doubleFrameWidth = data.DoubleFrameWidth;
            framePlate = data.FramePlate;
            framePlateHeight = data.FramePlateHeight;
            framePlateBottomOffset = data.FramePlBotOffset;
            framePlateSideOffset = data.FramePlSideOffset;
            framePlateGapNumber = data.FramePlateGapNum;
            framePlateGapDistance = data.FramePlateGapDis;
            startOffsetFrameType = data.StartOffsetFrameType;
            endOffsetFrameType = data.EndOffsetFrameType;
            topOffsetFrameType = data.TopOffsetFrameType;
            bottomOffsetFrameType = data.BottomOffsetFrameType;
            topOffsetFrame = data.TopOffsetFrame;
            bottomOffsetFrame = data.BottomOffsetFrame;
            additionalMiddleLineHeight = data.AddMiddleLine;
            endOffsetMax = data.EndOffsetMax;
            startOffsetMax = data.StartOffsetMax;
            addOffsetStachion = data.AddOffsetStachion;
            // midLineProfile and the second profile set are stored one lower than the input unless
            // unset. For example, an input of 3 becomes index 2, an input of 11 becomes 10 and is
            // later mapped to bottomProfile, and an input of 12 becomes 11 and is later mapped to
            // verticalProfile.
            if(!_parrentPlugin.IsDefaultValue(data.MidLineProfile))
            {
                midLineProfile = data.MidLineProfile - 1;
            }
            else
            {
                midLineProfile = data.MidLineProfile;
            }
            if(!_parrentPlugin.IsDefaultValue(data.TopProfile2))
            {
                topProfile2 = data.TopProfile2 - 1;
            }
            else
            {
                topProfile2 = data.TopProfile2;
            }
            if(!_parrentPlugin.IsDefaultValue(data.EndVerProfile2))
            {
                endVerProfile2 = data.EndVerProfile2 - 1;
            }
            else
            {
                endVerProfile2 = data.EndVerProfile2;
            }
            if(!_parrentPlugin.IsDefaultValue(data.StVerProfile2))
            {
                stVerProfile2 = data.StVerProfile2 - 1;
            }
            else
            {
                stVerProfile2 = data.StVerProfile2;
            }
            if(!_parrentPlugin.IsDefaultValue(data.BottomProfile2))
            {
                bottomProfile2 = data.BottomProfile2 - 1;
            }
            else
            {
                bottomProfile2 = data.BottomProfile2;
            }
            verticalProfile = data.VerticalProfile;
            bottomProfile = data.BottomProfile;

            // Three slots. Their fallbacks are set in FillStudHeights.
            frontOrBack = new int[3];
            frontOrBack[0] = data.FrontOrBack1;
            frontOrBack[1] = data.FrontOrBack2;
            frontOrBack[2] = data.FrontOrBack3;

            studTopPlay = data.StudTopPlay;
            studOpenTopPlay = data.StudOpenTopPlay;
            studOpenBotPlay = data.StudOpenBotPlay;
            studBottomPlay = data.StudBottomPlay;
            startMidPlay = data.StartMidPlay;
            studMidPlay = data.StudMidPlay;
            midOpenPlay = data.MidOpenPlay;
            endMidPlay = data.EndMidPlay;

            // Code 10 means "use bottomProfile" and code 11 means "use verticalProfile", so the
            // two base profiles are settled first. When both are 10, bottomProfile becomes 0 and
            // verticalProfile then follows it to 0.
            if(verticalProfile == bottomProfile && bottomProfile == 10)
            {
                bottomProfile = 0;
            }
            
            // Bottom defers to vertical. For example, vertical 3 with bottom 10 gives bottom 3.
            if(bottomProfile == 10)
            {
                bottomProfile = verticalProfile;
            }

            // bottomProfile2 code 10 takes the vertical profile, or takes bottomProfile when
            // vertical is itself still 10. For example, vertical 10 with bottom 4 gives
            // bottomProfile2 = 4.
            if(bottomProfile2 == 10)
            {
                bottomProfile2 = verticalProfile == 10 ? bottomProfile : verticalProfile;
            }
            
            // Runs after the bottom checks, so bottomProfile is already final here. For example,
            // vertical 10 with bottom 4 leaves vertical 4.
            if(verticalProfile == 10)
            {
                verticalProfile = bottomProfile;
            }

            // Each remaining first-set profile coded 10 takes the final bottomProfile.
            if(winVerProfile == 10)
            {
                winVerProfile = bottomProfile;
            }

            if(doorVertProfile == 10)
            {
                doorVertProfile = bottomProfile;
            }

            if(winHorProfile == 10)
            {
                winHorProfile = bottomProfile;
            }

            if(doorHorProfile == 10)
            {
                doorHorProfile = bottomProfile;
            }

            if(topProfile == 10)
            {
                topProfile = bottomProfile;
            }

            if(endVerProfile == 10)
            {
                endVerProfile = bottomProfile;
            }

            if(stVerProfile == 10)
            {
                stVerProfile = bottomProfile;
            }

            if(midLineProfile == 10)
            {
                midLineProfile = bottomProfile;
            }


            // Code 10 in the second set takes bottomProfile2, which was resolved above, rather
            // than bottomProfile.
            if(topProfile2 == 10)
            {
                topProfile2 = bottomProfile2;
            }

            if(endVerProfile2 == 10)
            {
                endVerProfile2 = bottomProfile2;
            }

            if(stVerProfile2 == 10)
            {
                stVerProfile2 = bottomProfile2;
            }

            // Code 11 resolution comes after every code 10 check, so it always copies the
            // already-final verticalProfile. For example, vertical 10 with bottom 4 and
            // winVerProfile 11 gives winVerProfile 4.
            if(winVerProfile == 11)
            {
                winVerProfile = verticalProfile;
            }

            if(doorVertProfile == 11)
            {
                doorVertProfile = verticalProfile;
            }

            if(winHorProfile == 11)
            {
                winHorProfile = verticalProfile;
            }

            if(doorHorProfile == 11)
            {
                doorHorProfile = verticalProfile;
            }

            if(topProfile == 11)
            {
                topProfile = verticalProfile;
            }

            if(endVerProfile == 11)
            {
                endVerProfile = verticalProfile;
            }

            if(stVerProfile == 11)
            {
                stVerProfile = verticalProfile;
            }

            if(midLineProfile == 11)
            {
                midLineProfile = verticalProfile;
            }


            if(topProfile2 == 11)
            {
                topProfile2 = verticalProfile;
            }

            if(endVerProfile2 == 11)
            {
                endVerProfile2 = verticalProfile;
            }

            if(stVerProfile2 == 11)
            {
                stVerProfile2 = verticalProfile;
            }

            insulationThick = data.InsulationThick;
            insulationWidth = data.InsulationWidth;
            insulationHeight = data.InsulationHeight;
            insMaterial = data.InsMaterial;
            insulationName = data.InsulationName;
            insulationClass = data.InsulationClass;
            insulationZone = data.InsulationZone;
            insulationCom = data.InsulationCom;
            verticalPlayOut = data.VerticalPlayOut;
            verticalPlayIn = data.VerticalPlayIn;
            horizontalPlayIn = data.HorizontalPlayIn;
            horizontalPlayOut = data.HorizontalPlayOut;
            // Same source as insMaterial on the earlier line. The two can still differ after their
            // unset fallbacks in FillStudHeights.
            insulationMaterial = data.InsMaterial;
            createInsulation = data.CreateInsulation;
            insPartPrefix = data.InsPartPrefix;
            insPartStNumber = data.InsPartStNumber;

            edgeType = data.EdgeType;
            fillEdge = data.FillEdge;
            fillPrefix = data.FillPrefix;
            fillStNumber = data.FillStNumber;
            fillMaterial = data.FillMaterial;
            fillName = data.FillName;
            fillClass = data.FillClass;
            fillComment = data.FillComment;
            fillTopDistanceFront = data.FillTopDistanceFront;
            fillTopDistanceBack = data.FillTopDistanceBack;
            // Both pairs are assumed given. FillStudHeights clears a pair only when both the front
            // and the back value are unset.
            minFillHeightSetFront = true;
            fillTopDistanceSetFront = true;
            minFillHeightSetBack = true;
            fillTopDistanceSetBack = true;

            minFillHeightFront = data.MinFillHeightFront;
            minFillHeightBack = data.MinFillHeightBack;
            type1EdgeLen = data.Type1EdgeLen;
            type1EdgeHeight = data.Type1EdgeHeight;
            type2EdgeLen1 = data.Type2EdgeLen1;
            type2EdgeLen2 = data.Type2EdgeLen2;
            type2EdgeHeight2 = data.Type2EdgeHeight2;
            type2EdgeHeight1 = data.Type2EdgeHeight1;
            shortingChamfers = data.ShortingChamfers;
            fillCreateOption = data.FillFillOption;

            createJoints = data.CreateJoints;
            // Array sizes fix the slot counts: ten general connection slots, ten window slots,
            // nine door slots, three vertical slots and five each for start and end. Each type
            // array is paired with a rotation array of the same length.
            connectionTypes = new int[10];
            componentNames = new string[10];
            confFiles = new string[10];
            bendLengths = new double[10];
            direction = new int[10];
            winConTypes = new int[10];
            winConRots = new int[10];
            numberOfSeconds = new int[10];
            doorConTypes = new int[9];
            doorConRots = new int[9];
            verticalConTypes = new int[3];
            verticalConRots = new int[3];
            startConType = new int[5];
            startConRot = new int[5];
            endConType = new int[5];
            endConRot = new int[5];

            connectionTypes[0] = data.ConnectionType1;
            connectionTypes[1] = data.ConnectionType2;
            connectionTypes[2] = data.ConnectionType3;
            connectionTypes[3] = data.ConnectionType4;
            connectionTypes[4] = data.ConnectionType5;
            connectionTypes[5] = data.ConnectionType6;
            connectionTypes[6] = data.ConnectionType7;
            connectionTypes[7] = data.ConnectionType8;
            connectionTypes[8] = data.ConnectionType9;
            connectionTypes[9] = data.ConnectionType10;

            componentNames[0] = data.ComponentName1;
            componentNames[1] = data.ComponentName2;
            componentNames[2] = data.ComponentName3;
            componentNames[3] = data.ComponentName4;
            componentNames[4] = data.ComponentName5;
            componentNames[5] = data.ComponentName6;
            componentNames[6] = data.ComponentName7;
            componentNames[7] = data.ComponentName8;
            componentNames[8] = data.ComponentName9;
            componentNames[9] = data.ComponentName10;

            confFiles[0] = data.ConfFile1;
            confFiles[1] = data.ConfFile2;
            confFiles[2] = data.ConfFile3;
            confFiles[3] = data.ConfFile4;
            confFiles[4] = data.ConfFile5;
            confFiles[5] = data.ConfFile6;
            confFiles[6] = data.ConfFile7;
            confFiles[7] = data.ConfFile8;
            confFiles[8] = data.ConfFile9;
            confFiles[9] = data.ConfFile10;

            bendLengths[0] = data.BendLength1;
            bendLengths[1] = data.BendLength2;
            bendLengths[2] = data.BendLength3;
            bendLengths[3] = data.BendLength4;
            bendLengths[4] = data.BendLength5;
            bendLengths[5] = data.BendLength6;
            bendLengths[6] = data.BendLength7;
            bendLengths[7] = data.BendLength8;
            bendLengths[8] = data.BendLength9;
            bendLengths[9] = data.BendLength10;

            direction[0] = data.Rotation1;
            direction[1] = data.Rotation2;
            direction[2] = data.Rotation3;
            direction[3] = data.Rotation4;
            direction[4] = data.Rotation5;
            direction[5] = data.Rotation6;
            direction[6] = data.Rotation7;
            direction[7] = data.Rotation8;
            direction[8] = data.Rotation9;
            direction[9] = data.Rotation10;

            numberOfSeconds[0] = data.NoSecond1;
            numberOfSeconds[1] = data.NoSecond2;
            numberOfSeconds[2] = data.NoSecond3;
            numberOfSeconds[3] = data.NoSecond4;
            numberOfSeconds[4] = data.NoSecond5;
            numberOfSeconds[5] = data.NoSecond6;
            numberOfSeconds[6] = data.NoSecond7;
            numberOfSeconds[7] = data.NoSecond8;
            numberOfSeconds[8] = data.NoSecond9;
            numberOfSeconds[9] = data.NoSecond10;

            winConTypes[0] = data.WinConType1;
            winConTypes[1] = data.WinConType2;
            winConTypes[2] = data.WinConType3;
            winConTypes[3] = data.WinConType4;
            winConTypes[4] = data.WinConType5;
            winConTypes[5] = data.WinConType6;
            winConTypes[6] = data.WinConType7;
            winConTypes[7] = data.WinConType8;
            // The last two window slots hold Ver2 and Ver3, so a loop over winConTypes covers
            // those as well.
            winConTypes[8] = data.WinConTypeVer2;
            winConTypes[9] = data.WinConTypeVer3;

            winConRots[0] = data.WinConRot1;
            winConRots[1] = data.WinConRot2;
            winConRots[2] = data.WinConRot3;
            winConRots[3] = data.WinConRot4;
            winConRots[4] = data.WinConRot5;
            winConRots[5] = data.WinConRot6;
            winConRots[6] = data.WinConRot7;
            winConRots[7] = data.WinConRot8;
            winConRots[8] = data.WinConRotVer2;
            winConRots[9] = data.WinConRotVer3;

            doorConTypes[0] = data.DoorConType1;
            doorConTypes[1] = data.DoorConType2;
            doorConTypes[2] = data.DoorConType3;
            doorConTypes[3] = data.DoorConType4;
            doorConTypes[4] = data.DoorConType5;
            doorConTypes[5] = data.DoorConType6;
            // Door slots 6 to 8 hold Mid1, Mid2 and Ver2. Ver1 is kept in doorConTypeVer1.
            doorConTypes[6] = data.DoorConTypeMid1;
            doorConTypes[7] = data.DoorConTypeMid2;
            doorConTypes[8] = data.DoorConTypeVer2;

            doorConRots[0] = data.DoorConRot1;
            doorConRots[1] = data.DoorConRot2;
            doorConRots[2] = data.DoorConRot3;
            doorConRots[3] = data.DoorConRot4;
            doorConRots[4] = data.DoorConRot5;
            doorConRots[5] = data.DoorConRot6;
            doorConRots[6] = data.DoorConRotMid1;
            doorConRots[7] = data.DoorConRotMid2;
            doorConRots[8] = data.DoorConRotVer2;

            verticalConTypes[0] = data.VerticalConType1;
            verticalConTypes[1] = data.VerticalConType2;
            verticalConTypes[2] = data.VerticalConType3;

            verticalConRots[0] = data.VerticalConRot1;
            verticalConRots[1] = data.VerticalConRot2;
            verticalConRots[2] = data.VerticalConRot3;

            startConType[0] = data.StartConType1;
            startConType[1] = data.StartConType2;
            startConType[2] = data.StartConType3;
            startConType[3] = data.StartConType4;
            startConType[4] = data.StartConType5;

            startConRot[0] = data.StartConRot1;
            startConRot[1] = data.StartConRot2;
            startConRot[2] = data.StartConRot3;
            startConRot[3] = data.StartConRot4;
            startConRot[4] = data.StartConRot5;

            endConType[0] = data.EndConType1;
            endConType[1] = data.EndConType2;
            endConType[2] = data.EndConType3;
            endConType[3] = data.EndConType4;
            endConType[4] = data.EndConType5;

            endConRot[0] = data.EndConRot1;
            endConRot[1] = data.EndConRot2;
            endConRot[2] = data.EndConRot3;
            endConRot[3] = data.EndConRot4;
            endConRot[4] = data.EndConRot5;

            winConTypeVer1 = data.WinConTypeVer1;
            winConTypeVer4 = data.WinConTypeVer4;
            winConRotVer1 = data.WinConRotVer1;
            winConRotVer4 = data.WinConRotVer4;
            doorConTypeVer1 = data.DoorConTypeVer1;
            doorConRotVer1 = data.DoorConRotVer1;

            // The input numbers 1, 2, 4 and 5 map to array indexes 0 to 3, so index 2 holds steel
            // layer 4.
            steelLayerStartNo = new int[4];
            steelLayerStartNo[0] = data.SteelLayer1StartNo;
            steelLayerStartNo[1] = data.SteelLayer2StartNo;
            steelLayerStartNo[2] = data.SteelLayer4StartNo;
            steelLayerStartNo[3] = data.SteelLayer5StartNo;

            layerStartNo = new int[6];
            layerStartNo[0] = data.Layer1StartNo;
            layerStartNo[1] = data.Layer2StartNo;
            layerStartNo[2] = data.Layer3StartNo;
            layerStartNo[3] = data.Layer4StartNo;
            layerStartNo[4] = data.Layer5StartNo;
            layerStartNo[5] = data.Layer6StartNo;

            frameStartNo = data.FrameStartNo;
            wallStartNo = data.WallStartNo;
            insStartNo = data.InsulationStartNo;
            createAssembly = data.CreateAssembly;
            insPrefix = data.InsulationPrefix;
            wallPrefix = data.WallPrefix;
            framePrefix = data.FramePrefix;

            // Six layer prefixes. An unset slot gets a numbered prefix in FillStudHeights.
            layerPrefix = new string[6];
            layerPrefix[0] = data.Layer1Prefix;
            layerPrefix[1] = data.Layer2Prefix;
            layerPrefix[2] = data.Layer3Prefix;
            layerPrefix[3] = data.Layer4Prefix;
            layerPrefix[4] = data.Layer5Prefix;
            layerPrefix[5] = data.Layer6Prefix;

            steelLayerPrefix = new string[4];
            steelLayerPrefix[0] = data.SteelLayer1Prefix;
            steelLayerPrefix[1] = data.SteelLayer2Prefix;
            steelLayerPrefix[2] = data.SteelLayer4Prefix;
            steelLayerPrefix[3] = data.SteelLayer5Prefix;

            wallAssembyName = data.WallAssembyName;
            frameAssemblyName = data.FrameAssemblyName;
            insulationAssName = data.InsulationAssName;

            layerAssemblyName = new string[6];
            layerAssemblyName[0] = data.Layer1AssemblyName;
            layerAssemblyName[1] = data.Layer2AssemblyName;
            layerAssemblyName[2] = data.Layer3AssemblyName;
            layerAssemblyName[3] = data.Layer4AssemblyName;
            layerAssemblyName[4] = data.Layer5AssemblyName;
            layerAssemblyName[5] = data.Layer6AssemblyName;

            steelLayerAssName = new string[4];
            steelLayerAssName[0] = data.SteelLayer1AssName;
            steelLayerAssName[1] = data.SteelLayer2AssName;
            steelLayerAssName[2] = data.SteelLayer4AssName;
            steelLayerAssName[3] = data.SteelLayer5AssName;

            fireResistance = data.FireResistance;
            noiseResistance = data.NoiseResistance;
            impactResistance = data.ImpactResistance;
            humidityResistance = data.HumidityResistance;
            udaWallType = data.UDAwallType;
            fireResistanceUDA = data.FireResistanceUDA;
            noiseResistanceUDA = data.NoiseResistanceUDA;
            impactResistanceUDA = data.ImpactResistanceUDA;
            humidityResistanceUDA = data.HumidityResistanceUDA;

            steelPlate = new int[4];
            steelPlate[0] = data.SteelPlate1;
            steelPlate[1] = data.SteelPlate2;
            steelPlate[2] = data.SteelPlate3;
            steelPlate[3] = data.SteelPlate4;

            verticalProfileOverlap = new int[4];
            verticalProfileOverlap[0] = data.VerticalProfileOverlap1;
            verticalProfileOverlap[1] = data.VerticalProfileOverlap2;
            verticalProfileOverlap[2] = data.VerticalProfileOverlap3;
            verticalProfileOverlap[3] = data.VerticalProfileOverlap4;

            steelPlateOffsetStart = new double[4];
            steelPlateOffsetStart[0] = data.SteelPlateOffsetStart1;
            steelPlateOffsetStart[1] = data.SteelPlateOffsetStart2;
            steelPlateOffsetStart[2] = data.SteelPlateOffsetStart3;
            steelPlateOffsetStart[3] = data.SteelPlateOffsetStart4;

            steelPlateSizeType = new int[4];
            steelPlateSizeType[0] = data.SteelPlateSizeType1;
            steelPlateSizeType[1] = data.SteelPlateSizeType2;
            steelPlateSizeType[2] = data.SteelPlateSizeType3;
            steelPlateSizeType[3] = data.SteelPlateSizeType4;

            steelPlateOffsetEnd = new double[4];
            steelPlateOffsetEnd[0] = data.SteelPlateOffsetEnd1;
            steelPlateOffsetEnd[1] = data.SteelPlateOffsetEnd2;
            steelPlateOffsetEnd[2] = data.SteelPlateOffsetEnd3;
            steelPlateOffsetEnd[3] = data.SteelPlateOffsetEnd4;

            overlapMove = new int[4];
            overlapMove[0] = data.OverlapMove1;
            overlapMove[1] = data.OverlapMove2;
            overlapMove[2] = data.OverlapMove3;
            overlapMove[3] = data.OverlapMove4;

            steelPlateOverlapHorizontal = data.SteelPlateOverlapHorizontal;
            steelPlateOverlapVertical = data.SteelPlateOverlapVertical;

            secondWallSideStart = data.SecondWallSideStart;
            startDetail = data.StartDetail;
            connectionDetailStart = data.ConnectionDetailStart;
            secondWallSideEnd = data.SecondWallSideEnd;
            endDetail = data.EndDetail;
            connectionDetailEnd = data.ConnectionDetailEnd;

            // Six slots each for the start and end sides, walked together by one loop in
            // FillStudHeights.
            secondWallPlateStart = new int[6];
            secondWallPlateStart[0] = data.SecondWallPlate1;
            secondWallPlateStart[1] = data.SecondWallPlate2;
            secondWallPlateStart[2] = data.SecondWallPlate3;
            secondWallPlateStart[3] = data.SecondWallPlate4;
            secondWallPlateStart[4] = data.SecondWallPlate5;
            secondWallPlateStart[5] = data.SecondWallPlate6;

            secondWallPlateEnd = new int[6];
            secondWallPlateEnd[0] = data.SecondWallPlateEnd1;
            secondWallPlateEnd[1] = data.SecondWallPlateEnd2;
            secondWallPlateEnd[2] = data.SecondWallPlateEnd3;
            secondWallPlateEnd[3] = data.SecondWallPlateEnd4;
            secondWallPlateEnd[4] = data.SecondWallPlateEnd5;
            secondWallPlateEnd[5] = data.SecondWallPlateEnd6;

            secondWallProfileStart = data.SecondWallProfileStart;
            secondWallProfileEnd = data.SecondWallProfileEnd;
            connectionDetailStartB = data.ConnectionDetailStartB;
            connectionDetailEndB = data.ConnectionDetailEndB;
            a1_Start = data.A1_Start;
            a2_Start = data.A2_Start;
            b1_Start = data.B1_Start;
            b2_Start = data.B2_Start;
            c1_Start = data.C1_Start;
            c2_Start = data.C2_Start;
            e_Start = data.E_Start;
            a1_End = data.A1_End;
            a2_End = data.A2_End;
            b1_End = data.B1_End;
            b2_End = data.B2_End;
            c1_End = data.C1_End;
            c2_End = data.C2_End;
            e_End = data.E_End;

            plateDivisionTypeFront = data.PlateDivisionTypeFront;
            plateDivisionTypeBack = data.PlateDivisionTypeBack;
            plateDivisionBegin = data.PlateDivisionBegin;
            offsetSeams = data.OffsetSeams;
            // Profile codes 10 and 11 for the extra middle line are resolved here, after
            // verticalProfile and bottomProfile are final. This is why these checks come last.
            additionalMiddleLineHeight = data.AddMiddleLine;
            additionalMiddleLineType = data.ExtraBeamType;
            additionalMiddleLineProfile = data.ExtraBeamProfile;
            if(additionalMiddleLineProfile == 10)
            {
                additionalMiddleLineProfile = bottomProfile;
            }

            if(additionalMiddleLineProfile == 11)
            {
                additionalMiddleLineProfile = verticalProfile;
            }

            // FillStudHeights must run first. It turns unset widths into 1000 and 200 and unset
            // distances into 0 before FillListDistances compares against them, so an unset
            // distance ends up at the layer minimum, for example 0 becomes 200.
            FillStudHeights();
            FillListDistances();
        }

        /// <summary>
        /// Clamps every start and end distance in both rows of plateDistances into the width range
        /// of the layer chosen by plateLayers for that slot. Distances are changed in place, and
        /// slots with no layer (plateLayers value 0 or below) keep their values.
        /// </summary>
        private void FillListDistances()
        {
            // The loop bound comes from start row 0, and the same index is used on all four rows,
            // so every row must be at least that long. The constructor gives each six entries.
            for(int i = 0; i< plateDistances.startDistances[0].Count; i++ )
            {
                // plateLayers is 1-based. For example, a value of 2 selects maxWidth[1] and
                // minWidth[1].
                int loopCountDistances = plateLayers[i] - 1;
                int j = loopCountDistances;
                if(j >= 0)
                {
                    // newValue is the upper bound and value is the lower bound for this slot.
                    double newValue = maxWidth[j];
                    
                    double value = minWidth[j];
                    
                    // The upper clamp runs on all four distances first. For example, with maxWidth
                    // 1000 a distance of 1500 becomes 1000.
                    if (Compare.GT(plateDistances.startDistances[0][i], newValue))
                    {
                        plateDistances.startDistances[0][i] = newValue;
                    }
                    if (Compare.GT(plateDistances.startDistances[1][i], newValue))
                    {
                        plateDistances.startDistances[1][i] = newValue;
                    }
                    if (Compare.GT(plateDistances.endDistances[1][i], newValue))
                    {
                        plateDistances.endDistances[1][i] = newValue;
                    }
                    
                    if (Compare.GT(plateDistances.endDistances[0][i], newValue))
                    {
                        plateDistances.endDistances[0][i] = newValue;
                    }
                    // The lower clamp runs second, so when minWidth is larger than maxWidth the
                    // minimum wins. For example, max 1000 and min 1200 turn 1500 into 1000 and
                    // then into 1200.
                    if (Compare.LT(plateDistances.startDistances[0][i], value))
                    {
                        plateDistances.startDistances[0][i] = value;
                    }
                    if (Compare.LT(plateDistances.startDistances[1][i], value))
                    {
                        plateDistances.startDistances[1][i] = value;
                    }
                    if (Compare.LT(plateDistances.endDistances[1][i], value))
                    {
                        plateDistances.endDistances[1][i] = value;
                    }
                    
                    if (Compare.LT(plateDistances.endDistances[0][i], value))
                    {
                        plateDistances.endDistances[0][i] = value;
                    }
                }
            } 
        }
        #endregion


        /// <summary>
        /// Resolves the wall the plugin runs on. The identifier in the first input definition is
        /// looked up in the model as a Part. Missing input, a non-Part object or any exception sets
        /// isInputValid to false. A success leaves the flag as it was, so a false flag stays false.
        /// </summary>
        public void SetInputObjects(List<InputDefinition> inputPlugin)
        {
            try
			{
				_input = inputPlugin;
				// A null or empty list marks the input invalid. selectedWall is then still checked
				// below and keeps any Part found by an earlier call.
				if(_input == null || _input.Count == 0)
				{
					isInputValid = false;
				}
				else
				{
					// The as casts give null instead of throwing when the input is not an
					// Identifier or the object is not a Part, which the null check below catches.
					var identifier = inputPlugin[0].GetInput() as Identifier;
					selectedWall = model.SelectModelObject(identifier) as Part;
				}

				// No wall was found, either from the lookup or because nothing was ever resolved.
				if(selectedWall == null)
				{
					isInputValid = false;
					return;
				}
			}
			catch (Exception)
			{
				// Any exception during lookup is absorbed and reported only through isInputValid.
				isInputValid = false;
			}
        }
        

        /// <summary>
        /// Maps the stored integer rotation code to the Tekla rotation enum: 0 gives FRONT, 2 gives
        /// BACK and 3 gives BELOW. Every other value, including 1, negative numbers and codes above
        /// 3, gives TOP.
        /// </summary>
        private Position.RotationEnum IntToRotation(int rotation)
		{
			Position.RotationEnum rotationEnum;
			switch (rotation)
			{
				case 2:
					rotationEnum = Position.RotationEnum.BACK;
					break;
				case 3:
					rotationEnum = Position.RotationEnum.BELOW;
					break;
				case 0:
					rotationEnum = Position.RotationEnum.FRONT;
					break;
				// Also catches out-of-range codes, so the method never throws.
				default:
					rotationEnum = Position.RotationEnum.TOP;
					break;
            }
			return rotationEnum;
		}

        #region Other
        /// <summary>
        /// Replaces every value that the owning plugin reports as unset with a fixed fallback, a
        /// derived value or a localized label. Most of its work is unrelated to studs. It runs
        /// inside the constructor after the profile codes are resolved and before
        /// FillListDistances, which depends on the width and distance fallbacks set here.
        /// </summary>
        private void FillStudHeights()
        {
            // Frame plate fallbacks: a gap distance of 1000, a gap count of 1, a height of 200,
            // and 0 for the offsets and the plate option.
            if(_parrentPlugin.IsDefaultValue(framePlateGapDistance))
            {
                framePlateGapDistance = 1000;
            }

            if(_parrentPlugin.IsDefaultValue(framePlateGapNumber))
            {
                framePlateGapNumber = 1;
            }

            if(_parrentPlugin.IsDefaultValue(framePlateSideOffset))
            {
                framePlateSideOffset = 0;
            }

            if(_parrentPlugin.IsDefaultValue(framePlateBottomOffset))
            {
                framePlateBottomOffset = 0;
            }

            if(_parrentPlugin.IsDefaultValue(framePlate))
            {
                framePlate = 0;
            }

            if(_parrentPlugin.IsDefaultValue(framePlateHeight))
            {
                framePlateHeight = 200;
            }

            if(_parrentPlugin.IsDefaultValue(doubleFrameWidth))
            {
                doubleFrameWidth = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(frameType))
            {
                frameType = 0;
            }

            // Unset profile indexes fall back to slot 0 of beamProfile. These fields were already
            // resolved from codes 10 and 11 in the constructor, so this only catches values still
            // marked unset.
            if(_parrentPlugin.IsDefaultValue(winVerProfile))
            {
                winVerProfile = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(doorVertProfile))
            {
                doorVertProfile = 0;
            }

            if(_parrentPlugin.IsDefaultValue(winHorProfile))
            {
                winHorProfile = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(doorHorProfile))
            {
                doorHorProfile = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(topProfile))
            {
                topProfile = 0;
            }

            if(_parrentPlugin.IsDefaultValue(endVerProfile))
            {
                endVerProfile = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(stVerProfile))
            {
                stVerProfile = 0;
            }

            if(_parrentPlugin.IsDefaultValue(midLineProfile))
            {
                midLineProfile = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(verticalProfile))
            {
                verticalProfile = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(bottomProfile))
            {
                bottomProfile = 0;
            }

            if(_parrentPlugin.IsDefaultValue(frontOrBack[0]))
            {
                frontOrBack[0] = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(frontOrBack[1]))
            {
                frontOrBack[1] = 3;
            }

            if(_parrentPlugin.IsDefaultValue(frontOrBack[2]))
            {
                frontOrBack[2] = 3;
            }

            
            if(_parrentPlugin.IsDefaultValue(studTopPlay))
            {
                studTopPlay = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(studOpenTopPlay))
            {
                studOpenTopPlay = 0;
            }

            if(_parrentPlugin.IsDefaultValue(studOpenBotPlay))
            {
                studOpenBotPlay = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(studBottomPlay))
            {
                studBottomPlay = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(startMidPlay))
            {
                startMidPlay = 0;
            }

            if(_parrentPlugin.IsDefaultValue(studMidPlay))
            {
                studMidPlay = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(midOpenPlay))
            {
                midOpenPlay = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(endMidPlay))
            {
                endMidPlay = 0;
            }

            // Compare.ZR additionally catches an explicit zero. For example, topBottMaxLen 0
            // becomes 12000, just like an unset value.
            if(_parrentPlugin.IsDefaultValue(topBottMaxLen) || Compare.ZR(topBottMaxLen))
            {
                topBottMaxLen = 12000;
            }

            if(_parrentPlugin.IsDefaultValue(startOffsetFrame))
            {
                startOffsetFrame = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(endOffsetFrame))
            {
                endOffsetFrame = 0;
            }

            // The second profile set falls back to -1 rather than 0, so an unset entry can be told
            // apart from beamProfile slot 0.
            if(_parrentPlugin.IsDefaultValue(topProfile2))
            {
                topProfile2 = -1;
            }

            
            if(_parrentPlugin.IsDefaultValue(endVerProfile2))
            {
                endVerProfile2 = -1;
            }

            if(_parrentPlugin.IsDefaultValue(stVerProfile2))
            {
                stVerProfile2 = -1;
            }

            
            if(_parrentPlugin.IsDefaultValue(bottomProfile2))
            {
                bottomProfile2 = -1;
            }

            if(_parrentPlugin.IsDefaultValue(createExtraVer))
            {
                createExtraVer = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(maxVerDistance))
            {
                maxVerDistance = 600;
            }

            if(_parrentPlugin.IsDefaultValue(splitPosition))
            {
                splitPosition = 2;
            }

            
            if(_parrentPlugin.IsDefaultValue(beamJoin))
            {
                beamJoin = 0;
            }

            if(_parrentPlugin.IsDefaultValue(overlapLen))
            {
                overlapLen = 20;
            }

            if(_parrentPlugin.IsDefaultValue(doorFrame))
            {
                doorFrame = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(windowFrame))
            {
                windowFrame = 0;
            }

            if(_parrentPlugin.IsDefaultValue(verticalFrame))
            {
                verticalFrame = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(startOffsetFrameType))
            {
                startOffsetFrameType = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(endOffsetFrameType))
            {
                endOffsetFrameType = 0;
            }

            if(_parrentPlugin.IsDefaultValue(topOffsetFrameType))
            {
                topOffsetFrameType = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(bottomOffsetFrameType))
            {
                bottomOffsetFrameType = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(topOffsetFrame))
            {
                topOffsetFrame = 0;
            }

            if(_parrentPlugin.IsDefaultValue(bottomOffsetFrame))
            {
                bottomOffsetFrame = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(windowCorner))
            {
                windowCorner = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(doorCorner))
            {
                doorCorner = 0;
            }

            if(_parrentPlugin.IsDefaultValue(addOffsetStachion))
            {
                addOffsetStachion = 0;
            }

            // The start maximum is derived from the start vertical profile. stVerProfile is
            // already defaulted above and must be 0 to 9 to index beamProfile. The second value
            // returned by GetProfileData is halved, so 100 gives 50.
            if(_parrentPlugin.IsDefaultValue(startOffsetMax))
            {

                List<double> stach = PlasterWall.GetProfileData(beamProfile[stVerProfile]);

                startOffsetMax = stach[1] / 2;
            }
                    
            // Same derivation for the end side, using endVerProfile.
            if (_parrentPlugin.IsDefaultValue(endOffsetMax))
            {
                List<double> en = PlasterWall.GetProfileData(beamProfile[endVerProfile]);
                endOffsetMax = en[1] / 2;
            }

            if(_parrentPlugin.IsDefaultValue(groupType))
            {
                groupType = 0;
            }
            
            if(_parrentPlugin.IsDefaultValue(configFilePath))
            {
                configFilePath = string.Empty;
            }
            
            // Per-slot arrays are checked entry by entry. Only unset entries change, and values
            // that were given are left as they are.
            for(int i = 0; i < restDirection.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(restDirection[i]))
                {
                    restDirection[i] = 0;
                }
            }

            for(int i = 0; i < plateLayers.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(plateLayers[i]))
                {
                    plateLayers[i] = 0;
                }
            }

            for(int i = 0; i < zones.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(zones[i]))
                {
                    zones[i] = string.Empty;
                }
            }
            // The offset lists were prefilled with zeros in the constructor, so every index here
            // exists.
            for(int i = 0; i < startOffsets.Count; i++)
            {
                if(_parrentPlugin.IsDefaultValue(startOffsets[i]))
                {
                    startOffsets[i] = 0;
                }
            }

            for(int i = 0; i < endOffsets.Count; i++)
            {
                if(_parrentPlugin.IsDefaultValue(endOffsets[i]))
                {
                    endOffsets[i] = 0;
                }
            }

            // The loop bound comes from start count row 0. Both start rows and both end rows are
            // indexed with the same counter.
            for(int i = 0; i < plateDistances.startPlateCounts[0].Count; i++)
            {
                if(_parrentPlugin.IsDefaultValue(plateDistances.startPlateCounts[0][i]))
                {
                    plateDistances.startPlateCounts[0][i] = 0;
                }
                
                if(_parrentPlugin.IsDefaultValue(plateDistances.startPlateCounts[1][i]))
                {
                    plateDistances.startPlateCounts[1][i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(plateDistances.endPlateCounts[0][i]))
                {
                    plateDistances.endPlateCounts[0][i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(plateDistances.endPlateCounts[1][i]))
                {
                    plateDistances.endPlateCounts[1][i] = 0;
                }
            }
            // Unset distances become 0 here. FillListDistances later raises them to the layer's
            // minWidth wherever a layer is assigned.
            for(int i = 0; i < plateDistances.startDistances[0].Count; i++)
            {
                if(_parrentPlugin.IsDefaultValue(plateDistances.startDistances[0][i]))
                {
                    plateDistances.startDistances[0][i] = 0;
                }
                
                if(_parrentPlugin.IsDefaultValue(plateDistances.startDistances[1][i]))
                {
                    plateDistances.startDistances[1][i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(plateDistances.endDistances[0][i]))
                {
                    plateDistances.endDistances[0][i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(plateDistances.endDistances[1][i]))
                {
                    plateDistances.endDistances[1][i] = 0;
                }
            }

            for (int i = 0; i < directions.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(directions[i]))
                {
                    directions[i] = 0;
                }
            }
            if(_parrentPlugin.IsDefaultValue(plateDisHor))
            {
                plateDisHor = 0;
            }

            if(_parrentPlugin.IsDefaultValue(plateDisVer))
            {
                plateDisVer = 0;
            }

            if(_parrentPlugin.IsDefaultValue(topEdge))
            {
                topEdge = 0;
            }

            if(_parrentPlugin.IsDefaultValue(bottomEdge))
            {
                bottomEdge = 0;
            }

            if(_parrentPlugin.IsDefaultValue(platesOrder))
            {
                platesOrder = 0;
            }

            if(_parrentPlugin.IsDefaultValue(offsetsOrder))
            {
                offsetsOrder = 0;
            }

            // wallPosition falls back to 3, not 0.
            if(_parrentPlugin.IsDefaultValue(wallPosition))
            {
                wallPosition = 3;
            }

            
            
            if(_parrentPlugin.IsDefaultValue(extraOffset))
            {
                extraOffset = 0;
            }

            

            // Per-layer plate fallbacks: thickness 12.5, maximum width and height 1000, and
            // minimum width and height 200.
            for(int i = 0; i < thickness.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(thickness[i]))
                {
                    thickness[i] = 12.5;
                }
            }

            for(int i = 0; i < maxWidth.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(maxWidth[i]))
                {
                    maxWidth[i] = 1000;
                }
            }

            for(int i = 0; i < minWidth.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(minWidth[i]))
                {
                    minWidth[i] = 200;
                }
            }

            for(int i = 0; i < maxHeight.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(maxHeight[i]))
                {
                    maxHeight[i] = 1000;
                }
            }

            for(int i = 0; i < minHeight.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(minHeight[i]))
                {
                    minHeight[i] = 200;
                }
            }

            // Text fallbacks for layer parts come from the shared Constants. Comments and plate
            // zones fall back to empty strings.
            for(int i = 0; i < prefix.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(prefix[i]))
                {
                    prefix[i] = Constants.WALL_PART_PREFIX;
                }
            }

            for(int i = 0; i < startNo.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(startNo[i]))
                {
                    startNo[i] = 1;
                }
            }

            for(int i = 0; i < classNumbers.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(classNumbers[i]))
                {
                    classNumbers[i] = Constants.WALL_CLASS_NUMBER_DEFAULT;
                }
            }

            for(int i = 0; i < material.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(material[i]))
                {
                    material[i] = Constants.WALL_MATERIAL_DEFAULT;
                }
            }

            for(int i = 0; i < name.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(name[i]))
                {
                    name[i] = Constants.WALL_LAYER_NAME;
                }
            }

            for(int i = 0; i < comment.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(comment[i]))
                {
                    comment[i] = string.Empty;
                }
            }
            
            for(int i = 0; i < zonePlate.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(zonePlate[i]))
                {
                    zonePlate[i] = string.Empty;
                }
            }

            for(int i = 0; i < delta1.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(delta1[i]))
                {
                    delta1[i] = 0;
                }
            }

            for(int i = 0; i < delta2.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(delta2[i]))
                {
                    delta2[i] = 0;
                }
            }

            for(int i = 0; i < delta3.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(delta3[i]))
                {
                    delta3[i] = 0;
                }
            }

            for(int i = 0; i < delta4.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(delta4[i]))
                {
                    delta4[i] = 0;
                }
            }

            for(int i = 0; i < delta5.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(delta5[i]))
                {
                    delta5[i] = 0;
                }
            }

            for(int i = 0; i < delta6.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(delta6[i]))
                {
                    delta6[i] = 0;
                }
            }

            // flagLength falls back to 100 for each layer.
            for (int i = 0; i < flagLength.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(flagLength[i]))
                {
                    flagLength[i] = 100;
                }
            }

            // Beam text fallbacks also come from Constants. Beam material reuses the wall material
            // default.
            for(int i = 0; i < beamProfile.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(beamProfile[i]))
                {
                    beamProfile[i] = Constants.BEAM_DEFAULT_PROFILE;
                }
            }
            
            for(int i = 0; i < beamPrefix.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(beamPrefix[i]))
                {
                    beamPrefix[i] = Constants.BEAM_DEFAULT_PREFIX;
                }
            }

            for(int i = 0; i < beamClass.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(beamClass[i]))
                {
                    beamClass[i] = Constants.BEAM_CLASS_DEFAULT;
                }
            }

            for(int i = 0; i < beamMaterial.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(beamMaterial[i]))
                {
                    beamMaterial[i] = Constants.WALL_MATERIAL_DEFAULT;
                }
            }

            for (int i = 0; i < beamName.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(beamName[i]))
                {
                    beamName[i] = Constants.BEAM_NAME;
                }
            }

            for(int i = 0; i < beamComment.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(beamComment[i]))
                {
                    beamComment[i] = string.Empty;
                }
            }

            for(int i = 0; i < beamStartNo.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(beamStartNo[i]))
                {
                    beamStartNo[i] = 1;
                }
            }

            for(int i = 0; i < beamDirection.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(beamDirection[i]))
                {
                    beamDirection[i] = 0;
                }
            }

            for(int i = 0; i < beamFinish.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(beamFinish[i]))
                {
                    beamFinish[i] = string.Empty;
                }
            }

            for(int i = 0; i < beamZone.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(beamZone[i]))
                {
                    beamZone[i] = string.Empty;
                }
            }

            if(_parrentPlugin.IsDefaultValue(frameDirection))
            {
                frameDirection = 0;
            }


            // Insulation fallbacks: thickness 20 and a width and height of 99999.
            if(_parrentPlugin.IsDefaultValue(insulationThick))
            {
                insulationThick = 20d;
            }


            if(_parrentPlugin.IsDefaultValue(insulationWidth))
            {
                insulationWidth = 99999d;
            }

            if(_parrentPlugin.IsDefaultValue(insulationHeight))
            {
                insulationHeight = 99999d;
            }

            if(_parrentPlugin.IsDefaultValue(insMaterial))
            {
                insMaterial = string.Empty;
            }

            if(_parrentPlugin.IsDefaultValue(insulationName))
            {
                insulationName = string.Empty;
            }

            if(_parrentPlugin.IsDefaultValue(insulationClass))
            {
                insulationClass = Constants.INSULATION_CLASS_NUMBER;
            }

            if(_parrentPlugin.IsDefaultValue(insulationZone))
            {
                insulationZone = string.Empty;
            }

            if(_parrentPlugin.IsDefaultValue(insulationCom))
            {
                insulationCom = string.Empty;
            }

            if(_parrentPlugin.IsDefaultValue(verticalPlayOut))
            {
                verticalPlayOut = 0;
            }

            if(_parrentPlugin.IsDefaultValue(verticalPlayIn))
            {
                verticalPlayIn = 0;
            }

            if(_parrentPlugin.IsDefaultValue(horizontalPlayIn))
            {
                horizontalPlayIn = 0;
            }

            if(_parrentPlugin.IsDefaultValue(horizontalPlayOut))
            {
                horizontalPlayOut = 0;
            }

            // Unlike insMaterial above, this copy of the same input falls back to the insulation
            // material constant.
            if(_parrentPlugin.IsDefaultValue(insulationMaterial))
            {
                insulationMaterial = Constants.INSULATION_MATERIAL_DEFAULT;
            }

            if(_parrentPlugin.IsDefaultValue(createInsulation))
            {
                createInsulation = 0;
            }

            if(_parrentPlugin.IsDefaultValue(insPartPrefix))
            {
                insPartPrefix = Constants.INSULATION_PART_PREFIX;
            }

            if(_parrentPlugin.IsDefaultValue(insPartStNumber))
            {
                insPartStNumber = 1;
            }

            if(_parrentPlugin.IsDefaultValue(fillCreateOption))
            {
                fillCreateOption = 0;
            }
            

            if(_parrentPlugin.IsDefaultValue(edgeType))
            {
                edgeType = 0;
            }

            if(_parrentPlugin.IsDefaultValue(fillEdge))
            {
                fillEdge =  0;
            }

            if(_parrentPlugin.IsDefaultValue(fillPrefix))
            {
                fillPrefix = Constants.WALL_PART_PREFIX;
            }

            if(_parrentPlugin.IsDefaultValue(fillStNumber))
            {
                fillStNumber = 1;
            }

            if(_parrentPlugin.IsDefaultValue(fillMaterial))
            {
                fillMaterial = Constants.WALL_MATERIAL_DEFAULT;
            }

            if(_parrentPlugin.IsDefaultValue(fillName))
            {
                fillName = string.Empty;
            }

            if(_parrentPlugin.IsDefaultValue(fillClass))
            {
                fillClass = Constants.WALL_CLASS_NUMBER_DEFAULT;
            }

            if(_parrentPlugin.IsDefaultValue(fillComment))
            {
                fillComment = string.Empty;
            }

            // Front and back values fill each other. When both are unset, front becomes 0 and both
            // set flags are cleared. When only front is unset, it copies back. For example, front
            // unset and back 30 gives front 30.
            if(_parrentPlugin.IsDefaultValue(fillTopDistanceFront) && 
                _parrentPlugin.IsDefaultValue(fillTopDistanceBack))
            {
                fillTopDistanceFront = 0d;
                fillTopDistanceSetFront = false;
                fillTopDistanceSetBack = false;
            }
            else if (_parrentPlugin.IsDefaultValue(fillTopDistanceFront))
            {
                fillTopDistanceFront = fillTopDistanceBack;
            }

            // Minimum fill heights follow the same rules as the top distances above.
            if(_parrentPlugin.IsDefaultValue(minFillHeightFront) && 
                _parrentPlugin.IsDefaultValue(minFillHeightBack))
            {
                minFillHeightFront = 0d;
                minFillHeightSetFront = false;
                minFillHeightSetBack = false;
            }
            else if (_parrentPlugin.IsDefaultValue(minFillHeightFront))
            {
                minFillHeightFront = minFillHeightBack;
            }

            // Runs after the front value is settled. For example, front 40 with back unset gives
            // back 40, and when both were unset back copies the 0 just written to front.
            if (_parrentPlugin.IsDefaultValue(fillTopDistanceBack))
            {
                fillTopDistanceBack = fillTopDistanceFront;
            }
            
            if (_parrentPlugin.IsDefaultValue(minFillHeightBack))
            {
                minFillHeightBack = minFillHeightFront;
            }
            

            // Edge fallbacks: type 1 length and height 10; type 2 first length 50, second length
            // 1, second height 1 and first height 5.
            if(_parrentPlugin.IsDefaultValue(type1EdgeLen))
            {
                type1EdgeLen = 10;
            }
            if(_parrentPlugin.IsDefaultValue(type1EdgeHeight))
            {
                type1EdgeHeight = 10;
            }
            
            if(_parrentPlugin.IsDefaultValue(type2EdgeLen1))
            {
                type2EdgeLen1 = 50;
            }
            if(_parrentPlugin.IsDefaultValue(type2EdgeLen2))
            {
                type2EdgeLen2 = 1;
            }
            if(_parrentPlugin.IsDefaultValue(type2EdgeHeight2))
            {
                type2EdgeHeight2 = 1;
            }

            if(_parrentPlugin.IsDefaultValue(type2EdgeHeight1))
            {
                type2EdgeHeight1 = 5;
            }

            if(_parrentPlugin.IsDefaultValue(shortingChamfers))
            {
                shortingChamfers = 0;
            }

            if(_parrentPlugin.IsDefaultValue(createJoints))
            {
                createJoints = 0;
            }

            if(_parrentPlugin.IsDefaultValue(winConTypeVer1))
            {
                winConTypeVer1 = 0;
            }

            if(_parrentPlugin.IsDefaultValue(winConTypeVer4))
            {
                winConTypeVer4 = 0;
            }

            if(_parrentPlugin.IsDefaultValue(winConRotVer1))
            {
                winConRotVer1 = 0;
            }

            if(_parrentPlugin.IsDefaultValue(winConRotVer4))
            {
                winConRotVer4 = 0;
            }

            if(_parrentPlugin.IsDefaultValue(doorConTypeVer1))
            {
                doorConTypeVer1 = 0;
            }

            if(_parrentPlugin.IsDefaultValue(doorConRotVer1))
            {
                doorConRotVer1 = 0;
            }

            // startConRot is indexed inside the startConType loop, so both arrays must keep the
            // same length. Both are five here, and the end pair works the same way.
            for(int i = 0; i < startConType.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(startConType[i]))
                {
                    startConType[i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(startConRot[i]))
                {
                    startConRot[i] = 0;
                }
            }
            for(int i = 0; i < endConType.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(endConType[i]))
                {
                    endConType[i] = 0;
                }
                if (_parrentPlugin.IsDefaultValue(endConRot[i]))
                {
                    endConRot[i] = 0;
                }
            }
            // One counter walks all six connection arrays, each with ten entries. Configuration
            // files fall back to the shared connection default name and bend lengths fall back to
            // 100.
            for (int i = 0; i < connectionTypes.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(connectionTypes[i]))
                {
                    connectionTypes[i] = 0;
                }
                
                if(_parrentPlugin.IsDefaultValue(componentNames[i]))
                {
                    componentNames[i] = string.Empty;
                }

                if(_parrentPlugin.IsDefaultValue(confFiles[i]))
                {
                    confFiles[i] = Constants.CONNECTION_DEFAULT_NAME;
                }

                if(_parrentPlugin.IsDefaultValue(bendLengths[i]))
                {
                    bendLengths[i] = 100;
                }

                if(_parrentPlugin.IsDefaultValue(direction[i]))
                {
                    direction[i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(numberOfSeconds[i]))
                {
                    numberOfSeconds[i] = 0;
                }
            }
            for (int i = 0; i < winConTypes.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(winConTypes[i]))
                {
                    winConTypes[i] = 0;
                }
                
                if(_parrentPlugin.IsDefaultValue(winConRots[i]))
                {
                    winConRots[i] = 0;
                }

            }

            for (int i = 0; i < doorConTypes.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(doorConTypes[i]))
                {
                    doorConTypes[i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(doorConRots[i]))
                {
                    doorConRots[i] = 0;
                }
            }

            for(int i = 0; i < verticalConTypes.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(verticalConTypes[i]))
                {
                    verticalConTypes[i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(verticalConRots[i]))
                {
                    verticalConRots[i] = 0;
                }
            }

            for(int i = 0; i < steelLayerStartNo.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(steelLayerStartNo[i]))
                {
                    steelLayerStartNo[i] = 1;
                }
            }

            for(int i = 0; i < layerStartNo.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(layerStartNo[i]))
                {
                    layerStartNo[i] = 1;
                }
            }

            if(_parrentPlugin.IsDefaultValue(frameStartNo))
            {
                frameStartNo = 1;
            }

            if(_parrentPlugin.IsDefaultValue(wallStartNo))
            {
                wallStartNo = 1;
            }

            if(_parrentPlugin.IsDefaultValue(wallPrefix))
            {
                wallPrefix = Constants.WALL_PART_PREFIX;
            }

            if(_parrentPlugin.IsDefaultValue(framePrefix))
            {
                framePrefix = Constants.FRAME_PART_PREFIX;
            }

            // An unset layer prefix is built from the slot number. For example, index 2 becomes
            // the layer prefix constant followed by 3 and the underscore constant.
            for(int i = 0; i < layerPrefix.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(layerPrefix[i]))
                {
                    layerPrefix[i] = Constants.LAYER_PART_PREFIX + (i + 1) + Constants.UNDERSCORE_SIGN;
                }
            }

            for(int i = 0; i < steelLayerPrefix.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(steelLayerPrefix[i]))
                {
                    steelLayerPrefix[i] = Constants.STEEL_LAYER_PART_PREFIX;
                }
            }

            // createAssembly falls back to 1, unlike most flags here, which fall back to 0.
            if(_parrentPlugin.IsDefaultValue(createAssembly))
            {
                createAssembly = 1;
            }

            if(_parrentPlugin.IsDefaultValue(insStartNo))
            {
                insStartNo = 1;
            }

            if(_parrentPlugin.IsDefaultValue(insPrefix))
            {
                insPrefix = Constants.INSULATION_PART_PREFIX;
            }

            if(_parrentPlugin.IsDefaultValue(wallAssembyName))
            {
                wallAssembyName = Constants.WALL_ASSEMBLY_NAME;
            }

            if(_parrentPlugin.IsDefaultValue(frameAssemblyName))
            {
                frameAssemblyName = Constants.FRAME_ASSEMBLY_NAME;
            }

            if(_parrentPlugin.IsDefaultValue(insulationAssName))
            {
                insulationAssName = Constants.INSULATION_ASSEMBLY_NAME;
            }

            // Layer assembly names get a 1-based suffix, so index 0 ends in 1.
            for(int i = 0; i < layerAssemblyName.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(layerAssemblyName[i]))
                {
                    layerAssemblyName[i] = Constants.LAYER_ASSEMBLY_NAME + (i + 1);
                }
            }

            // The suffix follows the array slot, 1 to 4, not the steel layer numbers 1, 2, 4 and 5
            // the slots were read from.
            for (int i = 0; i < steelLayerAssName.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(steelLayerAssName[i]))
                {
                    steelLayerAssName[i] = Constants.STEEL_LAYER_ASSEMBLY_NAME + (i + 1);
                }
            }

            if(_parrentPlugin.IsDefaultValue(udaWallType))
            {
                udaWallType = Constants.UDA_WALL_TYPE;
            }

            // Unset resistance UDA names take localized short names from csLocalization.
            if(_parrentPlugin.IsDefaultValue(fireResistanceUDA))
            {
                fireResistanceUDA = _csLocalization.GetText("CONCLASS1_FIRE_RESITANCE_SHORTNAME_E");
            }

            if(_parrentPlugin.IsDefaultValue(noiseResistanceUDA))
            {
                noiseResistanceUDA = _csLocalization.GetText("CONCLASS1_NOISE_RESITANCE_SHORTNAME_E");
            }

            if(_parrentPlugin.IsDefaultValue(impactResistanceUDA))
            {
                impactResistanceUDA = _csLocalization.GetText("CONCLASS1_STRESS_RESITANCE_SHORTNAME_E");
            }

            if(_parrentPlugin.IsDefaultValue(humidityResistanceUDA))
            {
                humidityResistanceUDA = _csLocalization.GetText("CONCLASS1_HUMIDITY_RESITANCE_SHORTNAME_E");
            }

            // Steel plate settings, four slots walked together. verticalProfileOverlap and
            // overlapMove fall back to 2, and the other three fall back to 0.
            for(int i = 0; i < steelPlate.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(steelPlate[i]))
                {
                    steelPlate[i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(verticalProfileOverlap[i]))
                {
                    verticalProfileOverlap[i] = 2;
                }

                if(_parrentPlugin.IsDefaultValue(steelPlateOffsetStart[i]))
                {
                    steelPlateOffsetStart[i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(steelPlateSizeType[i]))
                {
                    steelPlateSizeType[i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(steelPlateOffsetEnd[i]))
                {
                    steelPlateOffsetEnd[i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(overlapMove[i]))
                {
                    overlapMove[i] = 2;
                }
            }

            // Both overlap lengths fall back to 100.
            if(_parrentPlugin.IsDefaultValue(steelPlateOverlapVertical))
            {
                
                steelPlateOverlapVertical = 100;
            }

            if(_parrentPlugin.IsDefaultValue(steelPlateOverlapHorizontal))
            {
                steelPlateOverlapHorizontal = 100;
            }

            if(_parrentPlugin.IsDefaultValue(secondWallSideStart))
            {
                secondWallSideStart = 0;
            }

            if(_parrentPlugin.IsDefaultValue(startDetail))
            {
                startDetail = 0;
            }

            if(_parrentPlugin.IsDefaultValue(connectionDetailStart))
            {
                connectionDetailStart = 0;
            }

            if(_parrentPlugin.IsDefaultValue(secondWallSideEnd))
            {
                secondWallSideEnd = 0;
            }

            if(_parrentPlugin.IsDefaultValue(endDetail))
            {
                endDetail = 0;
            }

            if(_parrentPlugin.IsDefaultValue(connectionDetailEnd))
            {

                connectionDetailEnd = 0;
            }

            for(int i = 0; i < secondWallPlateStart.Length; i++)
            {
                if(_parrentPlugin.IsDefaultValue(secondWallPlateStart[i]))
                {
                    secondWallPlateStart[i] = 0;
                }

                if(_parrentPlugin.IsDefaultValue(secondWallPlateEnd[i]))
                {
                    secondWallPlateEnd[i] = 0;
                }
            }

            // The second-wall profile selectors fall back to 1 rather than 0.
            if(_parrentPlugin.IsDefaultValue(secondWallProfileStart))
            {
                secondWallProfileStart = 1;
            }

            if(_parrentPlugin.IsDefaultValue(secondWallProfileEnd))
            {
                secondWallProfileEnd = 1;
            }

            if(_parrentPlugin.IsDefaultValue(connectionDetailStartB))
            {
                connectionDetailStartB = 0;
            }

            if(_parrentPlugin.IsDefaultValue(connectionDetailEndB))
            {
                connectionDetailEndB = 0;
            }

            if(_parrentPlugin.IsDefaultValue(a1_Start))
            {
                a1_Start = 0;
            }

            if(_parrentPlugin.IsDefaultValue(a2_Start))
            {
                a2_Start = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(b1_Start))
            {
                b1_Start = 0;
            }

            if(_parrentPlugin.IsDefaultValue(b2_Start))
            {
                b2_Start = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(c1_Start))
            {
                c1_Start = 0;
            }

            
            if(_parrentPlugin.IsDefaultValue(c2_Start))
            {
                c2_Start = 0;
            }

            if(_parrentPlugin.IsDefaultValue(e_Start))
            {
                e_Start = 0;
            }

            if(_parrentPlugin.IsDefaultValue(a1_End))
            {
                a1_End = 0;
            }

            if(_parrentPlugin.IsDefaultValue(a2_End))
            {
                a2_End = 0;
            }

            if(_parrentPlugin.IsDefaultValue(b1_End))
            {
                b1_End = 0;
            }

            if(_parrentPlugin.IsDefaultValue(b2_End))
            {
                b2_End = 0;
            }

            if(_parrentPlugin.IsDefaultValue(c1_End))
            {
                c1_End = 0;
            }

            if(_parrentPlugin.IsDefaultValue(c2_End))
            {
                c2_End = 0;
            }

            if(_parrentPlugin.IsDefaultValue(e_End))
            {
                e_End = 0;
            }

            if(_parrentPlugin.IsDefaultValue(plateDivisionTypeFront))
            {
                plateDivisionTypeFront = 0;
            }

            if(_parrentPlugin.IsDefaultValue(plateDivisionTypeBack))
            {
                plateDivisionTypeBack = 0;
            }

            if(_parrentPlugin.IsDefaultValue(plateDivisionBegin))
            {
                plateDivisionBegin = 0;
            }

            if(_parrentPlugin.IsDefaultValue(offsetSeams))
            {
                offsetSeams = 0;
            }

            if(_parrentPlugin.IsDefaultValue(additionalMiddleLineHeight))
            {
                additionalMiddleLineHeight = 0;
            }

            // Runs after the constructor resolved codes 10 and 11 for this field, so only a value
            // still marked unset is replaced with slot 0.
            if(_parrentPlugin.IsDefaultValue(additionalMiddleLineProfile))
            {
                additionalMiddleLineProfile = 0;
            }

            if(_parrentPlugin.IsDefaultValue(additionalMiddleLineType))
            {
                additionalMiddleLineType = 0;
            }
        }
        #endregion
    }
}
