// Stand-in for the Tekla Structures host: the cross sections of profiles, parametric ones from
// their text (PL/FL/BL t*w, h*w, PIPE/D/ROD d, I h-b-tw-tf) and named ones from Catalogs/profiles.txt.
// A section is given as loops (outer first, holes after) of points with X across and Y up.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    internal static class ProfileShape
    {
        private const int CircleSegments = 24;

        private static Dictionary<string, string[]> catalog;

        internal static Dictionary<string, string[]> Catalog
        {
            get
            {
                if (catalog == null)
                {
                    catalog = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase);
                    using (var stream = typeof(ProfileShape).Assembly.GetManifestResourceStream("profiles.txt"))
                    using (var reader = new StreamReader(stream))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            var fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (fields.Length > 1 && !fields[0].StartsWith("#"))
                            {
                                catalog[fields[0]] = fields.Skip(1).ToArray();
                            }
                        }
                    }
                }
                return catalog;
            }
        }

        /// <summary>The numbers of a profile text, e.g. 20 and 300 of "PL20*300".</summary>
        internal static double[] Numbers(string profile)
        {
            return Regex.Matches(profile ?? string.Empty, @"\d+(\.\d+)?")
                .Cast<Match>()
                .Select(m => double.Parse(m.Value, CultureInfo.InvariantCulture))
                .ToArray();
        }

        /// <summary>Thickness of a plate profile such as "PL20" or "200".</summary>
        internal static double PlateThickness(string profile)
        {
            var numbers = Numbers(profile);
            return numbers.Length > 0 ? numbers[0] : 0.0;
        }

        internal static List<List<Point>> Section(string profile)
        {
            string[] entry;
            string text = (profile ?? string.Empty).Trim();
            if (Catalog.TryGetValue(text, out entry))
            {
                var values = entry.Skip(1).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                switch (entry[0])
                {
                    case "I":
                        return Loops(IShape(values[0], values[1], values[2], values[3]));
                    case "U":
                        return Loops(Centered(new[] { 0, 0, values[1], 0, values[1], values[3], values[2], values[3], values[2], values[0] - values[3], values[1], values[0] - values[3], values[1], values[0], 0, values[0] }));
                    case "L":
                        return Loops(Centered(new[] { 0, 0, values[1], 0, values[1], values[2], values[2], values[2], values[2], values[0], 0, values[0] }));
                    case "RHS":
                        return new List<List<Point>> { Rectangle(values[0], values[1]), Rectangle(values[0] - 2 * values[2], values[1] - 2 * values[2]) };
                    case "CHS":
                        return new List<List<Point>> { Circle(values[0] / 2), Circle(values[0] / 2 - values[1]) };
                }
            }

            var numbers = Numbers(text);
            string prefix = Regex.Match(text, @"^[A-Za-z_]*").Value.ToUpperInvariant();
            if (numbers.Length == 0)
            {
                return Loops(Rectangle(1, 1));
            }
            if (prefix == "PIPE" && numbers.Length > 1)
            {
                return new List<List<Point>> { Circle(numbers[0] / 2), Circle(numbers[0] / 2 - numbers[1]) };
            }
            if (prefix == "D" || prefix == "ROD" || prefix == "PIPE")
            {
                return Loops(Circle(numbers[0] / 2));
            }
            if (prefix == "I" && numbers.Length > 3)
            {
                return Loops(IShape(numbers[0], numbers[1], numbers[2], numbers[3]));
            }
            if (prefix == "PL" || prefix == "FL" || prefix == "BL" || prefix == "PLT")
            {
                // Thickness first: the plate lies across the height direction.
                return Loops(Rectangle(numbers[0], numbers.Length > 1 ? numbers[1] : numbers[0]));
            }
            return Loops(Rectangle(numbers[0], numbers.Length > 1 ? numbers[1] : numbers[0]));
        }

        private static List<List<Point>> Loops(List<Point> outer)
        {
            return new List<List<Point>> { outer };
        }

        private static List<Point> Rectangle(double height, double width)
        {
            return Centered(new[] { 0, 0, width, 0, width, height, 0, height });
        }

        private static List<Point> IShape(double h, double b, double tw, double tf)
        {
            double web = (b - tw) / 2;
            return Centered(new[]
            {
                0, 0, b, 0, b, tf, web + tw, tf, web + tw, h - tf, b, h - tf, b, h, 0, h, 0, h - tf, web, h - tf, web, tf, 0, tf,
            });
        }

        private static List<Point> Circle(double radius)
        {
            var points = new List<Point>();
            for (int i = 0; i < CircleSegments; i++)
            {
                double angle = 2 * Math.PI * i / CircleSegments;
                points.Add(new Point(radius * Math.Cos(angle), radius * Math.Sin(angle)));
            }
            return points;
        }

        private static List<Point> Centered(double[] coordinates)
        {
            var points = new List<Point>();
            for (int i = 0; i + 1 < coordinates.Length; i += 2)
            {
                points.Add(new Point(coordinates[i], coordinates[i + 1]));
            }
            double x = (points.Min(p => p.X) + points.Max(p => p.X)) / 2;
            double y = (points.Min(p => p.Y) + points.Max(p => p.Y)) / 2;
            return points.Select(p => new Point(p.X - x, p.Y - y)).ToList();
        }

        /// <summary>
        /// The faces of a prism: the section around the line from start to end, its up direction
        /// along "up". Outer loops are turned counter-clockwise and holes clockwise, so that every
        /// face's loop winds around its outward normal.
        /// </summary>
        internal static List<List<List<Point>>> Prism(List<List<Point>> section, Point start, Point end, Vector up)
        {
            var side = Vector.Cross(up, new Vector(end - start)).GetNormal();
            section = section.Select((loop, index) => Area(loop) > 0 == (index == 0) ? loop : Enumerable.Reverse(loop).ToList()).ToList();
            var faces = new List<List<List<Point>>>();
            Func<Point, Point, Point> place = (origin, p) => origin + side * p.X + up * p.Y;
            faces.Add(section.Select(loop => loop.Select(p => place(start, p)).Reverse().ToList()).ToList());
            faces.Add(section.Select(loop => loop.Select(p => place(end, p)).ToList()).ToList());
            foreach (var loop in section)
            {
                for (int i = 0; i < loop.Count; i++)
                {
                    var a = loop[i];
                    var b = loop[(i + 1) % loop.Count];
                    faces.Add(new List<List<Point>> { new List<Point> { place(start, a), place(start, b), place(end, b), place(end, a) } });
                }
            }
            return faces;
        }

        private static double Area(List<Point> loop)
        {
            double area = 0;
            for (int i = 0; i < loop.Count; i++)
            {
                var a = loop[i];
                var b = loop[(i + 1) % loop.Count];
                area += a.X * b.Y - b.X * a.Y;
            }
            return area / 2;
        }
    }
}
