/*
 * Builds 2D line layouts for one wall part in a Tekla Structures model. It cuts the part's solid
 * with the XY plane of the part's own coordinate system to get outline and opening polygons, and
 * flattens them to Z = 0. BuildWallSegments and CollectPolygonEdgesInside pick edges from those
 * polygons and make profile-offset depth copies through GetSegment2. BuildPlateLayerLines drives
 * verticalPoly, PlaceCutLines and GetRowY to place vertical cut lines and horizontal plate rows
 * for each layer. The part, model and solid are fixed in the constructor, and the profile flag
 * given there decides whether PlaceCutLines can draw first-group cuts without forceCut. Many
 * helpers edit the lists and LineSegment objects passed in rather than copying them, so callers
 * see changed control edges and line groups after a call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using CyreNex;

internal class WallPanelCutter
{
    private Part element;
    private Model model;
    /// <summary>
    /// The constructor takes this solid once, with GetSolid's default creation type. getBiggestY
    /// and BuildSpacedSections read its bounding box, while verticalPoly and BuildPlateLayerLines
    /// call GetSolid on the part again.
    /// </summary>
    private Solid solid;
    /// <summary>
    /// Set only when the constructor receives profile 1. PlaceCutLines then lets a first-group cut
    /// through when its distance reaches the given minimum.
    /// </summary>
    private bool bottomPlate = false;
    public WallPanelCutter(Part element, Model model, int profile)
    {
        this.element = element;
        this.model = model;
        this.solid = element.GetSolid();

        // Any other profile value, including 0, leaves the flag false.
        if (profile == 1) this.bottomPlate = true; else this.bottomPlate = false;
    }

    /// <summary>
    /// Returns one polygon per loop where the local XY plane cuts the part's solid, with every
    /// point's Z set to 0. Only the first polygon is then rotated and, if needed, reversed, so that
    /// it starts at its point nearest the solid's minimum corner.
    /// </summary>
    public List<Polygon> ComputeCutPolygons()
    {
        List<Polygon> contourPlates = new List<Polygon>();

        pelnovel.SetPlane setPlane = new pelnovel.SetPlane(model);

        Tekla.Structures.Geometry3d.CoordinateSystem cs_original3 = element.GetCoordinateSystem();
        // The cutting plane below is the plane through (0,0,0), (100,0,0) and (0,100,0), given
        // between Begin and End with the part's coordinate system.
        setPlane.Begin(cs_original3);
        {
            Tekla.Structures.Geometry3d.Point origin = new Tekla.Structures.Geometry3d.Point(0, 0, 0);
            Tekla.Structures.Geometry3d.Point xaxis = new Tekla.Structures.Geometry3d.Point(100, 0, 0);
            Tekla.Structures.Geometry3d.Point yaxis = new Tekla.Structures.Geometry3d.Point(0, 100, 0);
            // Each item of the returned ArrayList is itself an ArrayList of Points forming one
            // loop, which the casts below rely on.
            ArrayList points = pelnovel.Intersect.IntersectAllFaces(solid, origin, xaxis, yaxis);

            // If cutting the faces gives no loop, the plane-solid intersector is tried on the
            // FITTED solid instead.
            if (points.Count == 0)
            {
                pelnovel.Intersect.PlaneSolidIntersect ps = new pelnovel.Intersect.PlaneSolidIntersect(model);
                points = ps.PlaneIntersect(element, origin, xaxis, yaxis, Solid.SolidCreationTypeEnum.FITTED);
            }
            // The loops are handed to setPlane before End. The Z reset that follows then flattens
            // every loop onto Z = 0.
            setPlane.AddArrayList(points);
            setPlane.End();

            // Zeroing Z lets later code treat all loops as 2D, and the distance in getBiggestY
            // then ignores depth.
            for (int i = 0; i < points.Count; i++)
                for (int j = 0; j < (points[i] as ArrayList).Count; j++)
                    ((points[i] as ArrayList)[j] as Tekla.Structures.Geometry3d.Point).Z = 0;

            foreach (ArrayList al in points)
            {
                Polygon contourPlate = new Polygon();
                // The polygon holds the loop's ArrayList itself, so it sees the flattened points.
                contourPlate.Points = al;
                contourPlates.Add(contourPlate);
            }

            // Only the first loop is reordered, and it is read without a count check. At least one
            // loop must therefore come back from the two intersection calls above, or the List
            // indexer throws.
            int selPoint = 0;
            getBiggestY(contourPlates[0], element, ref selPoint);
            Polygon sortedPlate = contourPlates[0];
            // sortPlate replaces the polygon through its ref parameter, so the new object has to
            // be written back into the list.
            sortPlate(ref sortedPlate, selPoint);
            contourPlates[0] = sortedPlate;
        }

        return contourPlates;
    }

    /// <summary>
    /// Returns the polygon point nearest the solid's minimum corner, and sets selPoint to that
    /// point's index. The strict less-than keeps the earlier index on ties. Example: for
    /// (5000,0),(0,0),(0,3000) with the solid minimum at (0,0), the distances are 5000, 0 and 3000,
    /// so selPoint becomes 1.
    /// </summary>
    private Tekla.Structures.Geometry3d.Point getBiggestY(Polygon polygon, Part element, ref int selPoint)
    {
        // The two-argument Point constructor leaves Z at 0. Z is then copied from the first
        // polygon point, which is also 0 after ComputeCutPolygons.
        Tekla.Structures.Geometry3d.Point solidMinPoint = new Tekla.Structures.Geometry3d.Point(this.solid.MinimumPoint.X, this.solid.MinimumPoint.Y);

        Tekla.Structures.Geometry3d.Point current = new Tekla.Structures.Geometry3d.Point(polygon.Points[0] as Tekla.Structures.Geometry3d.Point);

        double previousPointZ = current.Z;
        solidMinPoint.Z = previousPointZ;

        double previousDistance = Tekla.Structures.Geometry3d.Distance.PointToPoint(solidMinPoint, current);
        // Index 0 is the starting candidate, so a polygon with a single point returns it at index
        // 0.
        selPoint = 0;

        for (int i = 1; i < polygon.Points.Count; i++)
        {
            double currentDistance = Tekla.Structures.Geometry3d.Distance.PointToPoint(solidMinPoint, new Tekla.Structures.Geometry3d.Point(polygon.Points[i] as Tekla.Structures.Geometry3d.Point));

            if (pelnovel.Compare.LT(currentDistance, previousDistance))
            {
                current = polygon.Points[i] as Tekla.Structures.Geometry3d.Point;
                previousDistance = currentDistance;
                selPoint = i;
            }
        }

        return current;
    }
    /// <summary>
    /// Rotates the point list so that selPoint comes first. It then checks orientation from the
    /// second and last points. If the last point's X is not less than the second's, or its Y is not
    /// greater, the list is rebuilt as the first point followed by the others in reverse. Example:
    /// rotated A,B,C,D with B=(0,3000) and D=(5000,0) gives 5000 &gt;= 0, so the result is A,D,C,B.
    /// </summary>
    private void sortPlate(ref Polygon polygon, int selPoint)
    {
        Polygon sortedPlate = new Polygon();
        // With five points and selPoint 2, these two loops produce the order 2,3,4,0,1.
        for (int i = selPoint; i < polygon.Points.Count; i++)
        {
            int pointIndex = sortedPlate.Points.Add(polygon.Points[i]);
        }

        for (int i = 0; i < selPoint; i++)
        {
            sortedPlate.Points.Add(polygon.Points[i]);
        }

        // With fewer than two points no orientation check is made, and the rotated copy is
        // returned as it is.
        if (sortedPlate.Points.Count > 1)
        {
            Tekla.Structures.Geometry3d.Point p1 = sortedPlate.Points[1] as Tekla.Structures.Geometry3d.Point;
            Tekla.Structures.Geometry3d.Point p2 = sortedPlate.Points[sortedPlate.Points.Count - 1] as Tekla.Structures.Geometry3d.Point;

            // polygon is assigned here so that the reversal reads the rotated list, not the
            // caller's original order.
            polygon = sortedPlate;

            if (pelnovel.Compare.GE(p2.X, p1.X) || pelnovel.Compare.LE(p2.Y, p1.Y))
            {
                sortedPlate = new Polygon();
                sortedPlate.Points.Add(polygon.Points[0]);
                for (int i = polygon.Points.Count - 1; i > 0; i--)
                {
                    sortedPlate.Points.Add(polygon.Points[i]);
                }
            }
        }

        polygon = sortedPlate;
    }

    /// <summary>
    /// Looks for notches in the outline. It scans five consecutive edges i to i+4 (indices wrap) of
    /// the oriented edge list. When the pattern fits, it records edge i+2 and stretches and
    /// depth-copies the flanking edges through GetSegment2. AddCornerSegments then adds single
    /// vertical corner edges. Depth copies come back through LineSegmentsForDepth, and the oriented
    /// edges through control.
    /// </summary>
    public List<LineSegment> BuildWallSegments(Polygon polydon, ref List<LineSegment> control, int direction, string profileName, out List<LineSegment> LineSegmentsForDepth)
    {
        List<LineSegment> lineSegments = new List<LineSegment>();
        LineSegmentsForDepth = new List<LineSegment>();
        // control is rebuilt from the outline, so any list the caller passed in is discarded.
        control = GetSegments(polydon);
        // The five-edge notch search runs only on outlines with at least eight edges. Smaller
        // outlines go straight to AddCornerSegments.
        if (control.Count >= 8)
        {
            for (int i = 0; i < control.Count; i++)
            {
                if (lineSegments.Contains(control[i])) continue;

                // Example with 10 edges and i = 8: fourth = 2, next = 0, nextNext = 9, afterNext =
                // 1. So nextNext is edge i+1 and afterNext is edge i+3.
                int fourth = (i + 4 >= control.Count ? i + 4 - control.Count : i + 4);
                int next = (i + 2 >= control.Count ? i + 2 - control.Count : i + 2);
                int nextNext = next == 0 ? control.Count - 1 : next - 1;
                int afterNext = (next + 1 >= control.Count ? next + 1 - control.Count : next + 1);

                // The point halfway between the midpoints of edges i+1 and i+3 must not be
                // reported inside the outline. This is what separates a notch from a plain run of
                // edges.
                if (isNotInside(control[afterNext], control[nextNext], polydon))
                {
                    // vec1 to vec5 are the directions of edges i+1, i, i+3, i+2 and i+4, in that
                    // order.
                    Vector vec1 = new Vector(control[nextNext].Point2 - control[nextNext].Point1);
                    Vector vec2 = new Vector(control[i].Point2 - control[i].Point1);
                    Vector vec3 = new Vector(control[afterNext].Point2 - control[afterNext].Point1);
                    Vector vec4 = new Vector(control[next].Point2 - control[next].Point1);
                    Vector vec5 = new Vector(control[fourth].Point2 - control[fourth].Point1);
                    // Edges i, i+2 and i+4 must all run the same way along the main axis of edge
                    // i. That means all +X or all −X when edge i is more horizontal than vertical,
                    // and all +Y or all −Y when it is more vertical.
                    if (pelnovel.Compare.GT(vec2.X, 0) && pelnovel.Compare.GT(vec5.X, 0) && pelnovel.Compare.GT(vec4.X, 0) && pelnovel.Compare.GT(Math.Abs(vec2.X), Math.Abs(vec2.Y)) || pelnovel.Compare.LT(vec2.X, 0) && pelnovel.Compare.LT(vec5.X, 0) && pelnovel.Compare.LT(vec4.X, 0) && pelnovel.Compare.GT(Math.Abs(vec2.X), Math.Abs(vec2.Y)) || pelnovel.Compare.GT(vec2.Y, 0) && pelnovel.Compare.GT(vec5.Y, 0) && pelnovel.Compare.GT(vec4.Y, 0) && pelnovel.Compare.LT(Math.Abs(vec2.X), Math.Abs(vec2.Y)) || pelnovel.Compare.LT(vec2.Y, 0) && pelnovel.Compare.LT(vec5.Y, 0) && pelnovel.Compare.LT(vec4.Y, 0) && pelnovel.Compare.LT(Math.Abs(vec2.X), Math.Abs(vec2.Y)))
                    {
                        // When both flanking edges i+1 and i+3 are mostly vertical, both are
                        // stretched and depth-copied. Otherwise only the middle edge i+2 is.
                        if (pelnovel.Compare.LT(Math.Abs(vec1.X), Math.Abs(vec1.Y)) && pelnovel.Compare.LT(Math.Abs(vec3.X), Math.Abs(vec3.Y)))
                        {
                            LineSegment toRemove1 = new LineSegment();
                            LineSegment toRemove2 = new LineSegment();
                            GetSegment2(control[nextNext], control[afterNext], control, polydon, direction, profileName, out toRemove1, out toRemove2);
                            LineSegmentsForDepth.Add(toRemove1);
                            LineSegmentsForDepth.Add(toRemove2);
                        }
                        else
                        {
                            LineSegment toRemove3 = new LineSegment();
                            // Both out parameters write the same variable. With ov2 null, the
                            // final value is the offset copy when GetSegment2 makes one, and an
                            // empty LineSegment otherwise.
                            GetSegment2(control[next], null, control, polydon, direction, profileName, out toRemove3, out toRemove3);
                            LineSegmentsForDepth.Add(toRemove3);
                        }
                        // After recording edge i+2, i moves ahead by 3 plus the loop's own
                        // increment, so the search resumes at edge i+4.
                        lineSegments.Add(control[next]);
                        i = i + 3;
                    }
                }
            }
        }

        // Corner edges already recorded in lineSegments are skipped inside AddCornerSegments.
        AddCornerSegments(lineSegments, control, polydon, direction, profileName, ref LineSegmentsForDepth);
        return lineSegments;
    }

    /// <summary>
    /// Returns the edges of each opening polygon, one list per polygon. Edges with an end not
    /// inside the outline are dropped. Exactly vertical edges not continued by the polygon past
    /// either end get a depth copy. Other mostly vertical edges are stretched in place toward the
    /// outline.
    /// </summary>
    public List<List<LineSegment>> CollectPolygonEdgesInside(List<Polygon> polygons, List<LineSegment> control, Polygon outline, int direction, string profileName, out List<LineSegment> lineSegmentsForDepth)
    {
        List<List<LineSegment>> edges = new List<List<LineSegment>>();
        lineSegmentsForDepth = new List<LineSegment>();
        foreach (Polygon polygon in polygons)
        {
            // Clockwise polygons get their edges reversed here, which is the opposite of what
            // GetSegments does for the outline.
            bool clockwise = isClockwise(polygon);
            List<LineSegment> polygonEdges = new List<LineSegment>();
            for (int i = 0; i < polygon.Points.Count; i++)
            {
                int nextNum = (i + 1) % polygon.Points.Count;
                LineSegment edge;
                if (clockwise)
                {
                    edge = new LineSegment(polygon.Points[nextNum] as Point, polygon.Points[i] as Point);
                }
                else
                {
                    edge = new LineSegment(polygon.Points[i] as Point, polygon.Points[nextNum] as Point);
                }

                // Both endpoints must be reported inside the outline, otherwise the edge is
                // neither processed nor kept.
                if (!pelnovel.Geo.IsPointInsidePolygon2D(outline, edge.Point1, true) || !pelnovel.Geo.IsPointInsidePolygon2D(outline, edge.Point2, true))
                    continue;

                Vector edgeDirection = new Vector(edge.Point2 - edge.Point1);
                // IsFreeAtBothEnds normalizes edgeDirection in place. Only the X to Y ratio
                // matters in the check below, and normalizing does not change it.
                if (pelnovel.Compare.ZR(edgeDirection.X) && IsFreeAtBothEnds(polygon, edge, edgeDirection))
                {
                    LineSegment forDepth = new LineSegment();
                    GetSegment2(edge, null, control, outline, direction, profileName, out forDepth, out forDepth);
                    lineSegmentsForDepth.Add(forDepth);
                }
                else if (pelnovel.Compare.LT(Math.Abs(edgeDirection.X), Math.Abs(edgeDirection.Y)))
                {
                    // ExtendAlongPolygon changes the edge object itself, so the stretched version
                    // is what gets added below.
                    ExtendAlongPolygon(edge, control, polygon, edgeDirection, outline);
                }
                polygonEdges.Add(edge);
            }
            edges.Add(polygonEdges);
        }
        return edges;
    }

    /// <summary>
    /// Stretches a mostly vertical opening edge to the outline. The edge is extended by 50000 each
    /// way and cut by the outline. If the polygon continues past Point1, Point2 moves to the end of
    /// the first piece; else if it continues past Point2, Point1 moves to the start of that piece.
    /// A move happens only when that piece is not itself a control edge.
    /// </summary>
    private void ExtendAlongPolygon(LineSegment line, List<LineSegment> control, Polygon polygon, Vector direction, Polygon outline)
    {
        Vector extension = new Vector(direction);
        // The caller's vector is normalized in place to length 1 for the one-unit probes.
        // extension is a separate copy scaled to 50000.
        direction.Normalize(1);
        extension.Normalize(50000);
        List<LineSegment> cuts = pelnovel.Geo.CutLineByPolygon2D(new LineSegment(line.Point1 - extension, line.Point2 + extension), outline, true, false);
        if (pelnovel.Geo.IsPointInsidePolygon2D(polygon, line.Point1 - direction, false))
        {
            // search returns true when no control edge matches the piece in either orientation.
            if (cuts.Count > 0 && search(control, cuts[0].Point1, cuts[0].Point2))
            {
                line.Point2 = cuts[0].Point2;
            }
            return;
        }
        if (pelnovel.Geo.IsPointInsidePolygon2D(polygon, line.Point2 + direction, false) && cuts.Count > 0 && search(control, cuts[0].Point1, cuts[0].Point2))
        {
            line.Point1 = cuts[0].Point1;
        }
    }

    /// <summary>
    /// True when neither the point one unit before Point1 nor the point one unit past Point2, along
    /// the edge, lies inside the polygon. The caller's direction vector is normalized in place.
    /// </summary>
    private bool IsFreeAtBothEnds(Polygon polygon, LineSegment edge, Vector direction)
    {
        bool isFree = true;
        direction.Normalize(1);
        if (pelnovel.Geo.IsPointInsidePolygon2D(polygon, edge.Point1 - direction, false) || pelnovel.Geo.IsPointInsidePolygon2D(polygon, edge.Point2 + direction, false))
        {
            isFree = false;
        }
        return isFree;
    }

    /// <summary>
    /// Lays out every plate layer. Layers are grouped in slots of three: slot i covers layer
    /// indexes i, i+3, i+6 and so on. verticalPoly runs for each non-zero layer, and the horizontal
    /// rows it builds go into controlL by layer index. The vertical cut lines it returns are kept
    /// only for the layers that getLsSide's code selects. An optional extra horizontal middle line
    /// is appended to lineSegmentOuterPolygon.
    /// </summary>
    public List<List<LineSegment>> BuildPlateLayerLines(List<Plates> plates, List<Polygon> updatedContourPlates, StructuresDataPlugin inputData, ref List<List<List<LineSegment>>> controlL, string profileName, int side, double topOffsetAdditional, double bottomOffsetAdditional, ref List<LineSegment> lineSegmentOuterPolygon)
    {
        // One entry per plate layer, filled as each layer index q is visited.
        List<List<LineSegment>>[] plateControlLines = new List<List<LineSegment>>[inputData.plateLayers.Length];
        List<List<LineSegment>> tempCL_FrontBack = new List<List<LineSegment>>();
        for (int i = 0; i < inputData.frontOrBack.Length; i++)
        {
            List<LineSegment> lineSegmentsStartEndShape = new List<LineSegment>();
            List<List<LineSegment>> tempCL = new List<List<LineSegment>>();
            // Code 0 keeps the cut lines of the slot's first layer only. Code 1 keeps all layers
            // but the first. Code 3 keeps none. Any other code keeps every layer.
            int lsSide = getLsSide(inputData.frontOrBack, i, inputData.plateLayers, inputData.platesOrder);
            {
                bool startLs = false;

                if (lsSide == 1)
                {
                    startLs = true;
                }
                else if (lsSide == 3)
                {
                    startLs = true;
                }

                // A fresh copy of the plate distances, with the start and end offsets added, is
                // made for each slot, so offsets are not added twice.
                PlateDistances modifiedPlateDistances = new PlateDistances(inputData.plateDistances);
                modifiedPlateDistances.AddOffsetStartDistances(inputData.startOffsets); modifiedPlateDistances.AddOffsetEndDistances(inputData.endOffsets);
                for (int q = i; q < inputData.plateLayers.Length; q = q + 3)
                {
                    tempCL = new List<List<LineSegment>>();
                    // Layer numbers are 1-based indexes into plates. A value of 0 means there is
                    // no layer at this position, and verticalPoly is skipped.
                    int controlLayersID = inputData.plateLayers[q] - 1;
                    // startLs false marks the first layer of a run. Its cut lines are kept, and
                    // the flag is then raised.
                    if (startLs == false)
                    {
                        startLs = true;
                        if (inputData.plateLayers[q] != 0)
                        {
                            lineSegmentsStartEndShape = verticalPoly(plates[controlLayersID], modifiedPlateDistances, inputData.directions[q], updatedContourPlates, ref tempCL, inputData.startOffsetFrame, inputData.endOffsetFrame, inputData.plateDisVer, inputData.plateDisHor, inputData.restDirection[q], profileName, side, q, topOffsetAdditional, bottomOffsetAdditional, inputData.startOffsetMax, inputData.endOffsetMax);
                            tempCL_FrontBack.Add(lineSegmentsStartEndShape);
                        }
                    }
                    else if (inputData.plateLayers[q] != 0)
                    {
                        verticalPoly(plates[controlLayersID], modifiedPlateDistances, inputData.directions[q], updatedContourPlates, ref tempCL, inputData.startOffsetFrame, inputData.endOffsetFrame, inputData.plateDisVer, inputData.plateDisHor, inputData.restDirection[q], profileName, side, q, topOffsetAdditional, bottomOffsetAdditional, inputData.startOffsetMax, inputData.endOffsetMax);
                    }

                    // A zero layer still gets an entry: the empty list created at the top of the
                    // iteration.
                    plateControlLines[q] = tempCL;

                    // Codes 0 and 3 keep startLs raised for the rest of the slot. Other codes
                    // lower it so that the next layer's cut lines are kept too.
                    switch (lsSide)
                    {
                        case 0:
                            continue;
                        case 3:
                            continue;
                    }

                    startLs = false;
                }
            }
        }

        // controlL receives a new outer list built from the array, with one entry per layer index.
        controlL = new List<List<List<LineSegment>>>(plateControlLines);
        // Example: solid minimum Y 0, height 1200, bottomOffsetFrame 45 and profile dimension [1]
        // 90 give Y = 0 + 1200 + 45 − 45 = 1200. The line runs across the first contour's X range.
        if (pelnovel.Compare.GT(inputData.additionalMiddleLineHeight, 0))
        {
            List<double> lengths = PlasterWall.GetProfileData(inputData.beamProfile[inputData.additionalMiddleLineProfile]);
            double minX = 0;
            double maxX = 0;
            double y1 = element.GetSolid().MinimumPoint.Y;
            Constants.GetXValues(updatedContourPlates[0], ref minX, ref maxX);
            Point firstPoint = new Point(minX, y1, 0);
            firstPoint.Y += inputData.additionalMiddleLineHeight + inputData.bottomOffsetFrame - lengths[1] / 2;
            Point secondPoint = new Point(maxX, firstPoint.Y, 0);
            LineSegment lineSegmentMiddle = new LineSegment(firstPoint, secondPoint);
            lineSegmentOuterPolygon.Add(lineSegmentMiddle);
        }
        // Only the cut lines of the kept layers are returned. The rows go out through controlL.
        return tempCL_FrontBack;
    }

    /// <summary>
    /// Resolves the side code for a slot. A code of 3 at index &gt; 0 takes the code of an earlier
    /// slot, chosen by which neighbouring layers are non-zero; index+2 must be a valid layer index.
    /// Example: at index 2 with only layers[4] non-zero, the first test fails and layers[1] or
    /// layers[4] is true, so the code is sides[1].
    /// </summary>
    int getLsSide(int[] sides, int index, int[] layers, int platingOrder)
    {
        int type;
        if (sides[index] == 3 && index > 0)
        {
            if (index == 1)
            {
                if (layers[index - 1] != 0 || layers[index + 2] != 0)
                    type = sides[index];
                else
                    type = sides[index - 1];
            }
            else if ((layers[index - 2] != 0 || layers[index + 1] != 0) && (layers[index - 1] != 0 || layers[index + 2] != 0))
            {
                type = sides[index];
            }
            else if (layers[index - 1] != 0 || layers[index + 2] != 0)
            {
                type = sides[index - 1];
            }
            else if (layers[index - 2] != 0 || layers[index + 1] != 0)
            {
                type = sides[index - 1];
            }
            else
            {
                type = sides[index - 2];
            }
        }
        else
        {
            type = sides[index];
        }

        // With platesOrder 1, codes 0 and 1 are swapped. Any other code except 2 and 3 becomes 1.
        if (platingOrder == 1 && type != 3 && type != 2)
        {
            if (type == 1)
                type = 0;
            else
                type = 1;
        }
        return type;
    }

    /// <summary>
    /// Splits every line at the points where cutters cross it, then does the same for extraCutters.
    /// Example: (0,0)-(1000,0) crossed at X = 400 becomes (400,0)-(1000,0) and (0,0)-(400,0). The
    /// halves are appended to the same group and checked again later, so a line crossed several
    /// times ends up in several pieces.
    /// </summary>
    public List<List<LineSegment>> SplitLinesByIntersections(List<List<LineSegment>> lines, List<List<LineSegment>> cutters, List<LineSegment> extraCutters)
    {
        for (int i = 0; i < lines.Count; i++)
        {
            int j = 0;
            while (j < lines[i].Count)
            {
                bool split = false;
                foreach (List<LineSegment> cutterList in cutters)
                {
                    foreach (LineSegment cutter in cutterList)
                    {
                        List<Point> control2 = new List<Point>();
                        pelnovel.Intersect.IntersectLineSegmentToLineSegment3D(cutter, lines[i][j], ref control2);
                        // Intersections at the line's own endpoints are discarded, so a cutter
                        // that only touches an end does not split it.
                        control2.Remove(lines[i][j].Point2);
                        control2.Remove(lines[i][j].Point1);
                        if (control2.Count > 0)
                        {
                            LineSegment firstPart = new LineSegment(control2[0], lines[i][j].Point2);
                            LineSegment secondPart = new LineSegment(lines[i][j].Point1, control2[0]);
                            if (!lines[i].Contains(firstPart))
                            {
                                lines[i].Add(firstPart);
                            }
                            if (!lines[i].Contains(secondPart))
                            {
                                lines[i].Add(secondPart);
                            }
                            // After the removal, later cutters in the same loop test whichever
                            // segment has moved into slot j.
                            lines[i].RemoveAt(j);
                            split = true;
                        }
                    }
                }
                // j advances only when nothing was split, because a removal shifts the next
                // segment into slot j.
                if (!split)
                {
                    j++;
                }
            }
        }

        // This second pass adds halves without a duplicate check. After a removal, j steps back by
        // one when it is above zero.
        for (int i = 0; i < lines.Count; i++)
        {
            for (int j = 0; j < lines[i].Count; j++)
            {
                foreach (LineSegment cutter in extraCutters)
                {
                    List<Point> control2 = new List<Point>();
                    pelnovel.Intersect.IntersectLineSegmentToLineSegment3D(cutter, lines[i][j], ref control2);
                    control2.Remove(lines[i][j].Point2);
                    control2.Remove(lines[i][j].Point1);
                    if (control2.Count > 0)
                    {
                        LineSegment firstPart = new LineSegment(control2[0], lines[i][j].Point2);
                        LineSegment secondPart = new LineSegment(lines[i][j].Point1, control2[0]);
                        lines[i].Add(firstPart);
                        lines[i].Add(secondPart);
                        lines[i].RemoveAt(j);
                        if (j > 0)
                        {
                            j--;
                        }
                    }
                }
            }
        }

        return lines;
    }

    /// <summary>
    /// Gathers the lines for output. All control lines go into collected first. Edge lines inside
    /// the outline that do not match a horizontal line are added next, as long as their midpoint
    /// lies outside every opening. Finally, collected lines that coincide with horizontal or extra
    /// lines are removed or trimmed. edgeLines is replaced by the inside edges, or by an empty list
    /// when skipEdges is set.
    /// </summary>
    public List<LineSegment> GetIntersectingEdges(List<List<LineSegment>> controlLines, ref List<List<LineSegment>> edgeLines, List<List<LineSegment>> extraLines, List<LineSegment> horizontalLines, List<LineSegment> collected, List<Polygon> openings, Polygon outline, bool skipEdges)
    {
        List<List<LineSegment>> insideEdges = new List<List<LineSegment>>();
        foreach (List<LineSegment> list in controlLines)
        {
            foreach (LineSegment ls in list)
            {
                if (edgeLines.Count > 0)
                {
                    foreach (List<LineSegment> list2 in edgeLines)
                    {
                        // A control line is added as soon as one edge group lacks it. With a
                        // single group, this means control lines already among the edges are not
                        // added here.
                        if (!collected.Contains(ls) && !list2.Contains(ls))
                        {
                            collected.Add(ls);
                        }
                    }
                    continue;
                }
                if (!collected.Contains(ls))
                {
                    collected.Add(ls);
                }
            }
        }

        if (!skipEdges)
        {
            for (int i = 0; i < edgeLines.Count; i++)
            {
                insideEdges.Add(new List<LineSegment>());
                for (int j = 0; j < edgeLines[i].Count; j++)
                {
                    LineSegment edge = edgeLines[i][j];
                    // Edges with either end not inside the outline are left out of both collected
                    // and the returned edge groups.
                    if (!pelnovel.Geo.IsPointInsidePolygon2D(outline, edge.Point1, true) || !pelnovel.Geo.IsPointInsidePolygon2D(outline, edge.Point2, true))
                        continue;
                    if (HasHorizontalOverlap(edge, horizontalLines))
                        continue;

                    // The midpoint test below decides only whether the edge goes into collected.
                    // It still goes into insideEdges when it lies within an opening.
                    double cutX = (edge.Point1.X + edge.Point2.X) / 2;
                    double cutY = (edge.Point1.Y + edge.Point2.Y) / 2;
                    double cutZ = (edge.Point1.Z + edge.Point2.Z) / 2;
                    Point cutPoint = new Point(cutX, cutY, cutZ);
                    if (IsOutsidePolygons(cutPoint, openings) && !collected.Contains(edge))
                    {
                        collected.Add(edge);
                    }
                    insideEdges[i].Add(edge);
                }
            }
        }

        edgeLines = new List<List<LineSegment>>(insideEdges);
        // Overlap removal runs against the horizontal lines first, then against each extra group
        // in turn, all on the same collected list.
        RemoveOverlappingLines(collected, horizontalLines);
        foreach (List<LineSegment> lines in extraLines)
        {
            RemoveOverlappingLines(collected, lines);
        }
        return collected;
    }

    /// <summary>
    /// Shortens line at the first other line whose intersection with it gives exactly two points.
    /// If line.Point1 is one of those points, line becomes the remaining point to Point2. Otherwise
    /// Point2 is removed from the result, and line runs from Point1 to the first point left. At
    /// most one trim is made.
    /// </summary>
    public void TrimLineAgainstLines(ref LineSegment line, List<LineSegment> lines)
    {
        foreach (LineSegment other in lines)
        {
            List<Point> result = new List<Point>();
            if (!pelnovel.Intersect.IntersectLineSegmentToLineSegment3D(line, other, ref result))
                continue;
            if (result.Count != 2)
                continue;

            if (result.Contains(line.Point1))
            {
                result.Remove(line.Point1);
                line = new LineSegment(result[0], line.Point2);
                break;
            }
            result.Remove(line.Point2);
            line = new LineSegment(line.Point1, result[0]);
            break;
        }
    }

    /// <summary>
    /// True when some line has the same pair of endpoint Y values, in either order, and the segment
    /// intersection gives two points. The cheap Y test runs before the intersection call.
    /// </summary>
    public static bool HasHorizontalOverlap(LineSegment line, List<LineSegment> lines)
    {
        bool overlaps = false;
        foreach (LineSegment other in lines)
        {
            if (pelnovel.Compare.EQ(line.Point1.Y, other.Point1.Y) && pelnovel.Compare.EQ(line.Point2.Y, other.Point2.Y) || pelnovel.Compare.EQ(line.Point1.Y, other.Point2.Y) && pelnovel.Compare.EQ(line.Point2.Y, other.Point1.Y))
            {
                List<Point> result = new List<Point>();
                if (pelnovel.Intersect.IntersectLineSegmentToLineSegment3D(line, other, ref result) && result.Count == 2)
                {
                    overlaps = true;
                    break;
                }
            }
        }
        return overlaps;
    }

    /// <summary>
    /// Returns the local-plane outline of each boolean operative part, followed by the contours of
    /// the part's NORMAL solid outline minus poly2[0]. Contours equal to one already collected are
    /// skipped. Holes in the difference results are not included. Every polygon in poly2 is
    /// registered with setPlane, but only the first is subtracted.
    /// </summary>
    public List<Polygon> SubtractBooleanParts(List<Polygon> poly2)
    {
        pelnovel.SetPlane setPlane = new pelnovel.SetPlane(model);
        setPlane.AddPolygons(poly2.ToArray());

        Tekla.Structures.Geometry3d.CoordinateSystem cs_original3 = element.GetCoordinateSystem();
        setPlane.Begin(cs_original3);

        Tekla.Structures.Geometry3d.Point origin = new Tekla.Structures.Geometry3d.Point(0, 0, 0);
        Tekla.Structures.Geometry3d.Point xaxis = new Tekla.Structures.Geometry3d.Point(100, 0, 0);
        Tekla.Structures.Geometry3d.Point yaxis = new Tekla.Structures.Geometry3d.Point(0, 100, 0);
        List<Polygon> poly = new List<Polygon>();
        {
            ModelObjectEnumerator ps = element.GetBooleans();
            List<Part> l = new List<Part>();

            while (ps.MoveNext())
            {
                // The exact type check admits only BooleanPart itself, not types derived from it.
                if (ps.Current.GetType() == typeof(BooleanPart))
                {
                    l.Add((ps.Current as BooleanPart).OperativePart);
                }
            }

            foreach (Part item in l)
            {
                ArrayList pointss = pelnovel.Intersect.IntersectAllFaces(item.GetSolid(), origin, xaxis, yaxis);
                Polygon p = new Polygon();
                if (pointss.Count > 0)
                {
                    // Only the first loop of each operative part's section is used.
                    p.Points = pointss[0] as ArrayList;
                    poly.Add(p);
                }
            }
        }
        Solid s = element.GetSolid(Solid.SolidCreationTypeEnum.NORMAL);

        ArrayList al = pelnovel.Intersect.IntersectAllFaces(s, origin, xaxis, yaxis);

        Polygon mainpoly = new Polygon();
        // The main outline is the first loop from the NORMAL solid, which must give at least one
        // loop.
        mainpoly.Points = al[0] as ArrayList;

        pelnovel.PolygonOperation po = new pelnovel.PolygonOperation();

        List<pelnovel.PolygonOperation.PolygonWithHoles> cs1 = po.PolygonOperations(mainpoly, poly2[0], pelnovel.PolygonOperation.PolygonOperationsEnum.DIFFERENCE);

        foreach (pelnovel.PolygonOperation.PolygonWithHoles pl in cs1)
        {
            if (IsNewPolygon(poly, pl.contourPolygon) == true)
            {
                poly.Add(pl.contourPolygon);
            }
        }

        // The result polygons are registered with setPlane before End, and their Z is zeroed
        // afterwards, as in ComputeCutPolygons.
        setPlane.AddPolygons(poly.ToArray());
        setPlane.End();

        for (int i = 0; i < poly.Count; i++)
            for (int j = 0; j < poly[i].Points.Count; j++)
                (poly[i].Points[j] as Point).Z = 0;

        return poly;
    }

    /// <summary>
    /// For each polygon edge that lies along a frame beam, both endpoints are moved. A top profile
    /// moves them down by topProfileThickness, and a bottom profile moves them up by
    /// bottomProfileThickness. Points are collected once each, and collinear middle points are then
    /// dropped. Example: the top-beam edge (0,3000)-(5000,3000) with thickness 45 becomes
    /// (0,2955)-(5000,2955).
    /// </summary>
    public List<Polygon> AddOffsetPointsAtBeams(List<Polygon> poly2, List<FrameBeam> beam, double bottomProfileThickness, double topProfileThickness)
    {
        for (int i = 0; i < poly2.Count; i++)
        {
            ArrayList al1 = new ArrayList();

            for (int j = 0; j < poly2[i].Points.Count; j++)
            {
                int pt1_j = (j + 1) % poly2[i].Points.Count;
                Point pt1 = poly2[i].Points[j] as Point;

                Point pt2 = poly2[i].Points[pt1_j] as Point;
                {
                    LineSegment ls2 = new LineSegment(pt1, pt2);
                    bool getDat = false;
                    // An edge matches a beam when the two are parallel and both beam ends lie on
                    // the edge. Any other edge keeps its points.
                    FrameBeam fr = decideWhichIsStudThingy(beam, ls2, ref getDat);
                    if (getDat == true)
                    {
                        Point newPoint1 = pt1; Point newPoint2 = pt2;

                        if (fr.beamType == Constants.BeamType.topProfile)
                        {
                            newPoint1 = new Point(pt1.X, pt1.Y - topProfileThickness, pt1.Z);
                            newPoint2 = new Point(pt2.X, pt2.Y - topProfileThickness, pt2.Z);
                        }
                        else if (fr.beamType == Constants.BeamType.bottomProfile)
                        {
                            newPoint1 = new Point(pt1.X, pt1.Y + bottomProfileThickness, pt1.Z);
                            newPoint2 = new Point(pt2.X, pt2.Y + bottomProfileThickness, pt2.Z);
                        }
                        // A corner shared with an unmoved neighbouring edge also keeps its
                        // original copy, because that edge adds the unmoved point.
                        if (!al1.Contains(newPoint1))
                            al1.Add(newPoint1);
                        if (!al1.Contains(newPoint2))
                            al1.Add(newPoint2);
                    }
                    else
                    {
                        if (!al1.Contains(pt1))
                        {
                            al1.Add(pt1);
                        }

                        if (!al1.Contains(pt2))
                        {
                            al1.Add(pt2);
                        }
                    }
                }
            }
            al1 = RemovePoint(al1);
            poly2[i].Points = al1;
        }
        return poly2;
    }

    /// <summary>
    /// Walks the closed point list, removing the middle point of three consecutive points whenever
    /// it lies on the segment joining the other two. Indices wrap around. Example:
    /// (0,0),(2500,0),(5000,0),(5000,3000) loses (2500,0). The list is changed in place and
    /// returned.
    /// </summary>
    ArrayList RemovePoint(ArrayList m)
    {
        for (int i = 0; i < m.Count; i++)
        {
            int Q1 = (i + 1) % m.Count;
            int Q2 = (i + 2) % m.Count;
            Point p1 = m[i] as Point;
            Point p2 = m[Q1] as Point;
            Point p3 = m[Q2] as Point;

            if (pelnovel.Compare.ZR(Tekla.Structures.Geometry3d.Distance.PointToLineSegment(p2, new LineSegment(p1, p3))))
            {
                m.RemoveAt(Q1);
            }
        }
        return m;
    }

    /// <summary>
    /// Uses the smallest start and end offsets. If neither is negative, the polygons are returned
    /// untouched; an empty list gives double.MaxValue and so also changes nothing. Otherwise each
    /// vertex at X = 0 moves along its adjacent edge until its X has shifted by |startOffset|.
    /// Vertices at X = wallLength move the same way for endOffset.
    /// </summary>
    public List<Polygon> OffsetPolygonEdges(List<Polygon> contourPlate, List<double> startOffsets, List<double> endOffsets, double wallLength)
    {
        double startOffset = GetMinimum(startOffsets);
        double endOffset = GetMinimum(endOffsets);
        if (!pelnovel.Compare.LT(startOffset, 0) && !pelnovel.Compare.LT(endOffset, 0))
            return contourPlate;

        for (int i = 0; i < contourPlate.Count; i = i + 1)
        {
            for (int j = 0; j < contourPlate[i].Points.Count; j++)
            {
                int previousIndex = j - 1 < 0 ? contourPlate[i].Points.Count - 1 : j - 1;
                int currentIndex = j;
                int nextIndex = (j + 1) % contourPlate[i].Points.Count;
                Point pt1 = contourPlate[i].Points[previousIndex] as Point;
                Point pt2 = contourPlate[i].Points[currentIndex] as Point;
                Point pt3 = contourPlate[i].Points[nextIndex] as Point;
                Vector vec = new Vector();
                double a1 = 0;

                // A vertex uses the edge from its previous point when that edge runs toward −X,
                // and the edge from its next point otherwise. Because the list is updated as the
                // loop goes, the previous point may already have moved.
                if (pelnovel.Compare.LT(startOffset, 0) && pelnovel.Compare.ZR(pt2.X))
                {
                    if (pelnovel.Compare.LT((pt2 - pt1).X, 0))
                    {
                        vec = new Vector(pt2 - pt1);
                    }
                    else
                    {
                        vec = new Vector(pt2 - pt3);
                    }
                    a1 = vec.GetAngleBetween(new Vector(-100, 0, 0));
                    // Dividing by the cosine of the angle to −X makes the X shift exactly
                    // |startOffset|. Example: startOffset −20 with the edge along −X gives angle 0
                    // and length 20, so (0,0) moves to (−20,0).
                    vec.Normalize(Math.Abs(startOffset) / Math.Cos(a1));
                    pt2 = pt2 + vec;
                }
                if (pelnovel.Compare.LT(endOffset, 0) && pelnovel.Compare.EQ(pt2.X, wallLength))
                {
                    if (pelnovel.Compare.GT((pt2 - pt1).X, 0))
                    {
                        vec = new Vector(pt2 - pt1);
                    }
                    else
                    {
                        vec = new Vector(pt2 - pt3);
                    }
                    a1 = vec.GetAngleBetween(new Vector(100, 0, 0));
                    // The end side mirrors the start side against +X, so X grows by |endOffset|
                    // beyond wallLength.
                    vec.Normalize(Math.Abs(endOffset) / Math.Cos(a1));
                    pt2 = pt2 + vec;
                }
                contourPlate[i].Points[currentIndex] = pt2;
            }
        }
        return contourPlate;
    }

    /// <summary>
    /// Fills wide gaps between vertical lines. The X values of all vertical lines, plus the solid's
    /// X bounds, are sorted. Each gap larger than maxSpacing gets count = floor(gap / maxSpacing)
    /// evenly spaced new lines. Example: a gap of 1500 with maxSpacing 600 gives count 2 and step
    /// 500, so lines go at +500 and +1000. All the new pieces, with offset copies, form one new
    /// group appended to sections.
    /// </summary>
    public List<List<LineSegment>> BuildSpacedSections(List<List<LineSegment>> controlLines, List<List<LineSegment>> sections, double maxSpacing, string profileName, int side, List<Polygon> polygons)
    {
        List<double> xValues = new List<double>();
        List<double> extraXValues = new List<double>();
        xValues.AddRange(GetVerticalLineXs(sections));
        xValues.AddRange(GetVerticalLineXs(controlLines));
        xValues.Add(solid.MinimumPoint.X);
        xValues.Add(solid.MaximumPoint.X);
        xValues.Sort((first, second) => first.CompareTo(second));

        for (int i = 0; i < xValues.Count - 1; i++)
        {
            double gap = Math.Abs(xValues[i] - xValues[i + 1]);
            // A gap equal to maxSpacing, within tolerance, gets no extra line, and duplicate X
            // values give a zero gap.
            if (!pelnovel.Compare.GT(gap, maxSpacing))
                continue;

            int count = (int)(gap / maxSpacing);
            double step = gap / (count + 1);
            double position = xValues[i];
            for (int k = 0; k < count; k++)
            {
                position += step;
                extraXValues.Add(position);
            }
        }

        List<LineSegment> sectionLines = new List<LineSegment>();
        foreach (double lineX in extraXValues)
        {
            Point lower = new Point(lineX, -50000, 0);
            Point upper = new Point(lineX, 50000, 0);
            LineSegment verticalLine = new LineSegment(lower, upper);
            // CutVerticalLine is given side 0 so it returns only the pieces, and each piece gets
            // its single offset copy here.
            List<LineSegment> pieces = CutVerticalLine(polygons, verticalLine, new List<LineSegment>(), profileName, 0);
            for (int j = 0; j < pieces.Count; j++)
            {
                sectionLines.Add(pieces[j]);
                Point start = new Point(pieces[j].Point1);
                Point end = new Point(pieces[j].Point2);
                if (OffsetByProfile(profileName, side, ref start, ref end))
                {
                    sectionLines.Add(new LineSegment(start, end));
                }
            }
        }
        sections.Add(sectionLines);
        return sections;
    }

    /// <summary>
    /// Cuts the line by every polygon and pools the piece endpoints. The points are sorted by Y,
    /// with shared points cancelled, and paired 0–1, 2–3 and so on into segments appended to
    /// result. The same list is returned. Example: pieces (x,0)-(x,1000) and (x,1000)-(x,3000)
    /// share (x,1000), so one segment (x,0)-(x,3000) remains.
    /// </summary>
    private List<LineSegment> CutVerticalLine(List<Polygon> polygons, LineSegment line, List<LineSegment> result, string profileName, int side)
    {
        List<LineSegment> pieces = new List<LineSegment>();
        foreach (Polygon polygon in polygons)
        {
            pieces.AddRange(pelnovel.Geo.CutLineByPolygon2D(line, polygon, true, false));
        }

        List<Point> points = GetSortedEndPoints(pieces);
        for (int i = 0; i < points.Count - 1; i++)
        {
            if (i % 2 != 0)
                continue;

            result.Add(new LineSegment(points[i], points[i + 1]));
            Point start = new Point(points[i]);
            Point end = new Point(points[i + 1]);
            if (OffsetByProfile(profileName, side, ref start, ref end))
            {
                result.Add(new LineSegment(start, end));
            }
        }
        return result;
    }

    /// <summary>
    /// A line counts as vertical when its direction has zero X and zero Z. Its Point1.X is taken,
    /// and duplicates are kept.
    /// </summary>
    private List<double> GetVerticalLineXs(List<List<LineSegment>> lines)
    {
        List<double> xValues = new List<double>();
        foreach (List<LineSegment> list in lines)
        {
            foreach (LineSegment ls in list)
            {
                Point direction = ls.Point2 - ls.Point1;
                if (pelnovel.Compare.ZR(direction.X) && pelnovel.Compare.ZR(direction.Z))
                {
                    xValues.Add(ls.Point1.X);
                }
            }
        }
        return xValues;
    }

    /// <summary>
    /// Returns false as soon as the polygon operation helper reports an existing polygon EQUAL to
    /// the new one.
    /// </summary>
    private bool IsNewPolygon(List<Polygon> polygons, Polygon polygon)
    {
        pelnovel.PolygonOperation po = new pelnovel.PolygonOperation();
        bool isNew = true;
        foreach (Polygon existing in polygons)
        {
            if (po.CsCmpTwoPolygons(existing, polygon) == pelnovel.PolygonOperation.CompareResultEnum.EQUAL)
            {
                isNew = false;
                break;
            }
        }
        return isNew;
    }

    /// <summary>
    /// Returns double.MaxValue for an empty list, which callers treat as a non-negative offset.
    /// </summary>
    private double GetMinimum(List<double> values)
    {
        double minimum = double.MaxValue;
        for (int i = 0; i < values.Count; i++)
        {
            if (pelnovel.Compare.LT(values[i], minimum))
            {
                minimum = values[i];
            }
        }
        return minimum;
    }

    /// <summary>
    /// Returns the first beam that is parallel to ls2 with both its ends on ls2, and sets getDat to
    /// true. If none matches, a new default FrameBeam comes back with getDat false.
    /// </summary>
    FrameBeam decideWhichIsStudThingy(List<FrameBeam> beam, LineSegment ls2, ref bool getDat)
    {
        FrameBeam fr = new FrameBeam();
        getDat = false;
        foreach (FrameBeam item in beam)
        {
            LineSegment abc = new LineSegment(item.startPoint, item.endPoint);
            if (Tekla.Structures.Geometry3d.Parallel.LineSegmentToLineSegment(abc, ls2) && pelnovel.Compare.ZR(Tekla.Structures.Geometry3d.Distance.PointToLineSegment(abc.Point1, ls2)) && pelnovel.Compare.ZR(Tekla.Structures.Geometry3d.Distance.PointToLineSegment(abc.Point2, ls2)))
            {
                fr = item;
                getDat = true;
                break;
            }
        }

        return fr;
    }

    private Point MidPoint(Point first, Point second)
    {
        return new Point((first.X + second.X) / 2, (first.Y + second.Y) / 2, (first.Z + second.Z) / 2);
    }

    /// <summary>
    /// Removes from lines the parts that coincide with any of the others. A line lying fully on an
    /// other line is dropped. A line that fully contains an other line is replaced by the pieces
    /// beyond the other's ends. Example: line (0,0)-(3000,0) and other (1000,0)-(2000,0) leave
    /// (0,0)-(1000,0) and (2000,0)-(3000,0). Partial overlaps are not changed.
    /// </summary>
    private void RemoveOverlappingLines(List<LineSegment> lines, List<LineSegment> others)
    {
        for (int i = 0; i < lines.Count; i++)
        {
            foreach (LineSegment other in others)
            {
                // This guard stops indexing once removals inside the inner loop have emptied the
                // list.
                if (lines.Count <= 0)
                    continue;
                if (!Tekla.Structures.Geometry3d.Parallel.LineSegmentToLineSegment(lines[i], other))
                    continue;

                if (pelnovel.Compare.ZR(Tekla.Structures.Geometry3d.Distance.PointToLineSegment(lines[i].Point1, other)) && pelnovel.Compare.ZR(Tekla.Structures.Geometry3d.Distance.PointToLineSegment(lines[i].Point2, other)))
                {
                    lines.Remove(lines[i]);
                    if (i > 0)
                    {
                        i--;
                    }
                    continue;
                }

                if (!pelnovel.Compare.ZR(Tekla.Structures.Geometry3d.Distance.PointToLineSegment(other.Point1, lines[i])) || !pelnovel.Compare.ZR(Tekla.Structures.Geometry3d.Distance.PointToLineSegment(other.Point2, lines[i])))
                    continue;

                // The endpoint pairing follows whichever end of the other line is nearer to the
                // same-named end of this line, so each new piece runs from a line end to the
                // nearer end of the other line.
                if (pelnovel.Compare.LT(Tekla.Structures.Geometry3d.Distance.PointToPoint(other.Point1, lines[i].Point1), Tekla.Structures.Geometry3d.Distance.PointToPoint(other.Point1, lines[i].Point2)) ||
                    pelnovel.Compare.LT(Tekla.Structures.Geometry3d.Distance.PointToPoint(other.Point2, lines[i].Point2), Tekla.Structures.Geometry3d.Distance.PointToPoint(other.Point2, lines[i].Point1)))
                {
                    // Zero-length pieces and pieces already in the list are not added. New pieces
                    // go to the end of the list and are checked later against every other line.
                    if (lines[i].Point1 != other.Point1 && !lines.Contains(new LineSegment(lines[i].Point1, other.Point1)))
                    {
                        lines.Add(new LineSegment(lines[i].Point1, other.Point1));
                    }
                    if (other.Point2 != lines[i].Point2 && !lines.Contains(new LineSegment(other.Point2, lines[i].Point2)))
                    {
                        lines.Add(new LineSegment(other.Point2, lines[i].Point2));
                    }
                }
                else
                {
                    if (other.Point1 != lines[i].Point2 && !lines.Contains(new LineSegment(other.Point1, lines[i].Point2)))
                    {
                        lines.Add(new LineSegment(other.Point1, lines[i].Point2));
                    }
                    if (lines[i].Point1 != other.Point2 && !lines.Contains(new LineSegment(lines[i].Point1, other.Point2)))
                    {
                        lines.Add(new LineSegment(lines[i].Point1, other.Point2));
                    }
                }
                // After a split the original is removed. i steps back so that the segment now at
                // slot i is also checked, except at slot 0.
                lines.Remove(lines[i]);
                if (i > 0)
                {
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Tests the point halfway between the two segments' midpoints. It is used to see whether the
    /// space between two flanking edges lies outside the outline.
    /// </summary>
    private bool isNotInside(LineSegment first, LineSegment second, Polygon polygon)
    {
        Point firstMiddle = MidPoint(first.Point1, first.Point2);
        Point secondMiddle = MidPoint(second.Point1, second.Point2);
        Point middle = MidPoint(firstMiddle, secondMiddle);
        return !pelnovel.Geo.IsPointInsidePolygon2D(polygon, middle, true);
    }

    private bool IsOutsidePolygons(Point point, List<Polygon> polygons)
    {
        bool isOutside = true;
        foreach (Polygon polygon in polygons)
        {
            if (pelnovel.Geo.IsPointInsidePolygon2D(polygon, point))
            {
                isOutside = false;
                break;
            }
        }
        return isOutside;
    }

    /// <summary>
    /// Lays out one plate layer. Cut positions are walked from the wall start through the start
    /// distances, then from the wall end back toward the last start cut. If the middle span is
    /// still wider than a plate, full-width plates fill it from the side chosen by restDirection.
    /// The spans between cut X positions become plate columns. Each row gets one horizontal segment
    /// per column at its GetRowY height. The rows go into the caller's list, and the vertical cut
    /// segments are returned.
    /// </summary>
    private List<LineSegment> verticalPoly(Plates plate, PlateDistances plateDistances, int direction, List<Polygon> polygons, ref List<List<LineSegment>> rows, double startOffsetFrame, double endOffsetFrame, double plateDisVer, double plateDisHor, int restDirection, string profileName, int side, int layerIndex, double topOffset, double bottomOffset, double startOffsetMax, double endOffsetMax)
    {
        int plateCount = 0;
        List<LineSegment> cutLines = new List<LineSegment>();
        List<LineSegment> bottomLines = new List<LineSegment>();
        Point basePoint = element.GetSolid().MinimumPoint;
        basePoint.Z = 0;

        Point wallEnd = new Point(element.GetSolid().MaximumPoint.X, basePoint.Y, 0);
        // The start walk begins at the solid's minimum X plus startOffsetFrame, at the solid's
        // minimum Y.
        basePoint.X += startOffsetFrame;
        Point startPoint = new Point();
        Point endPoint = new Point();
        Point startLinePoint = new Point();
        Point endLinePoint = new Point();

        PlaceCutLines(polygons, cutLines, basePoint, basePoint, plateDistances, plateDisVer, ref startPoint, ref startLinePoint, ref bottomLines, false, wallEnd, profileName, side, layerIndex, startOffsetMax, false);

        // The end walk begins at max X minus endOffsetFrame minus half the vertical joint, and
        // runs toward −X with a negative spacing. It stops at the last cut of the start walk.
        basePoint = new Point(element.GetSolid().MaximumPoint.X - endOffsetFrame - plateDisVer / 2, basePoint.Y, 0);
        PlaceCutLines(polygons, cutLines, basePoint, wallEnd, plateDistances, -plateDisVer, ref endPoint, ref endLinePoint, ref bottomLines, true, startLinePoint, profileName, side, layerIndex, endOffsetMax, false);

        // Example: a remaining span of 7300 with widthMax 2400 gives plateCount 3. The middle walk
        // places these cuts with forceCut set, so every one is drawn.
        if (pelnovel.Compare.GT(Tekla.Structures.Geometry3d.Distance.PointToPoint(startPoint, endPoint), plate.widthMax))
        {
            plateCount = (int)(Tekla.Structures.Geometry3d.Distance.PointToPoint(startPoint, endPoint) / plate.widthMax);
            List<double> widths = new List<double>();
            widths.Add(plate.widthMax);
            List<int> counts = new List<int>();
            counts.Add(plateCount);
            PlateDistances middleDistances = new PlateDistances();
            middleDistances.AddStartCounts(counts);
            middleDistances.AddStartDistances(widths);
            middleDistances.AddEndCounts(counts);
            middleDistances.AddEndDistances(widths);
            if (restDirection == 0)
            {
                PlaceCutLines(polygons, cutLines, startPoint, startLinePoint, middleDistances, plateDisVer, ref startPoint, ref startLinePoint, ref bottomLines, false, wallEnd, profileName, side, 0, 0, true);
            }
            else
            {
                PlaceCutLines(polygons, cutLines, endPoint, endLinePoint, middleDistances, -plateDisVer, ref endPoint, ref endLinePoint, ref bottomLines, true, element.GetSolid().MinimumPoint, profileName, side, 0, 0, true);
            }
        }

        // The column between the two walks' last cuts is added when they did not meet at the same
        // X.
        if (pelnovel.Compare.NE(startLinePoint.X, endLinePoint.X) && !bottomLines.Contains(new LineSegment(startLinePoint, endLinePoint)))
        {
            bottomLines.Add(new LineSegment(startLinePoint, endLinePoint));
        }
        // Columns are ordered by their start X, so that the column index j in GetRowY counts from
        // the left.
        bottomLines.Sort((line1, line2) => line1.Point1.X.CompareTo(line2.Point1.X));

        double topY = element.GetSolid().MaximumPoint.Y - topOffset;
        double bottomY = element.GetSolid().MinimumPoint.Y + bottomOffset;
        double height = topY - bottomY;
        // A zero row count, from a short wall or an unknown direction, still produces one row.
        int rowCount = GetRowCount(plate, height, direction);
        double rowY = 0;
        double baseY = 0;
        if (rowCount == 0)
        {
            rowCount = 1;
        }

        for (int row = 0; row < rowCount; row++)
        {
            List<LineSegment> rowLines = new List<LineSegment>();
            if (row == 0)
            {
                // The first row uses half the horizontal joint, and later rows the full joint.
                baseY = GetRowY(direction, bottomLines.Count, plate, row, plateDisHor / 2, baseY, 0, true, topY, bottomY);
            }
            else
            {
                baseY = GetRowY(direction, bottomLines.Count, plate, row, plateDisHor, baseY, 0, true, topY, bottomY);
            }
            for (int j = 0; j < bottomLines.Count; j++)
            {
                rowY = GetRowY(direction, bottomLines.Count, plate, row, plateDisHor, baseY, j, false, topY, bottomY);
                Point start = new Point(bottomLines[j].Point1.X, rowY, 0);
                Point end = new Point(bottomLines[j].Point2.X, rowY, 0);
                rowLines.Add(new LineSegment(start, end));
            }
            rows.Add(rowLines);
        }

        // Every row holds one segment per column, which SortRowsByY relies on when it indexes rows
        // by column.
        rows = SortRowsByY(rows);
        return cutLines;
    }

    /// <summary>
    /// Returns floor(height / effective plate height). Directions 0 to 3 use heightMax. Directions
    /// 4 to 7 subtract their stagger deltas from heightMax. Any other direction gives 0. Example:
    /// height 2700, heightMax 1200 and direction 0 give 2.
    /// </summary>
    private int GetRowCount(Plates plate, double height, int direction)
    {
        int count;
        if (direction == 0 || direction == 1 || direction == 2 || direction == 3)
        {
            count = (int)(height / plate.heightMax);
        }
        else if (direction == 5 || direction == 4)
        {
            count = (int)(height / (plate.heightMax - plate.delta1));
        }
        else if (direction == 6)
        {
            count = (int)(height / (plate.heightMax - (plate.delta2 + plate.delta3)));
        }
        else if (direction == 7)
        {
            count = (int)(height / (plate.heightMax - (plate.delta4 + plate.delta5 + plate.delta6)));
        }
        else
        {
            count = 0;
        }
        return count;
    }

    /// <summary>
    /// Exchanges segments in the same column slot j between rows, but only when the two segments
    /// span the same X range. The repeated all-pairs comparison leaves the segment with the highest
    /// Y in the first row. Example: two rows at Y 1200 and 2400 end in the order 2400, 1200.
    /// </summary>
    private List<List<LineSegment>> SortRowsByY(List<List<LineSegment>> rows)
    {
        if (rows.Count > 1)
        {
            for (int pass = 0; pass < rows.Count; pass++)
            {
                for (int i = 0; i < rows.Count; i++)
                {
                    for (int j = 0; j < rows[i].Count; j++)
                    {
                        for (int k = 0; k < rows.Count; k++)
                        {
                            if (pelnovel.Compare.EQ(rows[i][j].Point1.X, rows[k][j].Point1.X) && pelnovel.Compare.EQ(rows[i][j].Point2.X, rows[k][j].Point2.X) && pelnovel.Compare.LT(rows[k][j].Point1.Y, rows[i][j].Point1.Y))
                            {
                                LineSegment temporarySegment = new LineSegment(rows[k][j].Point1, rows[k][j].Point2);
                                rows[k][j] = new LineSegment(rows[i][j].Point1, rows[i][j].Point2);
                                rows[i][j] = new LineSegment(temporarySegment.Point1, temporarySegment.Point2);
                            }
                        }
                    }
                }
            }
        }
        return rows;
    }

    /// <summary>
    /// With isBase set, returns the next row base. Directions 1 and 3 step down from topY by
    /// heightMax + gap per row; the others step up from bottomY. Without isBase, a staggering
    /// direction gives some columns, chosen by index modulo 2, 3 or 4, their own height, and other
    /// columns keep the base. Example for direction 0 with heightMax 1200 and plateDisHor 10: row 0
    /// gives 1205, row 1 gives 2415.
    /// </summary>
    private double GetRowY(int direction, int lineCount, Plates plate, int row, double gap, double y, int index, bool isBase, double topY, double bottomY)
    {
        if (direction == 1)
        {
            if (isBase)
            {
                if (row == 0)
                {
                    y = topY;
                }
                y -= plate.heightMax + gap;
            }
        }
        else if (direction == 3)
        {
            if (isBase)
            {
                if (row == 0)
                {
                    y = topY;
                }
                y -= plate.heightMax + gap;
            }
            else if (index % 2 != 0)
            {
                y = bottomY + (plate.heightMax + gap) * (row + 1);
            }
        }
        else if (isBase)
        {
            if (row == 0)
            {
                y = bottomY;
            }
            y += plate.heightMax + gap;
        }
        else if (direction == 2)
        {
            if (index % 2 != 0)
            {
                y = topY - (plate.heightMax + gap) * (row + 1);
            }
        }
        else if (direction == 5)
        {
            if (index % 2 == 0)
            {
                y = bottomY + (plate.heightMax + gap) * (row + 1) - plate.delta1;
            }
        }
        else if (direction == 4)
        {
            if (index % 2 == 1)
            {
                y = bottomY + (plate.heightMax + gap) * (row + 1) - plate.delta1;
            }
        }
        else if (direction == 6)
        {
            if (index % 3 == 0)
            {
                y = bottomY + (plate.heightMax + gap) * (row + 1);
            }
            else if (index % 3 == 1)
            {
                y = bottomY + (plate.heightMax + gap) * (row + 1) - plate.delta2;
            }
            else if (index % 3 == 2)
            {
                y = bottomY + (plate.heightMax + gap) * (row + 1) - plate.delta2 - plate.delta3;
            }
        }
        else if (direction == 7)
        {
            if (index % 4 == 0)
            {
                y = bottomY + (plate.heightMax + gap) * (row + 1);
            }
            else if (index % 4 == 1)
            {
                y = bottomY + (plate.heightMax + gap) * (row + 1) - plate.delta4;
            }
            else if (index % 4 == 2)
            {
                y = bottomY + (plate.heightMax + gap) * (row + 1) - plate.delta4 - plate.delta5;
            }
            else if (index % 4 == 3)
            {
                y = bottomY + (plate.heightMax + gap) * (row + 1) - plate.delta4 - plate.delta5 - plate.delta6;
            }
        }

        // Every result is clamped into the range from bottomY to topY.
        if (pelnovel.Compare.GT(y, topY))
        {
            y = topY;
        }
        if (pelnovel.Compare.LT(y, bottomY))
        {
            y = bottomY;
        }
        return y;
    }

    /// <summary>
    /// Walks count steps for each distance group j, placing each cut at current.X + distance, with
    /// the distance negated when walking from the end. current then moves on by distance + spacing.
    /// Example: from X 50 with distance 1200 and spacing 10, the cut goes at 1250 and the next walk
    /// starts at 1260. endPoint and endLinePoint report the final walk position and the X of the
    /// last drawn cut.
    /// </summary>
    private void PlaceCutLines(List<Polygon> polygons, List<LineSegment> cutLines, Point current, Point lastPoint, PlateDistances plateDistances, double spacing, ref Point endPoint, ref Point endLinePoint, ref List<LineSegment> bottomLines, bool fromEnd, Point limit, string profileName, int side, int layerIndex, double minDistance, bool forceCut)
    {
        List<List<int>> plateCounts = fromEnd ? plateDistances.endPlateCounts : plateDistances.startPlateCounts;
        List<List<double>> distances = fromEnd ? plateDistances.endDistances : plateDistances.startDistances;

        for (int j = 0; j < plateCounts.Count; j++)
        {
            // Counts and distances are indexed per layer, so every group list needs an entry at
            // layerIndex.
            int count = plateCounts[j][layerIndex];
            double distance = distances[j][layerIndex];
            if (fromEnd)
                distance *= -1;

            for (int k = 0; k < count; k++)
            {
                Point lower = new Point(current.X + distance, current.Y - 50000, 0);
                Point upper = new Point(current.X + distance, current.Y + 50000, 0);

                current = new Point(current.X + distance + spacing, current.Y, 0);

                if (fromEnd)
                {
                    if (pelnovel.Compare.LT(lower.X, limit.X))
                    {
                        lower.X = limit.X;
                        upper.X = limit.X;
                        current.X = limit.X;
                        // Passing the limit clamps the cut to limit.X, and setting count to 0 ends
                        // this group after this step.
                        count = 0;
                    }
                }
                else if (pelnovel.Compare.GT(lower.X, limit.X))
                {
                    lower.X = limit.X;
                    upper.X = limit.X;
                    current.X = limit.X;
                    count = 0;
                }

                // A cut is drawn if forceCut is set, if it belongs to a group after the first, or
                // if its distance reaches minDistance while bottomPlate is set.
                if (forceCut || j > 0 || pelnovel.Compare.GE(Math.Abs(distance), minDistance) && bottomPlate)
                {
                    if (pelnovel.Compare.NE(lower.X, lastPoint.X))
                    {
                        if (fromEnd)
                        {
                            // The bottom span always runs from lower X to higher X, so from the
                            // end it starts at the new cut.
                            bottomLines.Add(new LineSegment(new Point(lower.X, current.Y, 0), lastPoint));
                        }
                        else
                        {
                            bottomLines.Add(new LineSegment(lastPoint, new Point(lower.X, current.Y, 0)));
                        }
                    }
                    // lastPoint keeps its Y and Z, and only its X follows the cut. CutVerticalLine
                    // appends to cutLines and returns the same list.
                    lastPoint = new Point(lower.X, lastPoint.Y, lastPoint.Z);
                    cutLines = CutVerticalLine(polygons, new LineSegment(lower, upper), cutLines, profileName, side);
                }
            }
        }

        endPoint = current;
        endLinePoint = lastPoint;
    }

    /// <summary>
    /// Side 1 shifts both points by −dimension[1] in X and swaps them. Side 2 only shifts them. Any
    /// other positive side reports true without moving the points. Zero or negative sides report
    /// false.
    /// </summary>
    private bool OffsetByProfile(string profileName, int side, ref Point start, ref Point end)
    {
        List<double> profileDimensions = PlasterWall.GetProfileData(profileName);
        bool offset = false;
        Vector vec1 = new Vector(profileDimensions[1], 0, 0);
        if (side > 0)
        {
            if (side == 1)
            {
                start = start - vec1;
                end = end - vec1;
                Point temp = new Point(start);
                start = new Point(end);
                end = temp;
            }
            else if (side == 2)
            {
                start = start - vec1;
                end = end - vec1;
            }
            offset = true;
        }
        return offset;
    }

    private List<Point> GetSortedEndPoints(List<LineSegment> lines)
    {
        List<Point> points = new List<Point>();
        foreach (LineSegment line in lines)
        {
            points.Add(line.Point1);
            points.Add(line.Point2);
        }
        points = SortPointsByY(points);
        return points;
    }

    /// <summary>
    /// Bubble-sorts by Y, with as many passes as there were points at the start. Two equal
    /// neighbours are both removed, so a point shared by two pieces disappears and the pieces join.
    /// Only neighbours are compared, so the cancelling depends on the sort having placed equal
    /// points side by side.
    /// </summary>
    private List<Point> SortPointsByY(List<Point> points)
    {
        for (int pass = 0; pass < points.Count; pass++)
        {
            for (int i = 0; i < points.Count - 1; i++)
            {
                if (points[i] == points[i + 1])
                {
                    points.RemoveAt(i + 1);
                    points.RemoveAt(i);
                    i--;
                }
                else if (pelnovel.Compare.GT(points[i].Y, points[i + 1].Y))
                {
                    Point temp = new Point(points[i]);
                    points[i] = new Point(points[i + 1]);
                    points[i + 1] = temp;
                }
            }
        }
        return points;
    }

    /// <summary>
    /// Stretches ov1 by 50000 each way and cuts it by po. When the first piece is not itself one of
    /// allSegments, ov1's endpoints are replaced in place by that piece, kept in ov1's direction.
    /// For a positive direction, forDepth1 is then ov1 shifted by profile dimension [1]: toward −X
    /// when ov1 runs downward, toward +X otherwise. ov2, when given, is handled the same way, but
    /// its copy always shifts toward −X.
    /// </summary>
    void GetSegment2(LineSegment ov1, LineSegment ov2, List<LineSegment> allSegments, Polygon po, int direction, string profileName, out LineSegment forDepth1, out LineSegment forDepth2)
    {
        List<double> profileDimensions = PlasterWall.GetProfileData(profileName);
        forDepth1 = new LineSegment();
        forDepth2 = new LineSegment();

        Vector vec1 = new Vector();
        {
            vec1.X = profileDimensions[1];
            vec1.Y = 0;
            vec1.Z = 0;
        }
        Vector vec2 = new Vector(ov1.Point2 - ov1.Point1);
        vec2.Normalize(50000);
        LineSegment t = new LineSegment(ov1.Point1 - (Point)vec2, ov1.Point2 + (Point)vec2);
        List<LineSegment> lineSegments = pelnovel.Geo.CutLineByPolygon2D(t, po, true, false);
        if (lineSegments.Count > 0 && search(allSegments, lineSegments[0].Point1, lineSegments[0].Point2))
        {
            if (compareDirections(ov1.Point2 - ov1.Point1, lineSegments[0].Point2 - lineSegments[0].Point1))
            {
                ov1.Point1 = lineSegments[0].Point1;
                ov1.Point2 = lineSegments[0].Point2;
            }
            else
            {
                ov1.Point1 = lineSegments[0].Point2;
                ov1.Point2 = lineSegments[0].Point1;
            }

            // With direction 0 or below, the segment is still stretched, but the depth copy stays
            // an empty LineSegment.
            if (direction > 0)
            {
                if (pelnovel.Compare.GT(ov1.Point1.Y, ov1.Point2.Y))
                {
                    Point temp1 = ov1.Point1 - (Point)vec1;
                    Point temp2 = ov1.Point2 - (Point)vec1;
                    forDepth1 = new LineSegment(temp1, temp2);
                }
                else
                {
                    Point temp1 = ov1.Point1 + (Point)vec1;
                    Point temp2 = ov1.Point2 + (Point)vec1;
                    forDepth1 = new LineSegment(temp1, temp2);
                }
            }
        }
        else
        {
            // When no usable piece is found, ov1 collapses onto its Point2 and no depth copy is
            // made.
            ov1.Point1 = ov1.Point2;
        }

        if (ov2 != null)
        {
            vec2 = new Vector(ov2.Point1 - ov2.Point2);
            vec2.Normalize(50000);
            t = new LineSegment(ov2.Point1 - (Point)vec2, ov2.Point2 + (Point)vec2);

            lineSegments = pelnovel.Geo.CutLineByPolygon2D(t, po, true, false);
            if (search(allSegments, lineSegments[0].Point1, lineSegments[0].Point2))
            {
                if (compareDirections(ov2.Point2 - ov2.Point1, lineSegments[0].Point2 - lineSegments[0].Point1))
                {
                    ov2.Point1 = lineSegments[0].Point1;
                    ov2.Point2 = lineSegments[0].Point2;
                }
                else
                {
                    ov2.Point1 = lineSegments[0].Point2;
                    ov2.Point2 = lineSegments[0].Point1;
                }

                if (direction > 0)
                {
                    Point temp1 = ov2.Point1 - (Point)vec1;
                    Point temp2 = ov2.Point2 - (Point)vec1;
                    forDepth2 = new LineSegment(temp1, temp2);
                }
            }
            else
            {
                ov2.Point1 = ov2.Point2;
            }
        }
    }

    /// <summary>
    /// True only when the two unit vectors match component by component within tolerance, so
    /// opposite directions give false.
    /// </summary>
    bool compareDirections(Point me, Point other)
    {
        Vector base1 = new Vector(me).GetNormal();
        Vector base2 = new Vector(other).GetNormal();
        if (pelnovel.Compare.EQ(base1.X, base2.X))
            if (pelnovel.Compare.EQ(base1.Y, base2.Y))
                if (pelnovel.Compare.EQ(base1.Z, base2.Z))
                {
                    return true;
                }
        return false;
    }

    /// <summary>
    /// Returns true when no segment matches the two points in either order, and false when a match
    /// exists.
    /// </summary>
    bool search(List<LineSegment> allSegments, Point point1, Point point2)
    {
        bool returns = true;
        foreach (LineSegment ls in allSegments)
        {
            if ((ls.Point1 == point1 && ls.Point2 == point2) || (ls.Point1 == point2 && ls.Point2 == point1))
            {
                returns = false;
                break;
            }
        }

        return returns;
    }

    /// <summary>
    /// Marks an edge i+1 as a corner segment when edges i and i+2 have the same X sign, edge i is
    /// mostly horizontal and edge i+1 is mostly vertical. Edge i+1 must also not intersect any
    /// segment already found. The marked edge is stretched and depth-copied through GetSegment2 and
    /// then added to foundSegments, so later edges are tested against it.
    /// </summary>
    private void AddCornerSegments(List<LineSegment> foundSegments, List<LineSegment> control, Polygon polydon, int direction, string profileName, ref List<LineSegment> lineSegmentsForDepth)
    {
        for (int i = 0; i < control.Count; i++)
        {
            if (foundSegments.Contains(control[i]))
                continue;

            int afterNext = i + 2 >= control.Count ? i + 2 - control.Count : i + 2;
            int next = i + 1 >= control.Count ? i + 1 - control.Count : i + 1;
            Vector vec1 = new Vector(control[i].Point2 - control[i].Point1);
            Vector vec2 = new Vector(control[next].Point2 - control[next].Point1);
            Vector vec3 = new Vector(control[afterNext].Point2 - control[afterNext].Point1);
            if (((pelnovel.Compare.GT(vec1.X, 0) && pelnovel.Compare.GT(vec3.X, 0)) || (pelnovel.Compare.LT(vec1.X, 0) && pelnovel.Compare.LT(vec3.X, 0)))
                && pelnovel.Compare.GT(Math.Abs(vec1.X), Math.Abs(vec1.Y))
                && pelnovel.Compare.LT(Math.Abs(vec2.X), Math.Abs(vec2.Y))
                && IsFreeOfIntersections(control[next], foundSegments))
            {
                LineSegment forDepth = new LineSegment();
                GetSegment2(control[next], null, control, polydon, direction, profileName, out forDepth, out forDepth);
                foundSegments.Add(control[next]);
                lineSegmentsForDepth.Add(forDepth);
            }
        }
    }

    /// <summary>
    /// Returns false for a line already in the list, or for one the segment intersection reports
    /// crossing any listed line. The result list is shared across the loop because only the bool
    /// return is used.
    /// </summary>
    private bool IsFreeOfIntersections(LineSegment line, List<LineSegment> lines)
    {
        bool isFree = true;
        List<Point> result = new List<Point>();
        if (lines.Contains(line))
            return false;

        foreach (LineSegment other in lines)
        {
            if (pelnovel.Intersect.IntersectLineSegmentToLineSegment3D(other, line, ref result))
            {
                isFree = false;
                break;
            }
        }
        return isFree;
    }

    //Here the function sort lines from Polygon so they can be used to create control lines.
    private List<LineSegment> GetSegments(Polygon polydon)
    {
        List<LineSegment> orgSegments = new List<LineSegment>();

        // Clockwise outlines keep the point order for each edge. Otherwise each edge runs from the
        // next point back to the current one, so the edges chain in reverse list order.
        bool clockwise = isClockwise(polydon);

        for (int i = 0; i < polydon.Points.Count; i++)
        {
            int nextNum = (i + 1) == polydon.Points.Count ? 0 : (i + 1);
            LineSegment org;

            if (clockwise)
            {
                org = new LineSegment((polydon.Points[i] as Point), polydon.Points[nextNum] as Point);
            }
            else
            {
                org = new LineSegment((polydon.Points[nextNum] as Point), polydon.Points[i] as Point);
            }

            orgSegments.Add(org);
        }
        return (orgSegments);
    }

    //Here it's check if polygon points are located in clocwise order.
    private bool isClockwise(Polygon polydon)
    {
        // The search starts from 0, so only points with Y above 0 can become the top point. On a
        // tie, the first such point is kept.
        bool value = false;
        double LargestX = 0;
        Point LargestPoint = new Point();

        foreach (Point point in polydon.Points)
        {
            if (pelnovel.Compare.GT(point.Y, LargestX))
            {
                LargestX = point.Y;
                LargestPoint = point;
            }
        }

        int selIndex = polydon.Points.IndexOf(LargestPoint);

        // Selected Point Indexu mainīgie, tiek iegūts next un previous indekss.
        int nextIndex, previousIndex;
        {
            nextIndex = (selIndex + 1) == polydon.Points.Count ? 0 : selIndex + 1;
            previousIndex = (selIndex - 1) < 0 ? (polydon.Points.Count - 1) : selIndex - 1;
        }

        // Ielikti next un previous punkti mainīgajos
        Point nextPoint = polydon.Points[nextIndex] as Point;
        Point previousPoint = polydon.Points[previousIndex] as Point;

        // Clockwise is reported when the next point lies further toward +X than the top point, or
        // level with it while the previous point lies toward −X. Example:
        // (0,0),(0,3000),(5000,3000),(5000,0) picks index 1, and the next point's X of 5000 gives
        // true.
        if (pelnovel.Compare.GT(nextPoint.X, LargestPoint.X))
            value = true;
        else if (pelnovel.Compare.EQ(nextPoint.X, LargestPoint.X))
        {
            if (pelnovel.Compare.GT(LargestPoint.X, previousPoint.X))
                value = true;
        }

        return value;
    }

    /// <summary>
    /// Sends each non-zero layer's line groups to the front or back list. Layers pair up as 0/3,
    /// 1/4 and 2/5, and platesOrder 1 swaps the members of each pair. sides[0..2] holds one code
    /// per pair: 0 sends the first member to the front, 1 sends the second member to the back, and
    /// 2 does both. Other codes send neither.
    /// </summary>
    public void MergeSideSegments(List<List<List<LineSegment>>> layerLines, int[] plateLayers, int[] sides, int platesOrder, ref List<List<LineSegment>> frontLines, ref List<List<LineSegment>> backLines)
    {
        int topSide = 0;
        int leftSide = 1;
        int frontSide = 2;
        int bottomSide = 3;
        int rightSide = 4;
        int backSide = 5;
        if (platesOrder == 1)
        {
            topSide = 3;
            leftSide = 4;
            frontSide = 5;
            bottomSide = 0;
            rightSide = 1;
            backSide = 2;
        }

        for (int i = 0; i < layerLines.Count; i++)
        {
            // Zero layers are skipped before any routing, so their entries are never read.
            if (plateLayers[i] == 0)
                continue;

            if (i == topSide || i == bottomSide)
            {
                if (i == topSide && (sides[0] == 0 || sides[0] == 2))
                {
                    frontLines.AddRange(layerLines[i]);
                    continue;
                }
                if (i == bottomSide && (sides[0] == 1 || sides[0] == 2))
                {
                    backLines.AddRange(layerLines[i]);
                }
                continue;
            }
            if (i == leftSide || i == rightSide)
            {
                if (i == leftSide && (sides[1] == 0 || sides[1] == 2))
                {
                    frontLines.AddRange(layerLines[i]);
                    continue;
                }
                if (i == rightSide && (sides[1] == 1 || sides[1] == 2))
                {
                    backLines.AddRange(layerLines[i]);
                }
                continue;
            }
            if (i == frontSide || i == backSide)
            {
                if (i == frontSide && (sides[2] == 0 || sides[2] == 2))
                {
                    frontLines.AddRange(layerLines[i]);
                    continue;
                }
                if (i == backSide && (sides[2] == 1 || sides[2] == 2))
                {
                    backLines.AddRange(layerLines[i]);
                }
            }
        }
    }

    /// <summary>
    /// Only lines[0] is used. It is cut by polygons[0], and each piece is then cut by each further
    /// polygon. A piece split into two or more is replaced by its parts at the end of the list. The
    /// index steps back so that the item shifted into its slot is checked next. The result is
    /// sorted by Point1.X.
    /// </summary>
    public List<LineSegment> CutLinesByPolygons(List<LineSegment> lines, List<Polygon> polygons)
    {
        lines = pelnovel.Geo.CutLineByPolygon2D(lines[0], polygons[0], true, false);
        for (int i = 0; i < lines.Count; i++)
        {
            for (int j = 1; j < polygons.Count; j++)
            {
                List<LineSegment> pieces = pelnovel.Geo.CutLineByPolygon2D(lines[i], polygons[j], false, false);
                if (pieces.Count > 1)
                {
                    lines.RemoveAt(i);
                    i--;
                    lines.AddRange(pieces);
                    break;
                }
            }
        }
        lines.Sort((first, second) => first.Point1.X.CompareTo(second.Point1.X));
        return lines;
    }
}
