// Stand-in for the Tekla Structures API: the position of a part's profile around its input line.
using System;
using System.Xml.Linq;

namespace Tekla.Structures.Model
{
    public class Position
    {
        public enum PlaneEnum
        {
            MIDDLE,
            LEFT,
            RIGHT,
        }

        public enum RotationEnum
        {
            FRONT,
            TOP,
            BACK,
            BELOW,
        }

        public enum DepthEnum
        {
            MIDDLE,
            FRONT,
            BEHIND,
        }

        public PlaneEnum Plane { get; set; }

        public double PlaneOffset { get; set; }

        public RotationEnum Rotation { get; set; }

        public double RotationOffset { get; set; }

        public DepthEnum Depth { get; set; }

        public double DepthOffset { get; set; }

        internal void Read(XElement element)
        {
            if (element == null)
            {
                return;
            }
            Plane = (PlaneEnum)Enum.Parse(typeof(PlaneEnum), (string)element.Attribute("plane") ?? "MIDDLE");
            Rotation = (RotationEnum)Enum.Parse(typeof(RotationEnum), (string)element.Attribute("rotation") ?? "FRONT");
            Depth = (DepthEnum)Enum.Parse(typeof(DepthEnum), (string)element.Attribute("depth") ?? "MIDDLE");
            PlaneOffset = ModelStore.Number(element, "planeOffset");
            RotationOffset = ModelStore.Number(element, "rotationOffset");
            DepthOffset = ModelStore.Number(element, "depthOffset");
        }

        internal XElement ToElement()
        {
            return new XElement(
                "Position",
                new XAttribute("plane", Plane),
                new XAttribute("planeOffset", ModelStore.Text(PlaneOffset)),
                new XAttribute("rotation", Rotation),
                new XAttribute("rotationOffset", ModelStore.Text(RotationOffset)),
                new XAttribute("depth", Depth),
                new XAttribute("depthOffset", ModelStore.Text(DepthOffset)));
        }
    }
}
