/*
 * Static helpers draw temporary graphics in the Tekla model view through GraphicsDrawer: line
 * segments, text labels, the three axes of a coordinate system, closed polygon outlines and filled
 * polygons. The many overloads funnel into a few base methods, and each drawing call makes its own
 * GraphicsDrawer. Lines default to red, and the plane overloads without colours use red lines and
 * blue text. Filled polygons reach a non-public GraphicsDrawer method through reflection, and any
 * failure there becomes a false result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;

namespace pelnovel
{
    public static class UI
    {
        public static bool DrawFilledPolygon(Polygon polygon, Color color, bool doubleSided = true)
        {
            return DrawFilledPolygon(Geo.ConvertPolygon(polygon), color, doubleSided);
        }
        public static bool DrawFilledPolygon(List<Point> polygon, Color color, bool doubleSided = true)
        {
            bool result = false;
            try
            {
                // Looks up the non-public instance method by name; if it is not found, dynMethod
                // is null, Invoke throws, and the catch below returns false.
                MethodInfo dynMethod = typeof(GraphicsDrawer).GetMethod("DrawFilledPolygon", BindingFlags.NonPublic | BindingFlags.Instance);
                GraphicsDrawer gd = new GraphicsDrawer();
                // The points are copied into a new ArrayList, the argument type the call is given,
                // so reversing it below leaves the caller's list unchanged.
                ArrayList a = new ArrayList(polygon.ToList());
                result = (bool)dynMethod.Invoke(gd, new object[] { a, color });
                if (doubleSided)
                {
                    // The second call gets the same points in reverse order, and the result is
                    // true only if both calls returned true.
                    a.Reverse();
                    result = result && (bool)dynMethod.Invoke(gd, new object[] { a, color });
                }
            }
            catch (Exception Exc)
            {
                // The exception is discarded; any failure, including a return value that is not a
                // bool, yields false.
                Exc.ToString();
                result = false;
            }
            return result;
        }
        
        public static void DrawLine(Point p1, Point p2, string comment1, string comment2)
        {
            // Both endpoints are labelled first, then the segment between them is drawn in red.
            DrawPoint(p1, comment1);
            DrawPoint(p2, comment2);
            DrawLine(p1, p2, red);
        }

        public static void DrawLine(Point p1, Point p2, Color textColor)
        {
            GraphicsDrawer gd = new GraphicsDrawer();
            gd.DrawLineSegment(p1, p2, textColor);
        }

        public static void DrawLine(LineSegment lineSegment)
        {
            DrawLine(lineSegment.Point1, lineSegment.Point2, red);
        }

        public static void DrawLine(LineSegment lineSegment, string text)
        {
            GraphicsDrawer gd = new GraphicsDrawer();
            DrawLine(lineSegment.Point1, lineSegment.Point2, red);
            // The text goes at the midpoint of the segment, with a leading space to set it off
            // from the line.
            gd.DrawText(Geo.GetCenterPoint3D(lineSegment.Point1, lineSegment.Point2), " " + text, red);
        }

        public static void DrawLine(Point p1, Point p2)
        {
            DrawLine(p1, p2, red);
        }

        public static void DrawPlane(CoordinateSystem planeCoord, Color lineColor, Color textColor, string comment)
        {
            Vector AxisDir;
            // The cross product of X and Y gives the third axis, perpendicular to both.
            AxisDir = planeCoord.AxisX.Cross(planeCoord.AxisY);

            // Normalize rescales each vector itself to length 1500, so the AxisX and AxisY of the
            // passed coordinate system are changed too.
            AxisDir.Normalize(1500);
            planeCoord.AxisX.Normalize(1500);
            planeCoord.AxisY.Normalize(1500);

            GraphicsDrawer gd = new GraphicsDrawer();
            // Each axis end point is the origin plus the scaled axis vector, 1500 units away.
            Point tempEndPointX = new Point(planeCoord.Origin + (Point)planeCoord.AxisX);
            Point tempEndPointY = new Point(planeCoord.Origin + (Point)planeCoord.AxisY);
            Point tempEndPointZ = new Point(planeCoord.Origin + (Point)AxisDir);

            gd.DrawLineSegment(planeCoord.Origin, tempEndPointX, lineColor);
            gd.DrawLineSegment(planeCoord.Origin, tempEndPointY, lineColor);
            gd.DrawLineSegment(planeCoord.Origin, tempEndPointZ, lineColor);

            gd.DrawText(tempEndPointX, "x", textColor);
            gd.DrawText(tempEndPointY, "y", textColor);
            gd.DrawText(tempEndPointZ, "z", textColor);
            gd.DrawText(planeCoord.Origin, comment, textColor);
        }
        public static void DrawPlane(Color lineColor, Color textColor)
        {
            DrawPlane(new CoordinateSystem(), lineColor, textColor,string.Empty);
        }
        public static void DrawPlane(string comment)
        {
            DrawPlane(new CoordinateSystem(), red, blue, comment);
        }
        public static void DrawPlane(CoordinateSystem planeCoord)
        {
            DrawPlane(planeCoord, red, blue, string.Empty);
        }

        public static void DrawPlane()
        {
            DrawPlane(new CoordinateSystem(), red, blue, string.Empty);
        }

        public static void DrawPoint(Point point, string text)
        {
            DrawPoint(point, text, red);
        }

        public static void DrawPoint(Point point, string text, Color textColor)
        {
            GraphicsDrawer gd = new GraphicsDrawer();
            // The leading space shifts the text away from the point it labels.
            gd.DrawText(point, " " + text, textColor);
        }

        public enum DrawPolygonTextType
        {
            None,
            PointIndex,
            InputText,
            InputTextAndPointIndex,
        }

        
        /// <summary>
        /// Colour components run from 0 to 1.
        /// </summary>
        public static Color black = new Color(0, 0, 0);
        public static Color blue = new Color(0, 0, 1);
        public static Color green = new Color(0, 1, 0);
        public static Color Pink = new Color(1, 0, 1);
        public static Color purple = new Color(0.3, 0.1, 0.3);
        public static Color red = new Color(1, 0, 0);
        public static Color white = new Color(1, 1, 1);

        public static void DrawPolygon(Polygon polygon, Color color, DrawPolygonTextType type = DrawPolygonTextType.None, string inputText = "", double offsetX = 0.0, double offsetY = 0.0, double offsetZ = 0.0)
        {
            // Edges run from each point to the next, and the last point joins back to the first,
            // so three points draw edges 0-1, 1-2 and 2-0; an empty polygon draws nothing.
            ArrayList a = polygon.Points;
            for (int i = 0; i < a.Count; i++)
            {
                // The points are copied before the offsets are added, so the polygon itself is not
                // moved.
                Point p1 = new Point(a[i] as Point);
                bool isLast = i == a.Count - 1;
                Point p2;
                if (isLast)
                { p2 = new Point(a[0] as Point); }
                else
                { p2 = new Point(a[i + 1] as Point); }
                p1.X += offsetX;
                p1.Y += offsetY;
                p1.Z += offsetZ;
                p2.X += offsetX;
                p2.Y += offsetY;
                p2.Z += offsetZ;
                DrawLine(p1, p2, color);

                // The label sits at the start point of each edge, so every vertex is labelled
                // once; with input text A at index 2, the last option gives A - 2.
                switch (type)
                {
                    case DrawPolygonTextType.PointIndex:
                        DrawPoint(p1, i.ToString(), color);
                        break;
                    case DrawPolygonTextType.InputText:
                        DrawPoint(p1, inputText, color);
                        break;
                    case DrawPolygonTextType.InputTextAndPointIndex:
                        DrawPoint(p1, inputText + " - " + i, color);
                        break;
                    default:
                        break;
                }
            }
        }

        public static void DrawPolygon(List<Point> polygon, Color color, DrawPolygonTextType type = DrawPolygonTextType.None, string inputText = "", double offsetX = 0.0, double offsetY = 0.0, double offsetZ = 0.0)
        {
            DrawPolygon(Geo.ConvertPolygon(polygon),color,type,inputText,offsetX,offsetY,offsetZ);
        }
    }
}
