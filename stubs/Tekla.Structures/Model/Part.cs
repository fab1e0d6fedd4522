// Stand-in for the Tekla Structures API: a part with its profile, material and position.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class Part : ModelObject
    {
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

        public Solid GetSolid()
        {
            return GetSolid(Solid.SolidCreationTypeEnum.NORMAL);
        }

        public Solid GetSolid(Solid.SolidCreationTypeEnum type)
        {
            var toLocal = ToLocal;
            return new Solid(CreateGlobalFaces().Select(f => f.Select(l => l.Select(p => toLocal.Transform(p)).ToList()).ToList()).ToList());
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
