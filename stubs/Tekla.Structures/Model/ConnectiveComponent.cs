// Stand-in for the Tekla Structures API: what connections, details and seams share - the primary
// part, the secondary parts, the up direction, the position type and the auto direction type.
// Stored with the component; inserting one without a primary part fails as in the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class ConnectiveComponent : BaseComponent
    {
        private ModelObject primary;
        private readonly List<ModelObject> secondaries = new List<ModelObject>();

        protected ConnectiveComponent()
        {
            UpVector = new Vector();
        }

        public Vector UpVector { get; set; }

        public PositionTypeEnum PositionType { get; set; }

        public AutoDirectionTypeEnum AutoDirectionType { get; set; }

        public bool SetPrimaryObject(ModelObject modelObject)
        {
            primary = modelObject;
            return modelObject != null;
        }

        public bool SetSecondaryObject(ModelObject modelObject)
        {
            secondaries.Clear();
            secondaries.Add(modelObject);
            return modelObject != null;
        }

        public bool SetSecondaryObjects(System.Collections.ArrayList modelObjects)
        {
            secondaries.Clear();
            secondaries.AddRange(modelObjects.Cast<ModelObject>());
            return secondaries.Count > 0;
        }

        public override bool Insert()
        {
            return primary != null && base.Insert();
        }

        internal override void Read(XElement element)
        {
            base.Read(element);
            primary = FromStore(ModelStore.Find((int?)element.Attribute("primary") ?? 0));
            secondaries.Clear();
            secondaries.AddRange(element.Elements("Secondary").Select(e => FromStore(ModelStore.Find((int)e.Attribute("id")))));
            PositionType = (PositionTypeEnum)Enum.Parse(typeof(PositionTypeEnum), (string)element.Attribute("positionType") ?? "MIDDLE_PLANE");
            AutoDirectionType = (AutoDirectionTypeEnum)Enum.Parse(typeof(AutoDirectionTypeEnum), (string)element.Attribute("autoDirection") ?? "AUTODIR_BASIC");
            UpVector = ReadVector(element, "UpVector");
        }

        internal override void Write(XElement element)
        {
            base.Write(element);
            element.SetAttributeValue("primary", primary?.Identifier.ID);
            foreach (var secondary in secondaries.Where(s => s != null))
            {
                element.Add(new XElement("Secondary", new XAttribute("id", secondary.Identifier.ID)));
            }
            element.SetAttributeValue("positionType", PositionType);
            element.SetAttributeValue("autoDirection", AutoDirectionType);
            WriteVector(element, "UpVector", UpVector);
        }
    }
}
