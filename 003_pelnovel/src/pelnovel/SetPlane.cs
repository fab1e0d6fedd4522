using System.Collections;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace pelnovel
{
    /// <summary>
    /// Sets the model's work plane and carries registered points and model objects along: at each
    /// Begin and End the registered points are converted in place into the new plane and the
    /// registered objects are selected again, so that they read in it. Planes nest like a stack,
    /// also across instances: End returns to the plane that was current before its Begin. A point
    /// registered while a plane is current counts as given in that plane.
    /// </summary>
    public class SetPlane
    {
        private readonly WorkPlaneHandler workPlaneHandler;
        private readonly List<Point> points = new List<Point>();
        private readonly List<ModelObject> modelObjects = new List<ModelObject>();
        private readonly Stack<TransformationPlane> previousPlanes = new Stack<TransformationPlane>();

        public SetPlane(Tekla.Structures.Model.Model model)
        {
            workPlaneHandler = model.GetWorkPlaneHandler();
        }

        public void AddModelObjects(params ModelObject[] objects)
        {
            modelObjects.AddRange(objects);
        }

        /// <summary>Each point object is registered once, so that it is not converted twice.</summary>
        public void AddPoints(params Point[] newPoints)
        {
            foreach (Point point in newPoints)
            {
                if (!points.Exists(registered => ReferenceEquals(registered, point)))
                {
                    points.Add(point);
                }
            }
        }

        public void AddList(List<Point> list)
        {
            AddPoints(list.ToArray());
        }

        public void AddList(ArrayList list)
        {
            AddArrayList(list);
        }

        /// <summary>Points, or ArrayLists of points at any depth.</summary>
        public void AddArrayList(ArrayList list)
        {
            foreach (object item in list)
            {
                if (item is ArrayList)
                {
                    AddArrayList((ArrayList)item);
                }
                else
                {
                    AddPoints((Point)item);
                }
            }
        }

        public void AddPolygons(params Polygon[] polygons)
        {
            foreach (Polygon polygon in polygons)
            {
                AddArrayList(polygon.Points);
            }
        }

        public void AddLineSegment(params LineSegment[] lineSegments)
        {
            foreach (LineSegment lineSegment in lineSegments)
            {
                AddPoints(lineSegment.Point1, lineSegment.Point2);
            }
        }

        public void Add(params ModelObject[] objects)
        {
            AddModelObjects(objects);
        }

        public void Add(params Point[] newPoints)
        {
            AddPoints(newPoints);
        }

        public void Add(List<Point> list)
        {
            AddList(list);
        }

        public void Add(List<Part> parts)
        {
            AddModelObjects(parts.ToArray());
        }

        public void Add(List<List<Point>> lists)
        {
            lists.ForEach(AddList);
        }

        public void Add(ArrayList list)
        {
            AddArrayList(list);
        }

        public void Begin(CoordinateSystem coordinateSystem)
        {
            Begin(coordinateSystem.Origin, coordinateSystem.AxisX, coordinateSystem.AxisY);
        }

        /// <summary>The arguments are read in the current plane, before any registered point is converted.</summary>
        public void Begin(Point origin, Vector axisX, Vector axisY)
        {
            TransformationPlane current = workPlaneHandler.GetCurrentTransformationPlane();
            TransformationPlane plane = new TransformationPlane(Transform(current.TransformationMatrixToGlobal, origin, axisX, axisY));
            previousPlanes.Push(current);
            Change(plane);
        }

        public void End()
        {
            Change(previousPlanes.Pop());
        }

        /// <summary>Drops the registered points, so that End leaves them as they are.</summary>
        public void RemoveAllPoints()
        {
            points.Clear();
        }

        /// <summary>The coordinate system given by origin and axes, converted by the matrix.</summary>
        internal static CoordinateSystem Transform(Matrix matrix, Point origin, Vector axisX, Vector axisY)
        {
            Point newOrigin = matrix.Transform(origin);
            return new CoordinateSystem(newOrigin, new Vector(matrix.Transform(origin + axisX) - newOrigin), new Vector(matrix.Transform(origin + axisY) - newOrigin));
        }

        private void Change(TransformationPlane plane)
        {
            Matrix matrix = workPlaneHandler.GetCurrentTransformationPlane().TransformationMatrixToGlobal * plane.TransformationMatrixToLocal;
            foreach (Point point in points)
            {
                Point converted = matrix.Transform(point);
                point.X = converted.X;
                point.Y = converted.Y;
                point.Z = converted.Z;
            }
            workPlaneHandler.SetCurrentTransformationPlane(plane);
            foreach (ModelObject modelObject in modelObjects)
            {
                modelObject.Select();
            }
        }
    }
}
