namespace CyreNex
{
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Model;
    using pelnovel;

    /// <summary>
    /// The constants.
    /// </summary>
    public static class Constants
    {
        // Defaults for values the dialog leaves unset (StructuresDataPlugin). The original texts
        // are not in the project; these are chosen here.
        public const string WALL_PART_PREFIX = "W";
        public const string WALL_CLASS_NUMBER_DEFAULT = "1";
        public const string WALL_MATERIAL_DEFAULT = "GYPSUM";
        public const string WALL_LAYER_NAME = "PLASTERBOARD";
        public const string BEAM_DEFAULT_PROFILE = "C89*41*0.95";
        public const string BEAM_DEFAULT_PREFIX = "F";
        public const string BEAM_CLASS_DEFAULT = "2";
        public const string BEAM_NAME = "STUD";
        public const string INSULATION_CLASS_NUMBER = "3";
        public const string INSULATION_MATERIAL_DEFAULT = "MINERAL_WOOL";
        public const string INSULATION_PART_PREFIX = "I";
        public const string CONNECTION_DEFAULT_NAME = "standard";
        public const string FRAME_PART_PREFIX = "F";
        public const string LAYER_PART_PREFIX = "L";
        public const string UNDERSCORE_SIGN = "_";
        public const string STEEL_LAYER_PART_PREFIX = "S";
        public const string WALL_ASSEMBLY_NAME = "WALL";
        public const string FRAME_ASSEMBLY_NAME = "FRAME";
        public const string INSULATION_ASSEMBLY_NAME = "INSULATION";
        public const string LAYER_ASSEMBLY_NAME = "LAYER";
        public const string STEEL_LAYER_ASSEMBLY_NAME = "STEEL_LAYER";
        public const string UDA_WALL_TYPE = "WALL_TYPE";

        /// <summary>
        /// Start value of a plate width that is always set before use.
        /// </summary>
        public const double MAGIC_INCREMENT = 0;

        /// <summary>
        /// The big distance.
        /// </summary>
        public const double BigDistance = 50000;

        /// <summary>
        /// The min distance.
        /// </summary>
        public const double MinDistance = 1;
         
        /// <summary>
        /// The up value.
        /// </summary>
        public const int Up = 0;

        /// <summary>
        /// The down value.
        /// </summary>
        public const int Down = 1;

        /// <summary>
        /// The up down value.
        /// </summary>
        public const int UpDown = 2;

        /// <summary>
        /// The down up value.
        /// </summary>
        public const int DownUp = 3;

        /// <summary>
        /// The small up up value.
        /// </summary>
        public const int SmallUpUp = 5;

        /// <summary>
        /// The up small up value.
        /// </summary>
        public const int UpSmallUp = 4;

        /// <summary>
        /// The decreasing 3 value.
        /// </summary>
        public const int Decreasing3 = 6;

        /// <summary>
        /// The decreasing 4 value.
        /// </summary>
        public const int Decreasing4 = 7;

        /// <summary>
        /// The N1 d 1.
        /// </summary>
        public const int N1D1 = 0;

        /// <summary>
        /// The front side_back side.
        /// </summary>
        public const int FrontSide_BackSide = 0;

        /// <summary>
        /// The back side_front side.
        /// </summary>
        public const int BackSide_FrontSide = 1;

        /// <summary>
        /// The out side 123.
        /// </summary>
        public const int OutSide123 = 0;

        /// <summary>
        /// The out side 456.
        /// </summary>
        public const int OutSide456 = 1;

        /// <summary>
        /// The frame and board.
        /// </summary>
        public const int FrameAndBoard = 0;

        /// <summary>
        /// The frame only.
        /// </summary>
        public const int FrameOnly = 1;

        /// <summary>
        /// The manual setting.
        /// </summary>
        public const int ManualSetting = 0;

        /// <summary>
        /// The connection t.
        /// </summary>
        public const int ConnectionT = 1;

        /// <summary>
        /// The connection l 1.
        /// </summary>
        public const int ConnectionL1 = 2;

        /// <summary>
        /// The connection l 2.
        /// </summary>
        public const int ConnectionL2 = 3;

        /// <summary>
        /// The no_ plate.
        /// </summary>
        public const int No_Plate = 0;

        /// <summary>
        /// The plate 1.
        /// </summary>
        public const int Plate1 = 1;

        /// <summary>
        /// The plate 2.
        /// </summary>
        public const int Plate2 = 2;

        /// <summary>
        /// The plate 3.
        /// </summary>
        public const int Plate3 = 3;

        /// <summary>
        /// The plate 4.
        /// </summary>
        public const int Plate4 = 4;

        /// <summary>
        /// The plate 5.
        /// </summary>
        public const int Plate5 = 5;

        /// <summary>
        /// The plate 6.
        /// </summary>
        public const int Plate6 = 6;

        /// <summary>
        /// The number of layers.
        /// </summary>
        public const int NumberOfLayers = 6;

        /// <summary>
        /// The number of profiles.
        /// </summary>
        public const int NumberOfProfiles = 10;
         
        /// <summary>
        /// The no_ profile.
        /// </summary>
        public const int No_Profile = -1;

        /// <summary>
        /// The profile 1.
        /// </summary>
        public const int Profile1 = 0;

        /// <summary>
        /// The profile 2.
        /// </summary>
        public const int Profile2 = 1;

        /// <summary>
        /// The profile 3.
        /// </summary>
        public const int Profile3 = 2;

        /// <summary>
        /// The profile 4.
        /// </summary>
        public const int Profile4 = 3;

        /// <summary>
        /// The profile 5.
        /// </summary>
        public const int Profile5 = 4;

        /// <summary>
        /// The profile 6.
        /// </summary>
        public const int Profile6 = 5;

        /// <summary>
        /// The profile 7.
        /// </summary>
        public const int Profile7 = 6;

        /// <summary>
        /// The profile 8.
        /// </summary>
        public const int Profile8 = 7;

        /// <summary>
        /// The profile 9.
        /// </summary>
        public const int Profile9 = 8;

        /// <summary>
        /// The profile 10.
        /// </summary>
        public const int Profile10 = 9;

        /// <summary>
        /// The profile for extra beams.
        /// </summary>
        public const int ProfileBottom = 10;

        /// <summary>
        /// The profile for extra vertical beams.
        /// </summary>
        public const int ProfileVertical = 11;

        /// <summary>
        /// The rotation front.
        /// </summary>
        public const int RotationFront = 0;

        /// <summary>
        /// The rotation top.
        /// </summary>
        public const int RotationTop = 1;

        /// <summary>
        /// The rotation back.
        /// </summary>
        public const int RotationBack = 2;

        /// <summary>
        /// The rotation below.
        /// </summary>
        public const int RotationBelow = 3;

        /// <summary>
        /// The start end direction.
        /// </summary>
        public const int StartEndDirection = 0;

        /// <summary>
        /// The end start direction.
        /// </summary>
        public const int EndStartDirection = 1;

        /// <summary>
        /// The front only.
        /// </summary>
        public const int FrontOnly = 0;

        /// <summary>
        /// The back only.
        /// </summary>
        public const int BackOnly = 1;

        /// <summary>
        /// The front and back.
        /// </summary>
        public const int FrontAndBack = 2;

        /// <summary>
        /// The no effect.
        /// </summary>
        public const int NoEffect = 3;

        /// <summary>
        /// The create insulation.
        /// </summary>
        public const int CreateInsulation = 0;

        /// <summary>
        /// The create intermediate beams.
        /// </summary>
        public const int CreateIntermediateBeams = 1;

        /// <summary>
        /// The edge type 1.
        /// </summary>
        public const int EdgeType1 = 1;

        /// <summary>
        /// The edge type 2.
        /// </summary>
        public const int EdgeType2 = 2;

        /// <summary>
        /// The chamfers depend on width.
        /// </summary>
        public const int ChamfersDependOnWidth = 0;

        /// <summary>
        /// The fill outside layers only.
        /// </summary>
        public const int FillOutsideLayersOnly = 0;

        /// <summary>
        /// The fill outside layers only front.
        /// </summary>
        public const int FillOutsideLayersOnlyFront = 1;

        /// <summary>
        /// The fill outside layers only back.
        /// </summary>
        public const int FillOutsideLayersOnlyBack = 2;

        /// <summary>
        /// The fill all layers.
        /// </summary>
        public const int FillAllLayers = 3;

        /// <summary>
        /// The fill all layers front.
        /// </summary>
        public const int FillAllLayersFront = 4;

        /// <summary>
        /// The fill all layers back.
        /// </summary>
        public const int FillAllLayersBack = 5;

        /// <summary>
        /// The no component.
        /// </summary>
        public const int NoComponent = 0;

        /// <summary>
        /// The component custom name.
        /// </summary>
        public const int ComponentCustomName = 1;

        /// <summary>
        /// The plugin name.
        /// </summary>
        public const int PluginName = 2;

        /// <summary>
        /// The component custom number.
        /// </summary>
        public const int ComponentCustomNumber = 3;

        /// <summary>
        /// The open bended connection.
        /// </summary>
        public const int OpenBendedConnection = 4;

        /// <summary>
        /// The clip angle component.
        /// </summary>
        public const int ClipAngleComponent = 5;

        /// <summary>
        /// The fitting component.
        /// </summary>
        public const int FittingComponent = 6;

        /// <summary>
        /// The direction auto.
        /// </summary>
        public const int DirectionAuto = 0;

        /// <summary>
        /// The direction plus y.
        /// </summary>
        public const int DirectionPlusY = 1;

        /// <summary>
        /// The direction minus y.
        /// </summary>
        public const int DirectionMinusY = 2;

        /// <summary>
        /// The direction plus x.
        /// </summary>
        public const int DirectionPlusX = 3;

        /// <summary>
        /// The direction minus x.
        /// </summary>
        public const int DirectionMinusX = 4;

        /// <summary>
        /// The direction plus z.
        /// </summary>
        public const int DirectionPlusZ = 5;

        /// <summary>
        /// The direction minus z.
        /// </summary>
        public const int DirectionMinusZ = 6;

        /// <summary>
        /// The top beam left window beam.
        /// </summary>
        public const int TopBeamLeftWindowsBeam = 0;

        /// <summary>
        /// The top beam right window beam.
        /// </summary>
        public const int TopBeamRightWindowBeam = 1;

        /// <summary>
        /// The top win beam left window beam.
        /// </summary>
        public const int TopWinBeamLeftWindowBeam = 2;

        /// <summary>
        /// The top win beam right window beam.
        /// </summary>
        public const int TopWinBeamRightWindowBeam = 3;

        /// <summary>
        /// The bot win beam left window beam.
        /// </summary>
        public const int BotWinBeamLeftWindowBeam = 4;

        /// <summary>
        /// The bot win beam right window beam.
        /// </summary>
        public const int BotWinBeamRightWindowBeam = 5;

        /// <summary>
        /// The bottom beam left window beam.
        /// </summary>
        public const int BottomBeamLeftWindowBeam = 6;

        /// <summary>
        /// The bottom beam right window beam.
        /// </summary>
        public const int BottomBeamRightWindowBeam = 7;

        /// <summary>
        /// The vertical beam top window beam.
        /// </summary>
        public const int VerticalBeamTopWindowBeam = 8;

        /// <summary>
        /// The vertical beam bottom window beam.
        /// </summary>
        public const int VerticalBeamBottomWindowBeam = 9;

        /// <summary>
        /// The top beam left door beam.
        /// </summary>
        public const int TopBeamLeftDoorBeam = 0;

        /// <summary>
        /// The top beam right door beam.
        /// </summary>
        public const int TopBeamRightDoorBeam = 1;

        /// <summary>
        /// The door beam left door beam.
        /// </summary>
        public const int DoorBeamLeftDoorBeam = 2;

        /// <summary>
        /// The door beam right door beam.
        /// </summary>
        public const int DoorBeamRightDoorBeam = 3;

        /// <summary>
        /// The bottom beam left door beam.
        /// </summary>
        public const int BottomBeamLeftDoorBeam = 4;

        /// <summary>
        /// The bottom beam right door beam.
        /// </summary>
        public const int BottomBeamRightDoorBeam = 5;

        /// <summary>
        /// The middle beam left door beam.
        /// </summary>
        public const int MiddleBeamLeftDoorBeam = 6;

        /// <summary>
        /// The middle beam right door beam.
        /// </summary>
        public const int MiddleBeamRightDoorBeam = 7;

        /// <summary>
        /// The vertical beam door beam.
        /// </summary>
        public const int VerticalBeamDoorBeam = 8;

        /// <summary>
        /// The start beam corner d.
        /// </summary>
        public const int StartBeamCornerD = 0;

        /// <summary>
        /// The start beam corner d in.
        /// </summary>
        public const int StartBeamCornerDIn = 1;

        /// <summary>
        /// The start beam middle beam.
        /// </summary>
        public const int StartBeamMiddleBeam = 2;

        /// <summary>
        /// The start beam corner a in.
        /// </summary>
        public const int StartBeamCornerAIn = 3;

        /// <summary>
        /// The start beam corner a.
        /// </summary>
        public const int StartBeamCornerA = 4;

        /// <summary>
        /// The end beam corner c.
        /// </summary>
        public const int EndBeamCornerC = 0;

        /// <summary>
        /// The end beam corner c in.
        /// </summary>
        public const int EndBeamCornerCIn = 1;

        /// <summary>
        /// The end beam middle beam.
        /// </summary>
        public const int EndBeamMiddleBeam = 2;

        /// <summary>
        /// The end beam corner b in.
        /// </summary>
        public const int EndBeamCornerBIn = 3;

        /// <summary>
        /// The end beam corner b.
        /// </summary>
        public const int EndBeamCornerB = 4;

        /// <summary>
        /// The vertical top beam.
        /// </summary>
        public const int VerticalTopBeam = 0;

        /// <summary>
        /// The vertical middle beam.
        /// </summary>
        public const int VerticalMiddleBeam = 1;

        /// <summary>
        /// The vertical bottom beam.
        /// </summary>
        public const int VerticalBottomBeam = 2;

        /// <summary>
        /// The wall position middle.
        /// </summary>
        public const int WallPositionMiddle = 0;

        /// <summary>
        /// The wall position front.
        /// </summary>
        public const int WallPositionFront = 1;

        /// <summary>
        /// The wall position back.
        /// </summary>
        public const int WallPositionBack = 2;

        /// <summary>
        /// The wall position middle frame.
        /// </summary>
        public const int WallPositionMiddleFrame = 3;

        /// <summary>
        /// The single frame.
        /// </summary>
        public const int SingleFrame = 0;

        /// <summary>
        /// The double frame random gap.
        /// </summary>
        public const int DoubleFrameRandomGap = 1;

        /// <summary>
        /// The double frame random width.
        /// </summary>
        public const int DoubleFrameRandomWidth = 2;

        /// <summary>
        /// The double frame random gap with plates.
        /// </summary>
        public const int DoubleFrameRandomGapWithPlates = 3;

        /// <summary>
        /// The double frame random width with plates.
        /// </summary>
        public const int DoubleFrameRandomWidthWithPlates = 4;

        /// <summary>
        /// The wall type none.
        /// </summary>
        public const int WallTypeNone = 0;

        /// <summary>
        /// The wall type from uda.
        /// </summary>
        public const int WallTypeFromUDA = 1;

        /// <summary>
        /// The full size steel plate.
        /// </summary>
        public const int FullSizeSteelPlate = 0;

        /// <summary>
        /// The long start short end steel plate.
        /// </summary>
        public const int LongStartShortEndSteelPlate = 1;

        /// <summary>
        /// The short size steel plate.
        /// </summary>
        public const int ShortSizeSteelPlate = 2;

        /// <summary>
        /// The short start long end steel plate.
        /// </summary>
        public const int ShortStartLongEndSteelPlate = 3;

        /// <summary>
        /// The plate division begin on start.
        /// </summary>
        public const int PlateDivisionBeginOnStart = 0;

        /// <summary>
        /// The plate division begin on end.
        /// </summary>
        public const int PlateDivisionBeginOnEnd = 1;

        /// <summary>
        /// The without sub assemblies.
        /// </summary>
        public const int WithoutSubAssemblies = 2;

        /// <summary>
        /// The frame basic direction.
        /// </summary>
        public const int FrameBasicDirection = 0;

        /// <summary>
        /// The one second.
        /// </summary>
        public const int OneSecond = 0;

        /// <summary>
        /// The extra beam type single.
        /// </summary>
        public const int ExtraBeamTypeSingle = 0;

        /// <summary>
        /// The extra beam type multiple.
        /// </summary>
        public const int ExtraBeamTypeMultiple = 1;

        /// <summary>
        /// The simple corner.
        /// </summary>
        public const int SimpleCorner = 0;

        /// <summary>
        /// The extended corner.
        /// </summary>
        public const int ExtendedCorner = 1;

        /// <summary>
        /// The dont create extra offset stanchion.
        /// </summary>
        public const int DontCreateExtraOffsetStanchion = 0;

        /// <summary>
        /// The create extra offset stanchion.
        /// </summary>
        public const int CreateExtraOffsetStanchion = 1;

        /// <summary>
        /// The arePointsSame method return bool. It compare between two points.
        /// </summary>
        /// <param name="point1">
        /// First point to compare.
        /// </param>
        /// <param name="point2">
        /// Second point to compare.
        /// </param>
        /// <returns>
        /// Returns true or false according to whether the points are the same or not.
        /// </returns>
        public static bool ArePointsSame(Point point1, Point point2)
        {
            // The starting false is overwritten on the next line, so the result depends only on
            // the comparison.
            var returnValue = false;

            // Each coordinate is compared through the Compare helpers rather than with ==, so
            // points that differ only by rounding noise still count as the same.
            returnValue = Compare.EQ(point1.X, point2.X) && Compare.EQ(point1.Y, point2.Y) && Compare.EQ(point1.Z, point2.Z);

            return returnValue;
        }

        /// <summary>
        /// The is between.
        /// </summary>
        /// <param name="x">
        /// The x.
        /// </param>
        /// <param name="a">
        /// The a.
        /// </param>
        /// <param name="b">
        /// The b.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool IsBetween(double x, double a, double b)
        {
            // False unless x lies inside the range, including both ends.
            var result = false;

            // Both orderings are tested, so a and b may be given either way round; for example
            // IsBetween(5, 10, 0) and IsBetween(5, 0, 10) both return true, and x equal to either
            // bound also counts as between.
            if ((Compare.GE(a, x) && Compare.LE(b, x)) || (Compare.GE(b, x) && Compare.LE(a, x)))
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Gets maximum and minimum value of x coordinate contained within polygon parameter.
        /// </summary>
        /// <param name="polygon">
        /// Polygon containing points
        /// </param>
        /// <param name="minX">
        /// Minimum value of x coordinate.
        /// </param>
        /// <param name="maxX">
        /// Maximum value of x coordinate.
        /// </param>
        public static void GetXValues(Polygon polygon, ref double minX, ref double maxX)
        {
            // These start at the far ends of the double range so that the first point replaces
            // both; with an empty polygon they come back as MaxValue and MinValue, and minX ends
            // up greater than maxX.
            minX = double.MaxValue;
            maxX = double.MinValue;
            // A single point sets both minX and maxX to its own X, for example points at X 200, 50
            // and 700 give minX 50 and maxX 700.
            foreach (Point pointInPlate in polygon.Points)
            {
                // Through Compare.GT a point only a rounding step above the current maximum does
                // not replace it.
                if (Compare.GT(pointInPlate.X, maxX))
                {
                    maxX = pointInPlate.X;
                }

                if (Compare.LT(pointInPlate.X, minX))
                {
                    minX = pointInPlate.X;
                }
            }
        }

        /// <summary>
        /// Gets maximum and minimum value of y coordinate contained within polygon parameter.
        /// </summary>
        /// <param name="polygon">
        /// Polygon containing points
        /// </param>
        /// <param name="minY">
        /// Minimum value of y coordinate.
        /// </param>
        /// <param name="maxY">
        /// Maximum value of y coordinate.
        /// </param>
        public static void GetYValues(Polygon polygon, ref double minY, ref double maxY)
        {
            // As with the X version, an empty polygon returns minY as MaxValue and maxY as
            // MinValue, so callers must not rely on the range being valid.
            minY = double.MaxValue;
            maxY = double.MinValue;
            // Only the Y coordinate is read; X and Z of each point are ignored.
            foreach (Point pointInPlate in polygon.Points)
            {
                // Through Compare.GT and Compare.LT, values within the comparison tolerance of the
                // current extreme leave it unchanged.
                if (Compare.GT(pointInPlate.Y, maxY))
                {
                    maxY = pointInPlate.Y;
                }

                if (Compare.LT(pointInPlate.Y, minY))
                {
                    minY = pointInPlate.Y;
                }
            }
        }

        /// <summary>
        /// The beam type.
        /// </summary>
        public enum BeamType
        {
            /// <summary>
            /// The top profile.
            /// </summary>
            topProfile,

            /// <summary>
            /// The bottom profile.
            /// </summary>
            bottomProfile,

            /// <summary>
            /// The inner horizontal profile.
            /// </summary>
            innerHorizontalProfile,

            /// <summary>
            /// The inner vertical profile.
            /// </summary>
            innerVerticalProfile,

            /// <summary>
            /// The door profile.
            /// </summary>
            doorProfile,

            /// <summary>
            /// The door profile vertical.
            /// </summary>
            doorProfileVertical,

            /// <summary>
            /// The other profile.
            /// </summary>
            otherProfile,

            /// <summary>
            /// The window profile.
            /// </summary>
            windowProfile,

            /// <summary>
            /// The window profile horizontal.
            /// </summary>
            windowProfileHorizontal,

            /// <summary>
            /// The extra beam.
            /// </summary>
            extraBeam
        }
    }
}
