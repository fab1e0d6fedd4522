// Stand-in for the Tekla Structures host: the cross sections of profiles, parametric ones from
// their text (PL/FL/BL t*b, h*b, PIPE d*t, D/ROD d, I h-b-s-t, U h*b*t) and named ones from Catalogs/profiles.txt.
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

        private static Dictionary<string, KeyValuePair<string, Dictionary<string, double>>> catalog;

        /// <summary>The named profiles: shape and symbol values by name.</summary>
        internal static Dictionary<string, KeyValuePair<string, Dictionary<string, double>>> Catalog
        {
            get
            {
                if (catalog == null)
                {
                    catalog = new Dictionary<string, KeyValuePair<string, Dictionary<string, double>>>(StringComparer.OrdinalIgnoreCase);
                    using (var stream = typeof(ProfileShape).Assembly.GetManifestResourceStream("profiles.txt"))
                    using (var reader = new StreamReader(stream))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            var fields = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                            if (fields.Length > 2 && !fields[0].StartsWith("#"))
                            {
                                var values = fields.Skip(2).Select(f => f.Split('=')).ToDictionary(f => f[0], f => double.Parse(f[1], CultureInfo.InvariantCulture));
                                catalog[fields[0]] = new KeyValuePair<string, Dictionary<string, double>>(fields[1], values);
                            }
                        }
                    }
                }
                return catalog;
            }
        }

        /// <summary>
        /// The symbols of a parametric profile: PL/FL/BL t*b, PIPE d*t, D/ROD d, I h-b-s-t, else h*b.
        /// Null when the text has no numbers.
        /// </summary>
        internal static Dictionary<string, double> Parameters(string profile)
        {
            var numbers = Numbers(profile);
            if (numbers.Length == 0)
            {
                return null;
            }
            string prefix = Regex.Match(profile.Trim(), @"^[A-Za-z_]*").Value.ToUpperInvariant();
            string[] symbols = prefix == "PL" || prefix == "FL" || prefix == "BL" || prefix == "PLT" ? new[] { "t", "b" }
                : prefix == "PIPE" ? new[] { "d", "t" }
                : prefix == "D" || prefix == "ROD" ? new[] { "d" }
                : prefix == "I" ? new[] { "h", "b", "s", "t" }
                : prefix == "U" ? new[] { "h", "b", "t" }
                : new[] { "h", "b" };
            var values = new Dictionary<string, double>();
            for (int i = 0; i < symbols.Length && i < numbers.Length; i++)
            {
                values[symbols[i]] = numbers[i];
            }
            return values;
        }

        /// <summary>The numbers of a profile text, e.g. 20 and 300 of "PL20*300".</summary>
        private static double[] Numbers(string profile)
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
            KeyValuePair<string, Dictionary<string, double>> entry;
            string text = (profile ?? string.Empty).Trim();
            string shape;
            Dictionary<string, double> v;
            if (Catalog.TryGetValue(text, out entry))
            {
                shape = entry.Key;
                v = entry.Value;
            }
            else
            {
                v = Parameters(text);
                if (v == null)
                {
                    return Loops(Rectangle(1, 1));
                }
                string prefix = Regex.Match(text, @"^[A-Za-z_]*").Value.ToUpperInvariant();
                shape = v.ContainsKey("d") ? (v.ContainsKey("t") ? "CHS" : "D") : prefix == "I" && v.Count == 4 ? "I" : prefix == "U" && v.Count == 3 ? "U" : v.ContainsKey("t") ? "PL" : "RECT";
                if (shape == "U")
                {
                    // A parametric channel has one thickness for web and flanges.
                    v["s"] = v["t"];
                }
            }
            switch (shape)
            {
                case "I":
                    return Loops(IShape(v["h"], v["b"], v["s"], v["t"]));
                case "U":
                    return Loops(Centered(new[] { 0, 0, v["b"], 0, v["b"], v["t"], v["s"], v["t"], v["s"], v["h"] - v["t"], v["b"], v["h"] - v["t"], v["b"], v["h"], 0, v["h"] }));
                case "C":
                    // Cold-formed C with edge folds c: the web on the +X side (the part's -z side),
                    // the edge folds on the other.
                    return Loops(Centered(new[] { 0, 0, v["b"], 0, v["b"], v["h"], 0, v["h"], 0, v["h"] - v["c"], v["t"], v["h"] - v["c"], v["t"], v["h"] - v["t"], v["b"] - v["t"], v["h"] - v["t"], v["b"] - v["t"], v["t"], v["t"], v["t"], v["t"], v["c"], 0, v["c"] }));
                case "L":
                    return Loops(Centered(new[] { 0, 0, v["b"], 0, v["b"], v["t"], v["t"], v["t"], v["t"], v["h"], 0, v["h"] }));
                case "RHS":
                    return new List<List<Point>> { Rectangle(v["h"], v["b"]), Rectangle(v["h"] - 2 * v["t"], v["b"] - 2 * v["t"]) };
                case "CHS":
                    return new List<List<Point>> { Circle(v["d"] / 2), Circle(v["d"] / 2 - v["t"]) };
                case "D":
                    return Loops(Circle(v["d"] / 2));
                case "PL":
                    // Thickness first: the plate lies across the height direction.
                    return Loops(Rectangle(v["t"], v.ContainsKey("b") ? v["b"] : v["t"]));
                default:
                    return Loops(Rectangle(v["h"], v.ContainsKey("b") ? v["b"] : v["h"]));
            }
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
