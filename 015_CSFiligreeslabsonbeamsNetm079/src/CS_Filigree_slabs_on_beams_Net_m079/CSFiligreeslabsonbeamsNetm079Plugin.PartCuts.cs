/*
 * Builds temporary cutting bodies from cutout parts or their outlines, inserts each into the
 * model, adds a BOOLEAN_CUT from it to every part found in its bounding box whose ID is in a given
 * list, and then deletes the temporary body. The offset applied to a cutout's outline comes from
 * the settings: its class is checked against three class groups in turn, and the first matching
 * group supplies its offset list. Geometry work for a part is wrapped between Begin and End calls
 * on a pelnovel SetPlane, with the part and any created geometry added to it. BuildBaseOutlines
 * returns one point list per part, and CreateOffsetPlates reads those lists index by index
 * alongside the same parts list. ProjectPointsOntoEdges is independent and moves contour points
 * that lie on the positive side of a plane onto edge lines or onto that plane.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Dialog;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Point = Tekla.Structures.Geometry3d.Point;

namespace CS_Filigree_slabs_on_beams_Net_m079
{
	public partial class CSFiligreeslabsonbeamsNetm079Plugin : PluginBase
	{
	    /// <summary>
	    /// Returns a new list with the same count and order as ContourPoints; each point whose
	    /// distance to the plane, scaled by 1000, compares greater than zero is moved, and every
	    /// other point is copied unchanged.
	    /// </summary>
	    List<Point> ProjectPointsOntoEdges(List<Point> ContourPoints, GeometricPlane plane, Line lineX, Line lineY)
	    {
	        var returnList = new List<Point>();

            for (int i = 0; i < ContourPoints.Count; i++)
	        {
	            var bPointIsUnderPlane = pelnovel.Compare.GT(Distance.PointToPlane(ContourPoints[i], plane) * 1000, 0);


	            if(bPointIsUnderPlane)
	            {
	                Point newPoint;

	                // With both lines given, the point goes onto the line it is nearer to; for
	                // example, 50 from lineX and 20 from lineY projects it onto lineY.
	                if (lineX != null && lineY != null)
	                {
	                    if (pelnovel.Compare.GT(Distance.PointToLine(ContourPoints[i], lineX), Distance.PointToLine(ContourPoints[i], lineY)))
	                    {
	                        newPoint = Projection.PointToLine(ContourPoints[i], lineY);
	                    }
	                    else
	                    {
	                        newPoint = Projection.PointToLine(ContourPoints[i], lineX);
	                    }
	                }
	                else
	                {
	                    // With no line given, the projection onto the plane is the result.
	                    bool calculateWithPlane = true;
	                    newPoint = Projection.PointToPlane(ContourPoints[i], plane);

	                    // With one line, the projection onto that line is kept only when its X
	                    // equals the original X; for example, X 1000 staying 1000 keeps it, while
	                    // 1000 becoming 1200 falls back to the plane projection.
	                    if (lineX != null)
	                    {
	                        newPoint = Projection.PointToLine(ContourPoints[i], lineX);
	                        calculateWithPlane = pelnovel.Compare.NE(newPoint.X, ContourPoints[i].X);
	                    }
	                    else if (lineY != null)
	                    {
	                        newPoint = Projection.PointToLine(ContourPoints[i], lineY);
	                        calculateWithPlane = pelnovel.Compare.NE(newPoint.X, ContourPoints[i].X);
	                    }


	                    if (calculateWithPlane)
	                    {
	                        newPoint = Projection.PointToPlane(ContourPoints[i], plane);
	                    }
	                }

                    // Points near excludedPointsA or boundaryPoints override all of the above:
                    // they are projected onto the plane and then given back their original X, so
                    // only Y and Z can change.
                    if (SlabGeometry.IsNearContour(excludedPointsA, ContourPoints[i]) || SlabGeometry.IsNearContour(boundaryPoints, ContourPoints[i]))
	                {
	                    newPoint = Projection.PointToPlane(ContourPoints[i], plane);
	                    newPoint.X = ContourPoints[i].X;
	                }
	                // A new Point is added so the returned list holds separate instances from the
	                // projection results.
	                returnList.Add(new Point(newPoint));
	            }
                else
	            {
	                returnList.Add(new Point(ContourPoints[i]));
	            }
	        }
	        return returnList;
	    }
	    /// <summary>
	    /// For each part, builds an operative body, cuts the listed parts that fall inside its
	    /// bounding box, and deletes the body; each part is handled on its own, so there is one
	    /// operative per part.
	    /// </summary>
	    private void CreateSlabsFromParts(List<Part> contourPlates, List<List<Point>> ipl, List<int> parts)
	    {
            foreach (var s in contourPlates)
            {
                // Offset stays 0 when the class is in no group or the matching group's offset list
                // is empty; group 1 is checked before 2 and 3, so a class in several groups takes
                // the first.
                var thickness = 0.0;
                if (settings.CutoutClass1.Contains(s.Class))
                {
                    if (settings.CutoutOffset1.Count > 0)
                    {
                        thickness = settings.CutoutOffset1[0];
                    }
                }
                else if (settings.CutoutClass2.Contains(s.Class))
                {
                    if (settings.CutoutOffset2.Count > 0)
                    {
                        thickness = settings.CutoutOffset2[0];
                    }
                }
                else if (settings.CutoutClass3.Contains(s.Class))
                {
                    if (settings.CutoutOffset3.Count > 0)
                    {
                        thickness = settings.CutoutOffset3[0];
                    }
                }

                Part current_part = null;
                Solid solid;

                // Only contour plates with a nonzero offset are rebuilt here; a contour plate with
                // offset 0 goes to the copy branch at the end.
                if (pelnovel.Compare.NZ(thickness) && s is ContourPlate)
                {
                    var part = s as ContourPlate;
                    var sp = new pelnovel.SetPlane(model);
                    sp.Add(part);
                    sp.Begin(part.GetCoordinateSystem());

                    // Height is the rounded Z extent of the plate's solid in its own coordinate
                    // system; for example, min Z -100 and max Z 100 give 200.
                    var height = Math.Round(Distance.PointToPoint(new Point(0, 0, (part.GetSolid()).MinimumPoint.Z), new Point(0, 0, (part.GetSolid()).MaximumPoint.Z)));


                    var contourPoints = new List<Point>();
                    foreach (Point pp in part.Contour.ContourPoints)
                    {
                        contourPoints.Add(pp);
                    }

                    // If the offset returns no polygon, the unchanged contour points are used
                    // instead.
                    var test = pelnovel.PolygonOperation.ReduseSizePolygon(contourPoints, thickness);

                    var c = new ContourPlate();


                    Vector vec;

                    // FRONT and BEHIND plates shift the new contour up or down by half the height,
                    // and any other depth leaves it in place; the new plate itself always uses
                    // MIDDLE depth.
                    switch (part.Position.Depth)
                    {
                        case Position.DepthEnum.FRONT:
                            vec = new Vector(0, 0, height / 2);
                            break;
                        case Position.DepthEnum.BEHIND:
                            vec = new Vector(0, 0, -height / 2);
                            break;
                        default:
                            vec = new Vector();
                            break;
                    }

                    if (test.Count > 0)
                    {
                        foreach (Point point in test[0].Points)
                        {
                            c.AddContourPoint(new ContourPoint(point + vec, null));
                        }
                    }
                    else
                    {
                        foreach (Point point in contourPoints)
                        {
                            c.AddContourPoint(new ContourPoint(point + vec, null));
                        }
                    }

                    // The profile number is the height plus 200, so a height of 200 gives 400.
                    var t = height + 200;
                    c.Profile.ProfileString = ResourceStrings.LookupString(25170) + t;

                    c.Finish = part.Finish;
                    c.Material.MaterialString = part.Material.MaterialString;
                    c.Position.Depth = Position.DepthEnum.MIDDLE;

                    current_part = c;
                    current_part.Insert();
                    current_part.Select();


                    // End runs after Insert and Select, and the solid is read afterwards to supply
                    // the bounding box for the object search.
                    sp.End();

                    solid = current_part.GetSolid();

                    current_part.Class = ResourceStrings.LookupString(25169);
                }
                else if (s is Beam)
                {
                    var sp = new pelnovel.SetPlane(model);
                    var beam = s as Beam;
                    sp.Add(beam);

                    var global = beam.GetCoordinateSystem();

                    sp.Begin(global);
                     // This point is added to the plane before End, and the vector from it to the
                     // beam origin then serves as the second axis of the working plane.
                     var insbBeamCope = new Point(0, 0, 100);
                    sp.Add(insbBeamCope);
                    sp.End();


                    var v = new Vector(global.Origin - insbBeamCope);

                    // When axis X is mostly vertical, with its Z part larger than both X and Y,
                    // AxisY spans the plane instead; for example, AxisX (0, 0, 1) selects AxisY.
                    if (pelnovel.Compare.LT(Math.Abs(global.AxisX.X), Math.Abs(global.AxisX.Z)) &&
                        pelnovel.Compare.LT(Math.Abs(global.AxisX.Y), Math.Abs(global.AxisX.Z)))
                    {
                        sp.Begin(global.Origin, global.AxisY, v);
                    }
                    else
                    {
                        sp.Begin(global.Origin, global.AxisX, v);
                    }

                    solid = beam.GetSolid();
                    var dMax = solid.MaximumPoint;
                    var dMin = solid.MinimumPoint;
                    var height = Math.Round(Distance.PointToPoint(new Point(0, 0, dMin.Z), new Point(0, 0, dMax.Z)));

                    var pplh = new pelnovel.Intersect.PlaneSolidIntersect(model);
                    var faceList = pelnovel.Intersect.GetPartFacesPoints(beam, Solid.SolidCreationTypeEnum.FITTED);
                    // Section plane lies 10 above the solid's minimum Z, spanned by X and Y
                    // offsets of 100 from that point.
                    var p0H = new Point(dMin.X, dMin.Y, dMin.Z + 10);
                    var iplH = pplh.PlaneIntersectList(faceList, p0H, p0H + new Point(100, 0), p0H + new Point(0, 100));
                    var c = new ContourPlate();

                    List<Polygon> polygon_list = new List<Polygon>();

                    if (iplH.Count > 0)
                    {
                        // The first section is flattened to minimum Z before the offset; this
                        // changes the points in iplH in place.
                        iplH[0].ForEach(i => i.Z = dMin.Z);
                        polygon_list = pelnovel.PolygonOperation.ReduseSizePolygon(iplH[0], thickness);
                    }

                    // If there is no section or the offset yields nothing, the bounding-box
                    // rectangle at minimum Z is used, offset if possible and otherwise as it is,
                    // so polygon_list always has an entry at index 0 below.
                    if (polygon_list.Count < 1 || iplH.Count < 1)
                    {
                        var cPoints = new List<Point>();
                        cPoints.Add(new Point(dMin));
                        cPoints.Add(new Point(dMin.X, dMax.Y, dMin.Z));
                        cPoints.Add(new Point(dMax.X, dMax.Y, dMin.Z));
                        cPoints.Add(new Point(dMax.X, dMin.Y, dMin.Z));

                        polygon_list = pelnovel.PolygonOperation.ReduseSizePolygon(cPoints, thickness);
                        if (polygon_list.Count < 1)
                        {
                            polygon_list.Add(new Polygon());
                            cPoints.ForEach(i => polygon_list[0].Points.Add(new Point(i)));
                        }
                    }

                    // The contour is lifted by half the height, and the profile number is again
                    // height plus 200.
                    var vec = new Vector(0, 0, height/2);

                    foreach (Point point in polygon_list[0].Points)
                    {
                        c.AddContourPoint(new ContourPoint(point + vec, null));
                    }

                    var t = height + 200;

                    c.Profile.ProfileString = ResourceStrings.LookupString(25170) + t;
                    c.Position.Depth = Position.DepthEnum.MIDDLE;
                    c.Material.MaterialString = ResourceStrings.LookupString(25160);

                    current_part = c;
                    current_part.Insert();
                    current_part.Select();

                    sp.End();

                    solid = current_part.GetSolid();
                    current_part.Class = ResourceStrings.LookupString(25169);
                }
                else
                {
                    // Any other part, such as a contour plate with offset 0, is copied, and the
                    // copy itself becomes the operative body.
                    current_part = pelnovel.Model.CopyPart(s);
                    current_part.Select();
                    
                    solid = current_part.GetSolid();
                }

                // Only objects that are Parts and whose ID is in parts get a cut, and each of them
                // gets one BOOLEAN_CUT from the current operative.
                var selectBox = model.GetModelObjectSelector().GetObjectsByBoundingBox(solid.MinimumPoint,
                    solid.MaximumPoint);

                while (selectBox.MoveNext())
                {
                    var newPart = selectBox.Current as Part;

                    if (newPart != null && parts.Contains(newPart.Identifier.ID))
                    {
                        var bp = new BooleanPart
                        {
                            Father = newPart,
                            Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT
                        };
                        bp.SetOperativePart(current_part);
                        bp.Insert();
                    }
                }

                // The operative is deleted only after every cut has been inserted.
                current_part.Delete();
            }
        }
	    /// <summary>
	    /// For each cutout part, finds listed target parts in its bounding box and cuts each one
	    /// with plates made from sections of the cutout in the target's own XY plane; the offset
	    /// value is chosen by class in the same way as elsewhere in this class.
	    /// </summary>
	    private void CutPartsWithPlaneSections(List<Part> contourPlates, List<int> parts)
	    {
            for (var i = 0; i < contourPlates.Count; i++)
            {
                var thickness = 0.0;
                if (settings.CutoutClass1.Contains(contourPlates[i].Class))
                {
                    if (settings.CutoutOffset1.Count > 0)
                    {
                        thickness = settings.CutoutOffset1[0];
                    }
                }
                else if (settings.CutoutClass2.Contains(contourPlates[i].Class))
                {
                    if (settings.CutoutOffset2.Count > 0)
                    {
                        thickness = settings.CutoutOffset2[0];
                    }
                }
                else if (settings.CutoutClass3.Contains(contourPlates[i].Class))
                {
                    if (settings.CutoutOffset3.Count > 0)
                    {
                        thickness = settings.CutoutOffset3[0];
                    }
                }

                var solid = contourPlates[i].GetSolid();

                var pplh = new pelnovel.Intersect.PlaneSolidIntersect(model);
                var faceList = pelnovel.Intersect.GetPartFacesPoints(contourPlates[i], Solid.SolidCreationTypeEnum.FITTED);


                var selectBox =
                    model.GetModelObjectSelector().GetObjectsByBoundingBox(solid.MinimumPoint, solid.MaximumPoint);


                while (selectBox.MoveNext())
                {
                    var partToCut = selectBox.Current as Part;

                    if( !(partToCut  != null  && parts.Contains(partToCut.Identifier.ID)))
                        continue;


                    // The target's plane origin is moved to its first contour point, or to the
                    // start point for a beam, so the section follows the target's position.
                    var partToCutCs = partToCut.GetCoordinateSystem();

                    if (partToCut is ContourPlate)
                    {
                        partToCutCs.Origin = (partToCut as ContourPlate).Contour.ContourPoints[0] as Point;
                    }
                    else
                    {
                        partToCutCs.Origin = (partToCut as Beam).StartPoint;
                    }

                    // Sections are taken 10 below that origin, parallel to the target's axes X and
                    // Y.
                    var pr0 = new Point(partToCutCs.Origin.X, partToCutCs.Origin.Y, partToCutCs.Origin.Z - 10);

                    var pplhCs =
                        pplh.PlaneIntersectList(faceList, pr0, pr0 + partToCutCs.AxisX, pr0 + partToCutCs.AxisY);

                    pelnovel.UI.DrawPlane(partToCutCs);


                    if (pplhCs.Count > 0)
                    {
                        var sp = new pelnovel.SetPlane(model);
                        sp.Add(partToCut);
                        sp.Add(pplhCs);
                        sp.Begin(partToCutCs);

                        pelnovel.UI.DrawPlane();


                        // Each section gives one plate of thickness SlabProfileThickness after the
                        // offset; a section whose offset returns nothing is skipped, so the target
                        // can receive fewer cuts than there are sections.
                        for (var j = 0; j < pplhCs.Count; j++)
                        {
                            var testPolygons = pelnovel.PolygonOperation.ReduseSizePolygon(pplhCs[j], thickness);
                            if (testPolygons.Count < 1)
                            {
                                continue;
                            }
                            var c = new ContourPlate();

                            foreach (Point point in testPolygons[0].Points)
                            {
                                c.AddContourPoint(new ContourPoint(point, null));
                            }

                            c.Profile.ProfileString = ResourceStrings.LookupString(25170) + settings.SlabProfileThickness;
                            c.Position.Depth = Position.DepthEnum.MIDDLE;
                            c.Material.MaterialString = ResourceStrings.LookupString(25160);

                            // Each plate is inserted, used for one cut on the target, and deleted
                            // straight away.
                            c.Insert();
                            c.Class = ResourceStrings.LookupString(25169);

                            var bPart = new BooleanPart
                            {
                                Father = partToCut,
                                Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT
                            };
                            bPart.SetOperativePart(c);

                            bPart.Insert();
                            c.Delete();
                        }

                        sp.End();
                    }
                    else
                    {
                        // With no section, a copy of the whole cutout part cuts the target, and
                        // that copy is then deleted.
                        var newPart = pelnovel.Model.CopyPart(contourPlates[i]);
                        newPart.Select();


                        var bPart = new BooleanPart
                        {
                            Father = partToCut,
                            Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT
                        };
                        bPart.SetOperativePart(newPart);

                        bPart.Insert();
                        newPart.Delete();
                    }
                }
            }
        }
	    /// <summary>
	    /// Returns one outline per part, in the same order; a part for which MakeBaseOutline gives
	    /// no polygon yields an empty list, so indexes stay aligned with parts.
	    /// </summary>
	    private List<List<Point>> BuildBaseOutlines(List<Part> parts, double height)
	    {
            var planes = new pelnovel.SetPlane(model);
            var osa = pelnovel.Extensions.Extensions.GetGlobal(model);


            planes.Add(parts);
            // Outlines are built with all parts in the model's global system, which comes from
            // GetGlobal.
            planes.Begin(osa);
            List<List<Point>> listPoints = new List<List<Point>>();



            for (var i = 0; i < parts.Count; i++)
            {
                var polygons = BasePolygonCreator.MakeBaseOutline(parts[i]);
                var pits = new List<Point>();

                if (polygons.Count > 0)
                {
                        // Only the first polygon's contour is used, and each coordinate goes
                        // through Geo.Msu with argument 2.
                        polygons[0].Contour.ForEach(j => pits.Add(
                            new Point(pelnovel.Geo.Msu(j.X, 2),
                                        pelnovel.Geo.Msu(j.Y, 2),
                                        pelnovel.Geo.Msu(j.Z, 2))));

                }

                listPoints.Add(pits);
                
                
            }

            // The point lists are added to the plane before End, and Z is raised by height only
            // after End.
            planes.Add(listPoints);
            planes.End();

            for (var i = 0; i < listPoints.Count; i++)
            {
                listPoints[i].ForEach(j => j.Z += height);
            }

            return listPoints;
	    }
	    /// <summary>
	    /// listPoints must hold at least parts.Count entries, such as the result of
	    /// BuildBaseOutlines, because entry j is read for part j; thickness sets the plate profile,
	    /// while the class-based offset shapes the outline.
	    /// </summary>
	    private void CreateOffsetPlates(List<Part> parts, List<List<Point>> listPoints, List<int> parts1, double thickness)
	    {
	        for (var j = 0; j < parts.Count; j++)
	        {
	            var thickness1 = 0.0;
	            var polygonList = new List<double>();
	            if (settings.CutoutClass1.Contains(parts[j].Class))
	            {
	                if (settings.CutoutOffset1.Count > 0)
	                {
	                    thickness1 = settings.CutoutOffset1[0];
	                    polygonList = settings.CutoutOffset1;
	                }
	            }
	            else if (settings.CutoutClass2.Contains(parts[j].Class))
	            {
	                if (settings.CutoutOffset2.Count > 0)
	                {
	                    thickness1 = settings.CutoutOffset2[0];
	                    polygonList = settings.CutoutOffset2;
	                }
	            }
	            else if (settings.CutoutClass3.Contains(parts[j].Class))
	            {
	                if (settings.CutoutOffset3.Count > 0)
	                {
	                    thickness1 = settings.CutoutOffset3[0];
	                    polygonList = settings.CutoutOffset3;
	                }
	            }

                var polygon = pelnovel.Geo.ConvertPolygon(listPoints[j]);

                // With more than one offset value, PolygonOffset receives the whole list;
                // otherwise only the first value is used, and 0 is used when the class matches no
                // group.
                if (polygonList.Count>1)
                {
                    var polygon1 = pelnovel.Geo.ConvertPolygon(listPoints[j]);
                    pelnovel.PolygonOperation.PolygonOffset(polygon1, polygonList, false, true);
                    // An offset result is accepted only if it keeps at least 3 points; otherwise
                    // the outline is used as it was converted.
                    if (polygon1 != null && polygon1.Points.Count > 2)
                    {
                        polygon = polygon1;
                    }
                }
                else
                {
                    var testPolygons = pelnovel.PolygonOperation.ReduseSizePolygon(listPoints[j], thickness1);
                    if (testPolygons != null && testPolygons.Count > 0 && testPolygons[0].Points.Count > 2)
                    {
                        polygon = testPolygons[0];
                    }
                }

                var c = new ContourPlate();
	            foreach (Point point in polygon.Points)
	            {
	                c.AddContourPoint(new ContourPoint(point, null));
	            }

	            c.Profile.ProfileString = ResourceStrings.LookupString(25170) + thickness;
	            c.Position.Depth = Position.DepthEnum.MIDDLE;
	            c.Material.MaterialString = ResourceStrings.LookupString(25160);

	            c.Insert();
	            c.Class = ResourceStrings.LookupString(25169);

	            var solid = c.GetSolid();

	            var selectBox =
	                model.GetModelObjectSelector()
	                    .GetObjectsByBoundingBox(solid.MinimumPoint, solid.MaximumPoint);

	            // Every listed part in the plate's bounding box gets a BOOLEAN_CUT, and the plate
	            // is deleted after all those cuts are inserted.
	            while (selectBox.MoveNext())
	            {
	                var newPart = selectBox.Current as Part;

	                if (newPart != null && parts1.Contains(newPart.Identifier.ID))
	                {
	                    var bp = new BooleanPart
	                    {
	                        Father = newPart,
	                        Type = BooleanPart.BooleanTypeEnum.BOOLEAN_CUT
	                    };
	                    bp.SetOperativePart(c);
	                    bp.Insert();
	                }
	            }

	            c.Delete();
	        }
	    }
    }
}
