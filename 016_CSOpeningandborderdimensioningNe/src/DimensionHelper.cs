/*
 * Helpers for grouping segments and for 2D geometry. AddToGroup puts a segment into the first
 * existing group with equal distances, the same kind, a parallel direction and a crossing base or
 * offset line; otherwise it starts a new group. LinesIntersect supplies that crossing test, and
 * PointAlongLine places a point part of the way between two points.
 */
using System;
using System.Collections.Generic;

using Tekla.Structures.Drawing;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

using pelnovel;
using Constants = CS_Opening_and_border_dimensioning_Net_m061.Constants;
using Line = Tekla.Structures.Geometry3d.Line;

static class DimensionHelper
{
    public static void AddToGroup(DimensionSegment extremes, Constants.dimensionType type, ref List<DimensionGroup> assembly)
    { 
        bool createdNewRule = false;

		for (int i = 0; i < assembly.Count; i++)
        {
            DimensionGroup dim = assembly[i];

            if (extremes.HasSameDistances(dim.GetDistances()))
                if (type == dim.GetDimensionKind() && PolygonTools.AreParallel(extremes.GetDirection(), dim.GetDirection()))
				    if (DimensionHelper.LinesIntersect(extremes.GetBaseLine(), dim.GetFirstLine()) || DimensionHelper.LinesIntersect(extremes.GetOffsetLine(), dim.GetSecondLine()))
                    {
                        assembly[i].AddSegment(extremes);
                        createdNewRule = true;

                        // Setting i to Count ends the search, so a segment joins at most one
                        // group.
                        i = assembly.Count; //to exit the cycle
                    }
        }

        //if the rule not exist: create new
        if (!createdNewRule)
        {
            DimensionGroup dimNew = new DimensionGroup(extremes, type);
            assembly.Add(dimNew);
        }
    }

    public static Boolean LinesIntersect(Line line1, Line line2)
    {
        bool found = false;

        List<Point> intPoints = new List<Point>();
        // line1 is treated as unbounded; line2 is cut down to the segment from its origin to
        // origin plus direction.
        Boolean interseted = Intersect.IntersectLineToLineSegment2D(line1, new LineSegment(line2.Origin, line2.Origin + line2.Direction), ref intPoints);

        // Runs at most once. It returns true only when the call reports at least two points and
        // the first two differ in 2D, so a single crossing point gives false.
        while (interseted)
        {
            int count1 = intPoints.Count;
            int index = 1;

            while (count1 > index)
            {
                if (!Geo.CompareTwoPoints2D(intPoints[0], intPoints[1]))
                {
                    found = true;
                    break;
                }

                index++;
            }

            break;
        }

            return found;
    }

    public static Point PointAlongLine(Point pointOnPoly, Point pointToDirect, double dist)
    {
        // dist is a fraction of the gap between the two points: 0 gives pointOnPoly, 1 gives
        // pointToDirect. From (0,0) toward (10,0) with 0.25, the result is (2.5,0).
        double modDist = Distance.PointToPoint(pointOnPoly, pointToDirect);

        Vector tempLineDir = new Vector(pointToDirect - pointOnPoly);
        tempLineDir.Normalize();
        return new Point(pointOnPoly + (tempLineDir * (modDist * dist)));
    }
}
