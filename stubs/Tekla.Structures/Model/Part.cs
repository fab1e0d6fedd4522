// Stand-in for the Tekla Structures API: a part with its profile, material and position.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class Part : ModelObject
    {
        public enum CastUnitTypeEnum
        {
            PRECAST,
            CAST_IN_PLACE
        }

        protected Part()
        {
            Name = string.Empty;
            Class = string.Empty;
            Finish = string.Empty;
            Profile = new Profile();
            Material = new Material();
            Position = new Position();
            PartNumber = new NumberingSeries();
            AssemblyNumber = new NumberingSeries();
        }

        public string Name { get; set; }

        public string Class { get; set; }

        public string Finish { get; set; }

        public Profile Profile { get; set; }

        public Material Material { get; set; }

        public Position Position { get; set; }

        public NumberingSeries PartNumber { get; set; }

        public NumberingSeries AssemblyNumber { get; set; }

        /// <summary>The part's assembly; a part that has none gets one with itself as main part.</summary>
        public Assembly GetAssembly()
        {
            var element = ModelStore.Find(Identifier.ID);
            var assembly = FromStore(ModelStore.Find((int?)element?.Attribute("assembly") ?? 0)) as Assembly;
            if (assembly == null && element != null)
            {
                assembly = new Assembly { Name = Name, MainPartId = Identifier.ID };
                assembly.Insert();
                element.SetAttributeValue("assembly", assembly.Identifier.ID);
            }
            return assembly;
        }

        public Solid GetSolid()
        {
            return GetSolid(Solid.SolidCreationTypeEnum.NORMAL);
        }

        /// <summary>
        /// The body as the model holds it (an inserted part is read again), in the current plane;
        /// its cuts are taken out, except for RAW.
        /// </summary>
        public Solid GetSolid(Solid.SolidCreationTypeEnum type)
        {
            var toLocal = ToLocal;
            var stored = Stored<Part>();
            var faces = stored.CreateGlobalFaces();
            foreach (BooleanPart cut in type == Solid.SolidCreationTypeEnum.RAW ? Enumerable.Empty<BooleanPart>() : stored.GetBooleans().Cast<BooleanPart>())
            {
                if (cut.Type == BooleanPart.BooleanTypeEnum.BOOLEAN_CUT && cut.OperativePart != null)
                {
                    faces = SolidCut.Cut(faces, cut.OperativePart.CreateGlobalFaces());
                }
            }
            return new Solid(faces.Select(f => f.Select(l => l.Select(p => toLocal.Transform(p)).ToList()).ToList()).ToList());
        }

        /// <summary>
        /// The centre line: the middle of the body's section at its two ends along the X of the
        /// part's system, in the current plane. The body is taken without its cuts either way.
        /// </summary>
        public ArrayList GetCenterLine(bool withCutsFittings)
        {
            var system = GetCoordinateSystem();
            var toPart = ToLocal * MatrixFactory.ToCoordinateSystem(system);
            var points = CreateGlobalFaces().SelectMany(f => f).SelectMany(l => l).Select(p => toPart.Transform(p)).ToList();
            double y = (points.Min(p => p.Y) + points.Max(p => p.Y)) / 2, z = (points.Min(p => p.Z) + points.Max(p => p.Z)) / 2;
            var fromPart = MatrixFactory.FromCoordinateSystem(system);
            return new ArrayList { fromPart.Transform(new Point(points.Min(p => p.X), y, z)), fromPart.Transform(new Point(points.Max(p => p.X), y, z)) };
        }

        /// <summary>The bolt groups through the part: as the part bolted, the part bolted to or another part.</summary>
        public ModelObjectEnumerator GetBolts()
        {
            int id = Identifier.ID;
            return new ModelObjectEnumerator(ModelStore.Objects.Elements()
                .Where(e => (int?)e.Attribute("partToBeBolted") == id || (int?)e.Attribute("partToBoltTo") == id || e.Elements("OtherPart").Any(o => (int?)o.Attribute("id") == id))
                .Select(FromStore).OfType<BoltGroup>());
        }

        /// <summary>The cuts and additions whose father the part is.</summary>
        public ModelObjectEnumerator GetBooleans()
        {
            return new ModelObjectEnumerator(ModelObjectEnumerator.All().OfType<BooleanPart>().Where(b => b.Father != null && b.Father.Identifier.ID == Identifier.ID));
        }

        /// <summary>The faces of the part's body in global coordinates.</summary>
        internal abstract List<List<List<Point>>> CreateGlobalFaces();

        internal override void Read(XElement element)
        {
            Name = (string)element.Attribute("name") ?? string.Empty;
            Class = (string)element.Attribute("class") ?? string.Empty;
            Finish = (string)element.Attribute("finish") ?? string.Empty;
            Profile.ProfileString = (string)element.Attribute("profile") ?? string.Empty;
            Material.MaterialString = (string)element.Attribute("material") ?? string.Empty;
            PartNumber.Prefix = (string)element.Attribute("partPrefix") ?? string.Empty;
            PartNumber.StartNumber = (int?)element.Attribute("partStart") ?? 1;
            AssemblyNumber.Prefix = (string)element.Attribute("assemblyPrefix") ?? string.Empty;
            AssemblyNumber.StartNumber = (int?)element.Attribute("assemblyStart") ?? 1;
            Position.Read(element.Element("Position"));
        }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("name", Name);
            element.SetAttributeValue("profile", Profile.ProfileString);
            element.SetAttributeValue("material", Material.MaterialString);
            element.SetAttributeValue("class", Class);
            element.SetAttributeValue("finish", Finish);
            element.SetAttributeValue("partPrefix", PartNumber.Prefix);
            element.SetAttributeValue("partStart", PartNumber.StartNumber);
            element.SetAttributeValue("assemblyPrefix", AssemblyNumber.Prefix);
            element.SetAttributeValue("assemblyStart", AssemblyNumber.StartNumber);
            element.Add(Position.ToElement());
        }

        /// <summary>
        /// PART.PART_POS from the part's series, ASSEMBLY.ASSEMBLY_POS from the series of its
        /// assembly's main part (the part itself without an assembly): the prefix and the number
        /// that numbering stored ("partNumber", "assemblyNumber"), else the start number.
        /// CLASS_ATTR is the class, PHASE the number of the part's phase ("phase", else 1).
        /// POSITION_OBJECT is PART.PART_POS, ASSEMBLY_PREFIX the part's assembly prefix, ASSEMBLY_NAME
        /// the name of its assembly (the part's own without one), PHASE.NAME its phase's name.
        /// </summary>
        internal override string ReportProperty(XElement element, string name)
        {
            if (name == "POSITION_OBJECT")
            {
                return PositionText(element, "part");
            }
            if (name == "ASSEMBLY_PREFIX")
            {
                return (string)element.Attribute("assemblyPrefix") ?? string.Empty;
            }
            if (name == "ASSEMBLY_NAME")
            {
                return (string)ModelStore.Find((int?)element.Attribute("assembly") ?? 0)?.Attribute("name") ?? (string)element.Attribute("name");
            }
            if (name == "PHASE.NAME")
            {
                return (string)ModelStore.Section("Phases").Elements("Phase").FirstOrDefault(p => (string)p.Attribute("number") == ReportProperty(element, "PHASE"))?.Attribute("name");
            }
            if (name == "ASSEMBLY.ASSEMBLY_POS")
            {
                var main = ModelStore.Find((int?)ModelStore.Find((int?)element.Attribute("assembly") ?? 0)?.Attribute("main") ?? 0) ?? element;
                return PositionText(main, "assembly");
            }
            if (name == "CLASS_ATTR")
            {
                return (string)element.Attribute("class") ?? string.Empty;
            }
            if (name == "PHASE")
            {
                return (string)element.Attribute("phase") ?? "1";
            }
            return name == "PART.PART_POS" ? PositionText(element, "part") : base.ReportProperty(element, name);
        }

        internal static string PositionText(XElement element, string series)
        {
            return (string)element.Attribute(series + "Prefix") + ((string)element.Attribute(series + "Number") ?? (string)element.Attribute(series + "Start") ?? "1");
        }
    }

    public class Profile
    {
        public string ProfileString { get; set; }
    }

    public class Material
    {
        public string MaterialString { get; set; }
    }

    public class NumberingSeries
    {
        public string Prefix { get; set; }

        public int StartNumber { get; set; }
    }
}
