// Stand-in for the Tekla Structures API: a group of bolts through the parts it connects. The
// bolts are laid out in the bolt system: X from FirstPosition to SecondPosition, Y across it in
// the work plane current at insertion, turned about X by the rotation (FRONT 0, TOP 90, BACK
// 180, BELOW 270 degrees); the bolt axis is the turned Z. PlaneOffset shifts the group along the
// unturned Y, DepthOffset along the unturned Z. BoltPositions are filled by Insert, Select and
// Modify, row after row.
//
// <BoltArray id="3" partToBeBolted="1" partToBoltTo="1" size="16" tolerance="2" standard="M"
//     type="BOLT_TYPE_SITE" cutLength="110" length="110" extraLength="0"
//     thread="THREAD_IN_MATERIAL_YES" holeType="HOLE_TYPE_OVERSIZED" slottedHoleX="0"
//     flags="11111100000">  (Bolt, Washer1-3, Nut1-2, Hole1-5)
//   <Point .../><Point .../>  (first and second position)  <Normal x="0" y="0" z="1"/>
//   <Position .../>  <DistX value="250"/>...  <DistY value="50"/>...  <OtherPart id="2"/>...
// </BoltArray>
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class BoltGroup : ModelObject
    {
        public enum BoltTypeEnum
        {
            BOLT_TYPE_SITE,
            BOLT_TYPE_WORKSHOP,
        }

        public enum BoltThreadInMaterialEnum
        {
            THREAD_IN_MATERIAL_NO,
            THREAD_IN_MATERIAL_YES,
        }

        public enum BoltHoleTypeEnum
        {
            HOLE_TYPE_OVERSIZED,
            HOLE_TYPE_SLOTTED,
        }

        private readonly List<Part> otherParts = new List<Part>();

        /// <summary>Z of the work plane the group was inserted in, in the current plane.</summary>
        private Vector normal;

        protected BoltGroup()
        {
            FirstPosition = new Point();
            SecondPosition = new Point();
            BoltStandard = string.Empty;
            Position = new Position();
            BoltPositions = new ArrayList();
        }

        public Part PartToBeBolted { get; set; }

        public Part PartToBoltTo { get; set; }

        public Point FirstPosition { get; set; }

        public Point SecondPosition { get; set; }

        public double BoltSize { get; set; }

        public double Tolerance { get; set; }

        public string BoltStandard { get; set; }

        public BoltTypeEnum BoltType { get; set; }

        public double CutLength { get; set; }

        public double Length { get; set; }

        public double ExtraLength { get; set; }

        public BoltThreadInMaterialEnum ThreadInMaterial { get; set; }

        public Position Position { get; set; }

        public BoltHoleTypeEnum HoleType { get; set; }

        /// <summary>Extra hole size along X (the oversize or slot of the holes).</summary>
        public double SlottedHoleX { get; set; }

        public bool Bolt { get; set; }

        public bool Washer1 { get; set; }

        public bool Washer2 { get; set; }

        public bool Washer3 { get; set; }

        public bool Nut1 { get; set; }

        public bool Nut2 { get; set; }

        public bool Hole1 { get; set; }

        public bool Hole2 { get; set; }

        public bool Hole3 { get; set; }

        public bool Hole4 { get; set; }

        public bool Hole5 { get; set; }

        /// <summary>The bolt points in the current plane (Point items).</summary>
        public ArrayList BoltPositions { get; private set; }

        public bool AddOtherPartToBolt(Part part)
        {
            otherParts.Add(part);
            return true;
        }

        /// <summary>The bolt system: origin FirstPosition, X and Y as the rows, Z the bolt axis.</summary>
        public override CoordinateSystem GetCoordinateSystem()
        {
            Vector x, y, z;
            Axes(out x, out y, out z);
            double angle = (int)Position.Rotation * Math.PI / 2 + Position.RotationOffset * Math.PI / 180;
            return new CoordinateSystem(new Point(FirstPosition), x, y * Math.Cos(angle) + z * Math.Sin(angle));
        }

        /// <summary>The group's points as offsets from FirstPosition along X and along the rows.</summary>
        internal abstract List<KeyValuePair<double, double>> Layout();

        public override bool Insert()
        {
            normal = normal ?? new Vector(0, 0, 1);
            return base.Insert() && Place();
        }

        public override bool Modify()
        {
            return base.Modify() && Place();
        }

        public override bool Select()
        {
            return base.Select() && Place();
        }

        private void Axes(out Vector x, out Vector y, out Vector z)
        {
            x = new Vector(SecondPosition - FirstPosition).GetNormal();
            y = Vector.Cross(normal ?? new Vector(0, 0, 1), x).GetNormal();
            z = Vector.Cross(x, y).GetNormal();
        }

        private bool Place()
        {
            Vector x, y, z;
            Axes(out x, out y, out z);
            var system = GetCoordinateSystem();
            var start = FirstPosition + y * Position.PlaneOffset + z * Position.DepthOffset;
            BoltPositions = new ArrayList(Layout().Select(p => start + x * p.Key + system.AxisY * p.Value).ToList());
            return true;
        }

        internal override void Read(XElement element)
        {
            PartToBeBolted = FromStore(ModelStore.Find((int)element.Attribute("partToBeBolted"))) as Part;
            PartToBoltTo = FromStore(ModelStore.Find((int)element.Attribute("partToBoltTo"))) as Part;
            var points = element.Elements("Point").ToList();
            FirstPosition = ReadPoint(points[0]);
            SecondPosition = ReadPoint(points[1]);
            var axis = element.Element("Normal");
            normal = ToLocal.TransformVector(new Vector(ModelStore.Number(axis, "x"), ModelStore.Number(axis, "y"), ModelStore.Number(axis, "z")));
            BoltSize = ModelStore.Number(element, "size");
            Tolerance = ModelStore.Number(element, "tolerance");
            BoltStandard = (string)element.Attribute("standard") ?? string.Empty;
            BoltType = (BoltTypeEnum)Enum.Parse(typeof(BoltTypeEnum), (string)element.Attribute("type"));
            CutLength = ModelStore.Number(element, "cutLength");
            Length = ModelStore.Number(element, "length");
            ExtraLength = ModelStore.Number(element, "extraLength");
            ThreadInMaterial = (BoltThreadInMaterialEnum)Enum.Parse(typeof(BoltThreadInMaterialEnum), (string)element.Attribute("thread"));
            Position.Read(element.Element("Position"));
            HoleType = (BoltHoleTypeEnum)Enum.Parse(typeof(BoltHoleTypeEnum), (string)element.Attribute("holeType") ?? "HOLE_TYPE_OVERSIZED");
            SlottedHoleX = ModelStore.Number(element, "slottedHoleX");
            var flags = ((string)element.Attribute("flags")).Select(c => c == '1').ToArray();
            Bolt = flags[0]; Washer1 = flags[1]; Washer2 = flags[2]; Washer3 = flags[3]; Nut1 = flags[4]; Nut2 = flags[5];
            Hole1 = flags[6]; Hole2 = flags[7]; Hole3 = flags[8]; Hole4 = flags[9]; Hole5 = flags[10];
            otherParts.Clear();
            otherParts.AddRange(element.Elements("OtherPart").Select(e => FromStore(ModelStore.Find((int)e.Attribute("id"))) as Part));
        }

        internal override void Write(XElement element)
        {
            element.SetAttributeValue("partToBeBolted", PartToBeBolted.Identifier.ID);
            element.SetAttributeValue("partToBoltTo", PartToBoltTo.Identifier.ID);
            element.SetAttributeValue("size", ModelStore.Text(BoltSize));
            element.SetAttributeValue("tolerance", ModelStore.Text(Tolerance));
            element.SetAttributeValue("standard", BoltStandard);
            element.SetAttributeValue("type", BoltType);
            element.SetAttributeValue("cutLength", ModelStore.Text(CutLength));
            element.SetAttributeValue("length", ModelStore.Text(Length));
            element.SetAttributeValue("extraLength", ModelStore.Text(ExtraLength));
            element.SetAttributeValue("thread", ThreadInMaterial);
            element.SetAttributeValue("holeType", HoleType);
            element.SetAttributeValue("slottedHoleX", ModelStore.Text(SlottedHoleX));
            bool[] flags = { Bolt, Washer1, Washer2, Washer3, Nut1, Nut2, Hole1, Hole2, Hole3, Hole4, Hole5 };
            element.SetAttributeValue("flags", string.Concat(flags.Select(f => f ? '1' : '0')));
            WritePoint(element, FirstPosition);
            WritePoint(element, SecondPosition);
            var axis = ToGlobal.TransformVector(normal);
            element.Add(new XElement("Normal", new XAttribute("x", ModelStore.Text(axis.X)), new XAttribute("y", ModelStore.Text(axis.Y)), new XAttribute("z", ModelStore.Text(axis.Z))));
            element.Add(Position.ToElement());
            foreach (var part in otherParts)
            {
                element.Add(new XElement("OtherPart", new XAttribute("id", part.Identifier.ID)));
            }
        }
    }
}
