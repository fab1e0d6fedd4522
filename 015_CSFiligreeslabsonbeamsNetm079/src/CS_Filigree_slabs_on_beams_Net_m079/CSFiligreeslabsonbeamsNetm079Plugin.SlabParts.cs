/*
 * Derives a panel outline from an existing contour plate and creates slab, border and plate parts
 * in the model from the shared settings object. BuildSlabOutline picks the plate corner with the
 * smallest or largest X and a neighbouring edge, lifts the chosen corners by the plate's thickness
 * and chamfer, and clips the edges against a panel plane. Each Create method fills a new Beam or
 * ContourPlate from settings and inserts it only when its input allows. After insert it attaches
 * the non-empty user properties, calls Modify and reports success as a bool. SelectSlabDefinition
 * chooses the definition CreateBoundedBeam applies, and the remaining helpers reset tolerances or
 * append to the section lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Beam = Tekla.Structures.Model.Beam;
using ContourPlate = Tekla.Structures.Model.ContourPlate;

namespace CS_Filigree_slabs_on_beams_Net_m079
{
    public partial class CSFiligreeslabsonbeamsNetm079Plugin : PluginBase
    {
        /// <summary>
        /// Returns four points: two from the edge through the extreme corner, then two from a
        /// second edge beside it. Each pair is sorted by PointUtils.SortByXXZ. leftSide picks the
        /// corner with the smallest X; otherwise the largest X wins.
        /// </summary>
        private List<Point> BuildSlabOutline(ContourPlate obj, bool leftSide, GeometricPlane panelPlane)
        {
            // The contour is an untyped ArrayList, so each entry is cast to ContourPoint with as.
            ArrayList objContourPoints = obj.Contour.ContourPoints;
            var pointList = new List<Point>();      //Point cloud

            //Variable declarations
            int nr2 = 0;
            int nr1 = 1;
            // nr3 and nr4 start at the last and second-to-last indices; nr4 keeps that value
            // unless one of the branches below reassigns it.
            int nr3 = objContourPoints.Count - 1;
            int nr4 = nr3 - 1;

            //Find point with max X-coordinate
            double minX = int.MaxValue;     //Give an unimaginably high starting value

            // For the right side the search starts from corner 0's X. For the left side it starts
            // from int.MaxValue, so corner 0, compared first, always replaces it.
            if (!leftSide)
                minX = (objContourPoints[0] as ContourPoint).X;

            for (int j = 0; j < objContourPoints.Count; j++)
            {
                double compareX = (objContourPoints[j] as ContourPoint).X;

                // Both X values are multiplied by 100 before the pelnovel comparison; nr2 ends as
                // the index of the extreme corner.
                if (leftSide && pelnovel.Compare.LT(compareX * 100, minX * 100))
                {
                    nr3 = nr2;
                    minX = compareX;
                    nr2 = j;
                }

                else if (!leftSide && pelnovel.Compare.GT(compareX * 100, minX * 100))
                {
                    nr3 = nr2;
                    minX = compareX;
                    nr2 = j;
                }
            }

            //Find visible side from point with max X-coordinate
            nr1 = nr2 + 1;
            // nr1 becomes the corner after nr2 and nr3 the corner before it, wrapping around the
            // contour; with four corners and nr2 = 3, nr1 wraps to 0 and nr3 is 2.
            nr3 = nr2 - 1;

            if (nr1 >= objContourPoints.Count)
                nr1 = 0;

            if (nr3 < 0)
                nr3 = (objContourPoints.Count - 1);

            Point v1 = objContourPoints[nr2] as ContourPoint;
            Point v2 = objContourPoints[nr1] as ContourPoint;

            // Direction of the edge from the next corner to the extreme corner; after normalizing,
            // its larger component tells whether that edge runs mainly along X or Y.
            Vector vec = new Vector(v1 - v2);

            vec.Normalize();

            //Check if this is the correct line
            if (pelnovel.Compare.GT(Math.Abs(vec.Y), Math.Abs(vec.X)))
            {
                // The edge to the next corner runs mainly along Y, so the previous corner becomes
                // nr1. That equals nr3 as set above, so nr3 and nr4 move to the two corners after
                // nr2.
                nr1 = nr2 - 1;

                if (nr1 < 0)
                    nr1 = (objContourPoints.Count - 1);

                if (nr1 == nr3)
                {
                    nr3 = nr2 + 1;

                    if (nr3 >= objContourPoints.Count)
                        nr3 = 0;

                    // nr4 may equal Count here; it is wrapped back to 0 below.
                    nr4 = nr3 + 1;
                }
            }

            // nr1 and nr3 can only coincide at this point when the contour has two or fewer
            // corners; nr3 and nr4 then step backwards from nr2.
            if (nr1 == nr3)
            {
                nr3 = nr2 - 1;

                if (nr3 < 0)
                    nr3 = (objContourPoints.Count - 1);

                nr4 = nr3 - 1;
            }

            // Wraps nr4 into range, since nr3 + 1 can reach Count and nr3 - 1 can reach -1.
            if (nr4 >= objContourPoints.Count)
                nr4 = 0;

            else if (nr4 < 0)
                nr4 = (objContourPoints.Count - 1);

            // The profile string must be a plain integer, or int.Parse throws. BEHIND sets the
            // offset to 0 and MIDDLE halves it, so a profile of "200" at MIDDLE lifts each corner
            // by 100 plus its own chamfer DZ1.
            double thickness = int.Parse(obj.Profile.ProfileString);

            if (obj.Position.Depth == Position.DepthEnum.BEHIND)
                thickness = 0;

            else if (obj.Position.Depth == Position.DepthEnum.MIDDLE)
                thickness = thickness / 2.0;

            //Initialize set plane
            var setPlane = new pelnovel.SetPlane(model);
            setPlane.Add(objContourPoints); //Point cloud

            var coorSystem = obj.GetCoordinateSystem();
            // The plate's own contour points are added before Begin, and the lifted corners are
            // added between Begin and End, all in the plate's coordinate system.
            setPlane.Begin(coorSystem);

            var p1 = objContourPoints[nr2] as ContourPoint;
            // Each chosen corner is raised by the thickness offset and its chamfer DZ1, keeping X
            // and Y.
            var vec1 = new Point(p1.X, p1.Y, p1.Z + thickness + p1.Chamfer.DZ1);

            var p2 = objContourPoints[nr1] as ContourPoint;
            var vec2 = new Point(p2.X, p2.Y, p2.Z + thickness + p2.Chamfer.DZ1);

            var p3 = objContourPoints[nr3] as ContourPoint;
            var vec3 = new Point(p3.X, p3.Y, p3.Z + thickness + p3.Chamfer.DZ1);

            var p4 = objContourPoints[nr4] as ContourPoint;
            var vec4 = new Point(p4.X, p4.Y, p4.Z + thickness + p4.Chamfer.DZ1);

            setPlane.Add(new [] { vec1, vec2, vec3, vec4 }); //New base panel points
            setPlane.End();

            // The first edge is cut by panelPlane. When it meets the plane at a point other than
            // vec1, the segment from that point to vec1 is kept. On a null intersection, or one
            // equal to vec1, the whole edge vec1 to vec2 is kept.
            Point point = Intersection.LineToPlane(new Line(vec1, vec2), panelPlane);
            if (point != null && !Point.AreEqual(point, vec1)) //Check if coordinates are equal
            {
                pointList.Add(point);
                pointList.Add(vec1);
            }
            else
            {
                pointList.Add(vec1);
                pointList.Add(vec2);
            }

            pointList.Sort(PointUtils.SortByXXZ);      //Sort points

            // The second edge, vec3 to vec4, is clipped the same way into its own list.
            point = Intersection.LineToPlane(new Line(vec3, vec4), panelPlane);
            var pointList2 = new List<Point>();
            if (point != null && !Point.AreEqual(point, vec3))
            {
                pointList2.Add(point);
                pointList2.Add(vec3);
            }
            else
            {
                pointList2.Add(vec3);
                pointList2.Add(vec4);
            }

            pointList2.Sort(PointUtils.SortByXXZ);     //Sort points

            // The two pairs are sorted separately, so the result is the sorted first pair followed
            // by the sorted second pair, not one fully sorted list.
            pointList.AddRange(pointList2);

            return pointList;
        }

        /// <summary>
        /// Creates a slab beam between two points and, on success, returns the four corners of its
        /// solid's bounding box at minimum Z. It returns false with points empty when the points
        /// coincide or Insert fails; ptBeam is assigned in every case.
        /// </summary>
        private bool CreateBoundedBeam(Point point1, Point point2, out Beam ptBeam, out List<Point> points, Constants.SlabDefinition slabDef,
                Position.PlaneEnum plane = Position.PlaneEnum.MIDDLE)
        {
            bool returnValue = false;

            ptBeam = new Beam(point1, point2);
            ptBeam.Name = settings.SlabName;
            ptBeam.Class = settings.SlabClass;
            // The profile is built from the thickness, a looked-up string and the width.
            ptBeam.Profile.ProfileString = settings.SlabProfileThickness + ResourceStrings.LookupString(26485) + settings.SlabProfileWidth;
            ptBeam.Material.MaterialString = settings.SlabMaterial;
            ptBeam.PartNumber.Prefix = settings.SlabPrefix;
            ptBeam.PartNumber.StartNumber = settings.SlabStartNum;
            ptBeam.AssemblyNumber.Prefix = settings.SlabPrefix2;
            ptBeam.AssemblyNumber.StartNumber = settings.SlabStartNum2;
            ptBeam.Finish = settings.SlabFinish;
            ptBeam.Position.Depth = Position.DepthEnum.FRONT;
            // This assignment replaces the SlabPrefix set a few lines earlier, so the part number
            // prefix ends up as SlabBeamPrefix.
            ptBeam.PartNumber.Prefix = settings.SlabBeamPrefix;
            ptBeam.Position.Plane = plane;

            // A custom definition overrides class, profile and rotation. DefaultSlab keeps the
            // settings values.
            if (slabDef.slabAdjustmentType != Constants.SlabAdjustmentType.DefaultSlab)
            {
                ptBeam.Class = slabDef.slabClass;
                ptBeam.Profile.ProfileString = slabDef.slabProfile;
                ptBeam.Position.Rotation = SlabGeometry.ToRotationEnum(slabDef.slabPosition);
            }

            points = new List<Point>();

            // AreEqual is checked first, so a zero-length beam is never inserted.
            if (!Point.AreEqual(point1, point2) && ptBeam.Insert())
            {
                // Only non-empty settings become user properties; the Modify call after them
                // stores them on the inserted beam.
                if (settings.SlabComment != string.Empty)
                    ptBeam.SetUserProperty(ResourceStrings.LookupString(25215), settings.SlabComment);

                if (settings.SlabComment2 != string.Empty)
                    ptBeam.SetUserProperty(ResourceStrings.LookupString(25207), settings.SlabComment2);

                if (settings.SlabUserField1 != string.Empty)
                    ptBeam.SetUserProperty(ResourceStrings.LookupString(25196), settings.SlabUserField1);

                if (settings.SlabUserField2 != string.Empty)
                    ptBeam.SetUserProperty(ResourceStrings.LookupString(25113), settings.SlabUserField2);

                if (settings.SlabUserField3 != string.Empty)
                    ptBeam.SetUserProperty(ResourceStrings.LookupString(25098), settings.SlabUserField3);

                if (settings.SlabUserField4 != string.Empty)
                    ptBeam.SetUserProperty(ResourceStrings.LookupString(25095), settings.SlabUserField4);

                ptBeam.Modify();
                returnValue = true;

                // The corners are taken from the solid's minimum and maximum points. With minimum
                // (0,0,0) and maximum (2000,400,200), the list is (0,0,0), (0,400,0),
                // (2000,400,0), (2000,0,0).
                var point = ptBeam.GetSolid().MinimumPoint;
                var point5 = ptBeam.GetSolid().MaximumPoint;
                points.Add(point);
                points.Add(new Point(point.X, point5.Y, point.Z));
                points.Add(new Point(point5.X, point5.Y, point.Z));
                points.Add(new Point(point5.X, point.Y, point.Z));
            }
            return returnValue;
        }

        /// <summary>
        /// Creates a border beam from the LeftBorder settings, taking its material from
        /// SlabMaterial. It returns false when the points coincide or Insert fails.
        /// </summary>
        private bool CreateSideBeam(Point point1, Point point2, out Beam ptBeam,
            Position.PlaneEnum plane = Position.PlaneEnum.MIDDLE)
        {
            bool returnValue = false;

            ptBeam = new Beam(point1, point2);
            ptBeam.Name = settings.LeftBorderName;
            ptBeam.Class = settings.LeftBorderClass;
            ptBeam.Profile.ProfileString = settings.LeftBorderProfile;
            ptBeam.Material.MaterialString = settings.SlabMaterial;
            ptBeam.PartNumber.Prefix = settings.LeftBorderPrefix;
            ptBeam.PartNumber.StartNumber = settings.LeftBorderStartNum;
            ptBeam.AssemblyNumber.Prefix = settings.LeftBorderPrefix2;
            ptBeam.AssemblyNumber.StartNumber = settings.LeftBorderStartNum2;
            ptBeam.Finish = settings.LeftBorderFinish;
            ptBeam.Position.Rotation = SlabGeometry.ToRotationEnum(settings.LeftBorderRotation);

            // BorderPosition 0 gives FRONT; any other value gives BEHIND.
            if (settings.BorderPosition == 0)
                ptBeam.Position.Depth = Position.DepthEnum.FRONT;

            else
                ptBeam.Position.Depth = Position.DepthEnum.BEHIND;

            ptBeam.Position.Plane = plane;

            if (!Point.AreEqual(point1, point2) && ptBeam.Insert())
            {
                // Modify runs only when a comment was set, because nothing else changes after
                // Insert.
                if (settings.LeftBorderComment != string.Empty)
                {
                    ptBeam.SetUserProperty(ResourceStrings.LookupString(25215), settings.LeftBorderComment);
                    ptBeam.Modify();
                }

                returnValue = true;
            }

            return returnValue;
        }

        /// <summary>
        /// Same as CreateSideBeam but filled from the RightBorder settings.
        /// </summary>
        private bool CreateEndBeam(Point point1, Point point2, out Beam ptBeam,
            Position.PlaneEnum plane = Position.PlaneEnum.MIDDLE)
        {
            bool returnValue = false;

            ptBeam = new Beam(point1, point2);
            ptBeam.Name = settings.RightBorderName;
            ptBeam.Class = settings.RightBorderClass;
            ptBeam.Profile.ProfileString = settings.RightBorderProfile;
            ptBeam.Material.MaterialString = settings.SlabMaterial;
            ptBeam.PartNumber.Prefix = settings.RightBorderPrefix;
            ptBeam.PartNumber.StartNumber = settings.RightBorderStartNum;
            ptBeam.AssemblyNumber.Prefix = settings.RightBorderPrefix2;
            ptBeam.AssemblyNumber.StartNumber = settings.RightBorderStartNum2;
            ptBeam.Finish = settings.RightBorderFinish;
            ptBeam.Position.Rotation = SlabGeometry.ToRotationEnum(settings.RightBorderRotation);

            if (settings.BorderPosition == 0)
                ptBeam.Position.Depth = Position.DepthEnum.FRONT;

            else
                ptBeam.Position.Depth = Position.DepthEnum.BEHIND;

            ptBeam.Position.Plane = plane;

            if (!Point.AreEqual(point1, point2) && ptBeam.Insert())
            {
                if (settings.RightBorderComment != string.Empty)
                {
                    ptBeam.SetUserProperty(ResourceStrings.LookupString(25215), settings.RightBorderComment);
                    ptBeam.Modify();
                }

                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Creates a slab plate whose contour follows points in list order. behind switches the
        /// depth from FRONT to BEHIND, and the profile is a looked-up string followed by
        /// SlabProfileThickness.
        /// </summary>
        private bool CreateContourPlate(List<Point> points, out ContourPlate part, bool behind)
        {
            bool returnValue = false;

            part = new ContourPlate();
            part.Name = settings.SlabName;
            part.Class = settings.SlabClass;
            part.Profile.ProfileString = ResourceStrings.LookupString(25170) + settings.SlabProfileThickness;
            part.Material.MaterialString = settings.SlabMaterial;
            part.PartNumber.Prefix = settings.SlabPrefix;
            part.PartNumber.StartNumber = settings.SlabStartNum;
            part.AssemblyNumber.Prefix = settings.SlabPrefix2;
            part.AssemblyNumber.StartNumber = settings.SlabStartNum2;
            part.Finish = settings.SlabFinish;
            part.Position.Depth = Position.DepthEnum.FRONT;
            // As in CreateBoundedBeam, SlabBeamPrefix replaces SlabPrefix as the part number
            // prefix.
            part.PartNumber.Prefix = settings.SlabBeamPrefix;

            if (behind)
                part.Position.Depth = Position.DepthEnum.BEHIND;

            //Insert corners into plate
            for (int i = 0; i < points.Count; i++)
                part.AddContourPoint(new ContourPoint(points[i], null));

            // Contour points are added with a null chamfer. When Insert fails, no user properties
            // are set and false is returned.
            if (part.Insert())
            {
                if (settings.SlabComment != string.Empty)
                    part.SetUserProperty(ResourceStrings.LookupString(25215), settings.SlabComment);

                if (settings.SlabComment2 != string.Empty)
                    part.SetUserProperty(ResourceStrings.LookupString(25207), settings.SlabComment2);

                if (settings.SlabUserField1 != string.Empty)
                    part.SetUserProperty(ResourceStrings.LookupString(25196), settings.SlabUserField1);

                if (settings.SlabUserField2 != string.Empty)
                    part.SetUserProperty(ResourceStrings.LookupString(25113), settings.SlabUserField2);

                if (settings.SlabUserField3 != string.Empty)
                    part.SetUserProperty(ResourceStrings.LookupString(25098), settings.SlabUserField3);

                if (settings.SlabUserField4 != string.Empty)
                    part.SetUserProperty(ResourceStrings.LookupString(25095), settings.SlabUserField4);

                part.Modify();
                returnValue = true;
            }
            return returnValue;
        }

        /// <summary>
        /// Replaces pointTolerance and offsetValues with new objects on every call. offsetValues
        /// then holds exactly four entries, each equal to UnifyBiggerTolerance.
        /// </summary>
        private void InitializeTolerances()
        {
            pointTolerance = new Constants.PointTolerance();

            pointTolerance.maxSmallerTolerance = settings.UnifySmallerTolerance;
            pointTolerance.maxBiggerTolerance = settings.UnifyBiggerTolerance;

            offsetValues = new List<double>();

            for (int i = 0; i < 4; i++)
                offsetValues.Add(settings.UnifyBiggerTolerance);
        }

        /// <summary>
        /// When useDefaultProcedure is set, defaultSlab is returned for any input. Otherwise Slab1
        /// to Slab5 are checked in order, and the first whose direction matches and whose column
        /// list contains columnNumber wins. If column 3 is listed in both Slab2 and Slab4 with a
        /// matching direction, Slab2 is returned.
        /// </summary>
        private Constants.SlabDefinition SelectSlabDefinition(int columnNumber, bool direction)
        {
            if (useDefaultProcedure)
                return defaultSlab;

            if (settings.Slab1Definition.slabDirection == direction && settings.Slab1Definition.slabColumnNumberList.Contains(columnNumber))
                return settings.Slab1Definition;

            if (settings.Slab2Definition.slabDirection == direction && settings.Slab2Definition.slabColumnNumberList.Contains(columnNumber))
                return settings.Slab2Definition;

            if (settings.Slab3Definition.slabDirection == direction && settings.Slab3Definition.slabColumnNumberList.Contains(columnNumber))
                return settings.Slab3Definition;

            if (settings.Slab4Definition.slabDirection == direction && settings.Slab4Definition.slabColumnNumberList.Contains(columnNumber))
                return settings.Slab4Definition;

            if (settings.Slab5Definition.slabDirection == direction && settings.Slab5Definition.slabColumnNumberList.Contains(columnNumber))
                return settings.Slab5Definition;

            else
                return defaultSlab;
        }

        /// <summary>
        /// Appends a new Point built from the argument, so the list does not hold the caller's
        /// instance.
        /// </summary>
        private void AddLeftSection(Point point)
        {
            LeftSecInObjList.Add(new Point(point));
        }

        /// <summary>
        /// Appends a new Point built from the argument to the right-side list, matching
        /// AddLeftSection.
        /// </summary>
        private void AddRightSection(Point point)
        {
            RightSecInObjList.Add(new Point(point));
        }
    }
}
