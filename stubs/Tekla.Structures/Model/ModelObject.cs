// Stand-in for the Tekla Structures API: the base of every model object. Reads and writes its
// element of model.xml through the current work plane.
using System;
using System.Collections;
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
            { "Weld", () => new Weld() },
            { "Assembly", () => new Assembly() },
            { "BooleanPart", () => new BooleanPart() },
            { "BoltArray", () => new BoltArray() },
            { "Brep", () => new Brep() },
            { "Component", () => new Component() },
            { "Connection", () => new Connection() },
            { "Detail", () => new Detail() },
            { "Seam", () => new Seam() },
            { "CutPlane", () => new CutPlane() },
            { "Fitting", () => new Fitting() },
        };

        private readonly Dictionary<string, string> userProperties = new Dictionary<string, string>();

        protected ModelObject()
        {
            Identifier = new Identifier();
        }

        public Identifier Identifier { get; set; }

        /// <summary>Two objects read from the model are equal when they are the same model object (same id).</summary>
        public override bool Equals(object obj)
        {
            var other = obj as ModelObject;
            return ReferenceEquals(this, obj) || other != null && Identifier.ID != 0 && Identifier.Equals(other.Identifier);
        }

        public override int GetHashCode()
        {
            return Identifier.ID;
        }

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

        /// <summary>The object as the model holds it now (read again), or itself when not inserted.</summary>
        internal T Stored<T>() where T : ModelObject
        {
            return FromStore(ModelStore.Find(Identifier.ID)) as T ?? (T)this;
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

        /// <summary>Reads the object; false when the identifier names no object of this type.</summary>
        public virtual bool Select()
        {
            var element = ModelStore.Find(Identifier.ID);
            if (element == null || element.Name.LocalName != TypeName)
            {
                return false;
            }
            Load(element);
            return true;
        }

        private void Load(XElement element)
        {
            Identifier = new Identifier((int)element.Attribute("id"));
            // An object written by hand without a GUID gets one made from its id.
            var guid = element.Attribute("guid");
            Identifier.GUID = guid != null ? new Guid(guid.Value) : new Guid(Identifier.ID, 0, 0, new byte[8]);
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

        /// <summary>The user properties whose text reads as a whole number, by name.</summary>
        public bool GetIntegerUserProperties(ref Hashtable values)
        {
            return GetUserProperties(values, text => int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out _));
        }

        /// <summary>The user properties whose text reads as a number but not a whole one, by name.</summary>
        public bool GetDoubleUserProperties(ref Hashtable values)
        {
            return GetUserProperties(values, text => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _) && !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out _));
        }

        /// <summary>The user properties whose text is no number, by name.</summary>
        public bool GetStringUserProperties(ref Hashtable values)
        {
            return GetUserProperties(values, text => !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out _));
        }

        private bool GetUserProperties(Hashtable values, Func<string, bool> kind)
        {
            foreach (var pair in userProperties.Where(p => kind(p.Value)))
            {
                values[pair.Key] = pair.Value;
            }
            return true;
        }

        /// <summary>A report property as stored in the model; false for one the stand-in does not know.</summary>
        public bool GetReportProperty(string name, ref string value)
        {
            var element = ModelStore.Find(Identifier.ID);
            string text = element == null ? null : ReportProperty(element, name);
            if (text == null)
            {
                return false;
            }
            value = text;
            return true;
        }

        /// <summary>A numeric report property; false where the stand-in knows none or it is no number.</summary>
        public bool GetReportProperty(string name, ref double value)
        {
            string text = null;
            double number;
            if (!GetReportProperty(name, ref text) || !double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return false;
            }
            value = number;
            return true;
        }

        /// <summary>A report property that reads as a whole number; false where the stand-in knows none or it is no number.</summary>
        public bool GetReportProperty(string name, ref int value)
        {
            string text = null;
            int number;
            if (!GetReportProperty(name, ref text) || !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
            {
                return false;
            }
            value = number;
            return true;
        }

        /// <summary>Puts the object into the phase (its element's "phase").</summary>
        public bool SetPhase(Phase phase)
        {
            var element = ModelStore.Find(Identifier.ID);
            element?.SetAttributeValue("phase", phase.PhaseNumber);
            return element != null;
        }

        /// <summary>The objects whose father this object is (cuts of a part; a component the stand-in does not run has none).</summary>
        public ModelObjectEnumerator GetChildren()
        {
            return new ModelObjectEnumerator(ModelStore.Objects.Elements().Where(e => (int?)e.Attribute("father") == Identifier.ID).Select(FromStore).Where(o => o != null));
        }

        /// <summary>A user attribute is also a report property of its name.</summary>
        internal virtual string ReportProperty(XElement element, string name)
        {
            return (string)element.Elements("Uda").FirstOrDefault(e => (string)e.Attribute("name") == name)?.Attribute("value");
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
