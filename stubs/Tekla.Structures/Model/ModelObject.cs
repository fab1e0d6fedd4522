// Stand-in for the Tekla Structures API: the base of every model object. Reads and writes its
// element of model.xml through the current work plane.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
    public abstract class ModelObject
    {
        private static readonly Dictionary<string, Func<ModelObject>> Factories = new Dictionary<string, Func<ModelObject>>
        {
            { "Beam", () => new Beam() },
            { "ContourPlate", () => new ContourPlate() },
            { "PolyBeam", () => new PolyBeam() },
            { "ControlLine", () => new ControlLine() },
            { "ControlPoint", () => new ControlPoint() },
        };

        private readonly Dictionary<string, string> userProperties = new Dictionary<string, string>();

        protected ModelObject()
        {
            Identifier = new Identifier();
        }

        public Identifier Identifier { get; set; }

        internal virtual string TypeName
        {
            get { return GetType().Name; }
        }

        internal static ModelObject FromStore(XElement element)
        {
            Func<ModelObject> factory;
            if (element == null || !Factories.TryGetValue(element.Name.LocalName, out factory))
            {
                return null;
            }
            var modelObject = factory();
            modelObject.Load(element);
            return modelObject;
        }

        internal static Matrix ToLocal
        {
            get { return WorkPlaneHandler.Current.TransformationMatrixToLocal; }
        }

        internal static Matrix ToGlobal
        {
            get { return WorkPlaneHandler.Current.TransformationMatrixToGlobal; }
        }

        /// <summary>Inserts the object; an object already inserted is inserted again as a copy.</summary>
        public virtual bool Insert()
        {
            var element = new XElement(TypeName);
            Identifier = new Identifier(ModelStore.NewId()) { GUID = Guid.NewGuid() };
            element.SetAttributeValue("id", Identifier.ID);
            element.SetAttributeValue("guid", Identifier.GUID);
            Save(element);
            ModelStore.Objects.Add(element);
            ModelStore.Inserted.Add(Identifier.ID);
            ModelStore.Types[Identifier.ID] = TypeName;
            return true;
        }

        public virtual bool Modify()
        {
            var element = ModelStore.Find(Identifier.ID);
            if (element == null)
            {
                return false;
            }
            element.RemoveNodes();
            Save(element);
            if (!ModelStore.Inserted.Contains(Identifier.ID) && !ModelStore.Modified.Contains(Identifier.ID))
            {
                ModelStore.Modified.Add(Identifier.ID);
                ModelStore.Types[Identifier.ID] = TypeName;
            }
            return true;
        }

        public virtual bool Delete()
        {
            var element = ModelStore.Find(Identifier.ID);
            if (element == null)
            {
                return false;
            }
            element.Remove();
            ModelStore.Deleted.Add(Identifier.ID);
            ModelStore.Types[Identifier.ID] = TypeName;
            return true;
        }

        public virtual bool Select()
        {
            var element = ModelStore.Find(Identifier.ID);
            if (element == null)
            {
                return false;
            }
            Load(element);
            return true;
        }

        private void Load(XElement element)
        {
            Identifier = new Identifier((int)element.Attribute("id"));
            var guid = element.Attribute("guid");
            if (guid != null)
            {
                Identifier.GUID = new Guid(guid.Value);
            }
            userProperties.Clear();
            foreach (var uda in element.Elements("Uda"))
            {
                userProperties[(string)uda.Attribute("name")] = (string)uda.Attribute("value");
            }
            Read(element);
        }

        private void Save(XElement element)
        {
            Write(element);
            foreach (var pair in userProperties)
            {
                element.Add(new XElement("Uda", new XAttribute("name", pair.Key), new XAttribute("value", pair.Value)));
            }
        }

        /// <summary>Reads the object's own data from its element, into the current plane.</summary>
        internal abstract void Read(XElement element);

        /// <summary>Writes the object's own data to its element, in global coordinates.</summary>
        internal abstract void Write(XElement element);

        public virtual CoordinateSystem GetCoordinateSystem()
        {
            return new CoordinateSystem();
        }

        public bool SetUserProperty(string name, string value)
        {
            return SetUserValue(name, value);
        }

        public bool SetUserProperty(string name, int value)
        {
            return SetUserValue(name, value.ToString(CultureInfo.InvariantCulture));
        }

        public bool SetUserProperty(string name, double value)
        {
            return SetUserValue(name, ModelStore.Text(value));
        }

        private bool SetUserValue(string name, string value)
        {
            userProperties[name] = value;
            var element = ModelStore.Find(Identifier.ID);
            if (element != null)
            {
                var uda = element.Elements("Uda").FirstOrDefault(e => (string)e.Attribute("name") == name);
                if (uda == null)
                {
                    element.Add(new XElement("Uda", new XAttribute("name", name), new XAttribute("value", value)));
                }
                else
                {
                    uda.SetAttributeValue("value", value);
                }
            }
            return true;
        }

        public bool GetUserProperty(string name, ref string value)
        {
            string text;
            if (!userProperties.TryGetValue(name, out text))
            {
                return false;
            }
            value = text;
            return true;
        }

        public bool GetUserProperty(string name, ref int value)
        {
            string text;
            int number;
            if (!userProperties.TryGetValue(name, out text) || !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return false;
            }
            value = number;
            return true;
        }

        public bool GetUserProperty(string name, ref double value)
        {
            string text;
            double number;
            if (!userProperties.TryGetValue(name, out text) || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return false;
            }
            value = number;
            return true;
        }

        internal static void WritePoint(XElement element, Point point)
        {
            var global = ToGlobal.Transform(point);
            element.Add(new XElement("Point", new XAttribute("x", ModelStore.Text(global.X)), new XAttribute("y", ModelStore.Text(global.Y)), new XAttribute("z", ModelStore.Text(global.Z))));
        }

        internal static Point ReadPoint(XElement element)
        {
            return ToLocal.Transform(new Point(ModelStore.Number(element, "x"), ModelStore.Number(element, "y"), ModelStore.Number(element, "z")));
        }
    }
}
