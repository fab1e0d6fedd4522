/*
 * Builds the points where a part's section meets a cutting location, for one end (start or end) of
 * a slab edge given as a point list. It first gets a section outline: it clips the optional face
 * polygon, intersects the part's fitted faces, or falls back to intersecting the raw solid. If a
 * section is found, its two lowest-sorted points either become one offset point or are replaced by
 * corner and intersection points taken from the ends of points and pairedPoints. Otherwise it
 * walks the end segments of points against the plane. The ref arguments carry state back to the
 * caller: cutPlane records any detected end cut, notFound clears when a point is found,
 * collectedPoints gathers corner points, and pointIndex is pushed to -1 or points.Count once an
 * end has been consumed.
 */
namespace CS_Filigree_slabs_on_beams_Net_m079
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Tekla.Structures.Model;
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures;
    using Tekla.Structures.Solid;
    using Tekla.Structures.Model.UI;
    using T3D = Tekla.Structures.Geometry3d;
	using Tekla.Structures.Plugins;
    using System.Runtime.ExceptionServices;

	public partial class CSFiligreeslabsonbeamsNetm079Plugin : PluginBase
    {
		private List<Point> ComputeSectionPoints(Part part, List<Point> points, List<Point> pairedPoints, List<Point> facePoints, GeometricPlane plane,
			bool fromStart, double offset, ref List<Point> collectedPoints, bool positiveDirection, ref bool notFound, ref int pointIndex, bool useContour, ref Constants.CutWithPlane cutPlane, bool addPointLast = false){
			List<Point> result = new List<Point>();
			bool checkContour=true;
			// The intersector is built over the class's model field and is used only when no face
			// polygon is supplied.
			pelnovel.Intersect.PlaneSolidIntersect intersector = new pelnovel.Intersect.PlaneSolidIntersect(model);
			List<List<Point>> sections = null;
			if (facePoints != null){
				List<Point> faceSection = SlabGeometry.ClipPolygonToPlane(facePoints, plane);
				if (faceSection.Count>0) {
					sections = new List<List<Point>>();
					sections.Add(faceSection);
				}
			}else{
				// The three points are the origin, the origin plus 100 in Z and the origin plus
				// 100 in Y, so the cut is always the plane X = plane.Origin.X whatever the plane's
				// normal is.
				sections = intersector.PlaneIntersectList(pelnovel.Intersect.GetPartFacesPoints(part, Tekla.Structures.Model.Solid.SolidCreationTypeEnum.FITTED), plane.Origin, new Point(plane.Origin + new Vector(0,0,100)), new Point(plane.Origin + new Vector(0,100,0)));
			}

			Point firstPoint = null, secondPoint = null;
			// This fallback runs when the faces gave nothing or the clipped face polygon was
			// empty, and only its first section is kept.
			if (sections == null || sections.Count <= 0){
				ArrayList solidSections = pelnovel.Intersect.IntersectAllFaces(part.GetSolid(), plane.Origin, new Point(plane.Origin + new Vector(0, 0, 100)),
					new Point(plane.Origin + new Vector(0, 100, 0)));
				if (solidSections.Count > 0){
					ArrayList firstSection = solidSections[0] as ArrayList;
					List<Point> sectionPoints=new List<Point>();
					for (int i=0;i<firstSection.Count;i++){
						sectionPoints.Add(firstSection[i] as Point);
					}
					if (sections == null){
						sections = new List<List<Point>>();
					}
					sections.Add(sectionPoints);
				}
			}
			// Only outlines with more than four points are filleted, so triangles and
			// quadrilaterals keep their raw vertices.
			if (sections!=null&&sections.Count>0&&sections[0].Count>4){
				sections[0]=PointUtils.FilletClosestPointToLine(sections[0]);
			}
			Constants.CutWithPlane cut=Constants.CutWithPlane.NoCut;
			if (sections != null && sections.Count > 0 && sections[0] != null && sections[0].Count > 1){
				List<Point> section=sections[0];
				// Sorting makes the first two entries the primary pair that all later choices rely
				// on, and it reorders the shared list in place.
				section.Sort(PointUtils.ComparePointsPrimary);
				firstPoint = section[0];
				secondPoint = section[1];
				checkContour=false;
				if (firstPoint != null && secondPoint != null){
					double y = firstPoint.Y;
					double z = firstPoint.Z;
					// A cut found here is written to the caller's cutPlane, but NoCut never
					// overwrites an earlier value.
					cut = SlabGeometry.testHPpointForXcut(firstPoint, points, false);
					if (cut != Constants.CutWithPlane.NoCut){
						cutPlane=cut;
					}
					if (useContour || cut != Constants.CutWithPlane.NoCut){
						Point pendingPoint=null;
						// A two-point section on a contour plate is treated as not found and
						// handed to the contour walk below.
						if (section.Count==2&&part is ContourPlate){
							checkContour = true;
						}else{
							bool indexReset=false;
							// An out-of-range pointIndex (the -1 or points.Count sentinel) skips
							// the corner point, so only the plane intersection is added.
							if (pointIndex>=0&&pointIndex<points.Count){
								// Inside this branch NoCut implies useContour, so the start end is
								// used for CutStartPlane or, with no cut, when fromStart is false.
								if (cut==Constants.CutWithPlane.CutStartPlane||(cut==Constants.CutWithPlane.NoCut&&((fromStart&&!useContour)||(useContour&&!fromStart)))){
									firstPoint = new Point(points[0]);
									secondPoint=new Point(points[1]);
								}else{
									firstPoint = new Point(points[points.Count - 1]);
									secondPoint = new Point(points[points.Count - 2]);
								}
								z = firstPoint.Z;
								y = firstPoint.Y;
								if (pelnovel.Compare.GT(secondPoint.Z, firstPoint.Z)){
									z = secondPoint.Z;
								}
								double x = firstPoint.X;
								if (secondPoint != null){
									// Example: with positiveDirection, first Y=0 and second Y=300,
									// the corner takes Y=300 and the second point's X, while Z
									// stays the higher of the two.
									if ((positiveDirection && pelnovel.Compare.GT(secondPoint.Y, y)) || (!positiveDirection && pelnovel.Compare.LT(secondPoint.Y, y))){
										y = secondPoint.Y;
										x = secondPoint.X;
									}
								}
								if (addPointLast){
									pendingPoint = new Point(x, y, z);
								} else{
									result.Add(new Point(x, y, z));
								}
								if (collectedPoints != null){
									collectedPoints.Add(new Point(x, y, z));
								}
								if (!useContour){
									// Reaching the cut at the end being processed marks that end
									// as consumed by moving pointIndex just outside the list.
									if ((cut == Constants.CutWithPlane.CutStartPlane & fromStart) || (cut == Constants.CutWithPlane.CutEndPlane && !fromStart)){
										indexReset = true;
										pointIndex = -1;
										if (!fromStart){
											pointIndex = points.Count;
										}
									}
								}
							}
							Point planePoint=null;
							if (cut == Constants.CutWithPlane.CutStartPlane || (cut == Constants.CutWithPlane.NoCut && ((fromStart && !useContour) || (useContour && !fromStart)))){
								planePoint = SlabGeometry.GetSegmentPlaneIntersection(points[0], pairedPoints[0], plane, fromStart);
								if (!useContour&&indexReset){
									pointIndex = -1;
								}
							}else{
								planePoint = SlabGeometry.GetSegmentPlaneIntersection(points[points.Count - 1], pairedPoints[pairedPoints.Count - 1], plane, fromStart);
								if (!useContour && indexReset){
									pointIndex = points.Count;
								}
							}
							if (planePoint != null){
								result.Add(planePoint);
							}
							if (addPointLast && pendingPoint!=null){
								result.Add(pendingPoint);
							}
						}
					} else{
						// Example: positive direction, Y values 100 and 250 and offset 20 give one
						// point at Y=230, pulled back from the far side by the offset.
						if (positiveDirection){
							if (pelnovel.Compare.GT(secondPoint.Y, firstPoint.Y)){
								y = secondPoint.Y;
								z = secondPoint.Z;
							}
							result.Add(new Point(firstPoint.X, y-offset, z));
						} else{
							if (pelnovel.Compare.LT(secondPoint.Y, firstPoint.Y)){
								y = secondPoint.Y;
								z = secondPoint.Z;
							}
							result.Add(new Point(firstPoint.X, y + offset, z));
						}
						notFound=false;
						if (collectedPoints!=null){
							collectedPoints.Add(result[0]);
						}
					}
				}
			}
			if (checkContour){
				Point outerFirst=null;
				Point outerSecond=null;
				if (points.Count<=1){
					return result;
				}
				// By default the start end is chosen when exactly one of fromStart and useContour
				// is true.
				bool startSide=((fromStart&&!useContour)||(useContour&&!fromStart));
				if ((!useDefaultProcedure && !useContour) || points.Count > 4){
					// Distances use only X, so the end nearer the plane wins. Example: ends at X=0
					// and X=5000 with origin X=1000 give 1000 against 4000, so startSide is true.
					startSide=pelnovel.Compare.LE(Math.Abs(Distance.PointToPoint(new Point(points[0].X,0),new Point(plane.Origin.X,0))),Math.Abs(Distance.PointToPoint(new Point(points[points.Count-1].X,0),new Point(plane.Origin.X,0))));
				}
				if (startSide){
					firstPoint=new Point(points[0]);
					secondPoint=new Point(points[1]);
				}else{
					firstPoint=new Point(points[points.Count-1]);
					secondPoint=new Point(points[points.Count-2]);
				}
				Point nextFirst =new Point(firstPoint);
				Point nextSecond =new Point(secondPoint);
				bool hasNext=false;
				if (points.Count>4){
					if (startSide){
						// With eight or more points the next pair inward is always used; with five
						// to seven it is used only if it is no farther from the end point than the
						// pair at Count-4.
						if(points.Count >= 8 || (points.Count < 8 && pelnovel.Compare.LE(Distance.PointToPoint(firstPoint, points[2]), Distance.PointToPoint(firstPoint, points[points.Count - 4])))){
							nextFirst = new Point(points[2]);
							nextSecond = new Point(points[3]);
							hasNext=true;
						}
					}else{
						if(points.Count >= 8 || (points.Count < 8 && pelnovel.Compare.LE(Distance.PointToPoint(firstPoint, points[points.Count - 3]), Distance.PointToPoint(firstPoint, points[2])))){
							nextFirst = new Point(points[points.Count-3]);
							nextSecond = new Point(points[points.Count-4]);
							hasNext=true;
						}
					}
				}
				Point intersection=SlabGeometry.GetSegmentPlaneIntersection(firstPoint,secondPoint,plane,fromStart);
				if (intersection != null){
					notFound=false;
					// An intersection at or beyond the end point in the travel direction replaces
					// it. Otherwise the end point lies outside the cut and is remembered as
					// outerFirst.
					if ((fromStart && pelnovel.Compare.LE(firstPoint.X, intersection.X)) || (!fromStart && pelnovel.Compare.GE(firstPoint.X, intersection.X))){
						firstPoint = intersection;
					} else{
						outerFirst = firstPoint;
					}
				}else{
					outerFirst=firstPoint;
				}
				if (hasNext){
					intersection = SlabGeometry.GetSegmentPlaneIntersection(nextFirst,nextSecond,plane,fromStart);
					if (intersection != null){
						notFound=false;
						if ((fromStart && pelnovel.Compare.LE(nextFirst.X, intersection.X)) || (!fromStart && pelnovel.Compare.GE(nextFirst.X, intersection.X))){
							secondPoint = intersection;
						} else{
							outerSecond = nextFirst;
						}
					} else{
						// With no intersection, the inner pair's first point stands in for
						// secondPoint, so later Z, X and Y choices compare the end point with that
						// vertex.
						outerSecond=nextFirst;
						secondPoint=nextFirst;
					}
				}
				double x=firstPoint.X;
				double y=firstPoint.Y;
				double z=firstPoint.Z;
				if (outerFirst==null&&outerSecond==null){
					// Both segments crossed the plane inside the edge, so while pointIndex is in
					// range one point is built from the higher Z, the X nearer the start end, and
					// the Y farther in the given direction.
					if ((fromStart&&pointIndex>=0)||(!fromStart&&pointIndex<points.Count)){
						if (pelnovel.Compare.GT(secondPoint.Z,firstPoint.Z)){
							z=secondPoint.Z;
						}
						if ((fromStart&&pelnovel.Compare.LT(secondPoint.X,firstPoint.X))||(!fromStart&&pelnovel.Compare.GT(secondPoint.X,firstPoint.X))){
							x=secondPoint.X;
						}
						if (positiveDirection){
							if (pelnovel.Compare.GT(secondPoint.Y,firstPoint.Y)){
								y=secondPoint.Y;
							}
							result.Add (new Point (x, y, z));
						}else{
							if (pelnovel.Compare.LT(secondPoint.Y,firstPoint.Y)){
								y=secondPoint.Y;
							}
							result.Add (new Point(x, y, z));
						}
						if (result.Count>0&&collectedPoints!=null){
							collectedPoints.Add(result[0]);
						}
						return result;
					}
					// With pointIndex already at a sentinel, only the crossing of the end segment
					// toward its paired point is returned, and the sentinel is set again.
					intersection=null;
					if (fromStart){
						intersection=SlabGeometry.GetSegmentPlaneIntersection(points[0],pairedPoints[0],plane,fromStart);
						pointIndex=-1;
					}else{
						intersection=SlabGeometry.GetSegmentPlaneIntersection(points[points.Count-1],pairedPoints[pairedPoints.Count-1],plane,fromStart);
						pointIndex=points.Count;
					}
					if (intersection!=null){
						result.Add(intersection);
					}
					return result;
				}
				Point pendingPoint=null;
				// The cut test here runs on the possibly replaced firstPoint, with true as its
				// last argument, unlike the section path.
				cut=SlabGeometry.testHPpointForXcut(firstPoint,points,true);
				if (cut!=Constants.CutWithPlane.NoCut){
					cutPlane=cut;
				}
				if (outerFirst!=null||outerSecond!=null){
					if ((fromStart&&pointIndex>=0)||((!fromStart)&&pointIndex<points.Count)){
						if (outerFirst==null){
							outerFirst=firstPoint;
						}
						if (outerSecond==null){
							outerSecond=secondPoint;
						}
						if (cut!=Constants.CutWithPlane.NoCut){
							z = outerFirst.Z;
							if (outerSecond != null && pelnovel.Compare.GT(outerSecond.Z, outerFirst.Z)){
								z = outerSecond.Z;
							}
							y = outerFirst.Y;
							x = outerFirst.X;
							if (outerSecond!=null){
								if((positiveDirection && pelnovel.Compare.GT(outerSecond.Y, y)) || (!positiveDirection && pelnovel.Compare.LT(outerSecond.Y, y))){
									y = outerSecond.Y;
									x = outerSecond.X;
								}
							}
							if (addPointLast){
								pendingPoint = new Point(x, y, z);
							}else{
								result.Add(new Point(x, y, z));
							}
							if (collectedPoints!=null){
								collectedPoints.Add(new Point(x, y, z));
							}
							// Under useDefaultProcedure the end is marked consumed on any cut;
							// otherwise only when the cut matches the end being processed.
							if (useDefaultProcedure || (!useDefaultProcedure && ((cut == Constants.CutWithPlane.CutStartPlane & fromStart) || (cut == Constants.CutWithPlane.CutEndPlane && !fromStart)))){
								pointIndex=-1;
								if (!fromStart){
									pointIndex=points.Count;
								}
							}
						}
					}
				}
				if (outerFirst!=null||outerSecond!=null){
					intersection=null;
					// CutEndPlane and NoCut both take the last end segment here.
					if (cut==Constants.CutWithPlane.CutStartPlane){
						intersection=SlabGeometry.GetSegmentPlaneIntersection(points[0],pairedPoints[0],plane,fromStart);
						if (fromStart){
							pointIndex=-1;
						}
					}else{
						intersection=SlabGeometry.GetSegmentPlaneIntersection(points[points.Count-1],pairedPoints[pairedPoints.Count-1],plane,fromStart);
						if (!fromStart){
							pointIndex=points.Count;
						}
					}
					if (intersection!=null){
						result.Add(intersection);
					}
				}
				// With addPointLast the corner point goes after the plane intersection instead of
				// before it.
				if (addPointLast && pendingPoint!=null){
					result.Add(pendingPoint);
				}
				// When the nearer end differs from the requested one on a longer list, pointIndex
				// restarts at 0 instead of a sentinel.
				if (points.Count>4&&fromStart!=startSide){
					pointIndex=0;
				}
			}
			return result;
		}
    }
}
