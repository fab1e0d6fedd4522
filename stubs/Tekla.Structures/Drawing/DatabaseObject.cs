// Stand-in for the Tekla Structures API: the drawings of the model are kept in the <Drawings>
// section of model.xml. Each drawing has its mark and holds its views (on its sheet); "active"
// marks the drawing open in the editor, "selected" the drawings chosen in the drawing list, "type"
// its kind (type="GADrawing", "CastUnitDrawing" or "AssemblyDrawing", else a plain drawing). A view
// holds its coordinate system, the model objects it shows (drawing parts, by model object id) and
// the drawing objects added to it (in view coordinates); selected="true" marks the objects selected
// in the open drawing. Ids are unique in the file; a dimension
// names the drawing objects it belongs to by their ids ("related"):
//   <Drawings>
//     <Drawing id="100" name="A1" mark="[A.1]" active="true" selected="true">
//       <View id="101" scale="20" origin="0 0 0" axisX="1 0 0" axisY="0 1 0">
//         <Object id="1"/>
//         <Text id="102" point="0 0 0" text="..."/>
//         <StraightDimension id="103" start="0 0 0" end="1200 0 0" up="0 1 0" prefix="L=" postfix=" mm" related="1 102"/>
//       </View>
//     </Drawing>
//   </Drawings>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace Tekla.Structures.Drawing
{
    public abstract class DatabaseObject
    {
        internal int Id { get; set; }

        internal XElement Element
        {
            get { return Id == 0 ? null : ModelStore.Section("Drawings").Descendants().FirstOrDefault(e => (int?)e.Attribute("id") == Id); }
        }

        public virtual bool Insert()
        {
            var parent = Parent;
            if (parent == null)
            {
                return false;
            }
            Id = ModelStore.NewId();
            var element = new XElement(GetType().Name, new XAttribute("id", Id));
            Write(element);
            parent.Add(element);
            return true;
        }

        public virtual bool Modify()
        {
            var element = Element;
            if (element == null)
            {
                return false;
            }
            Write(element);
            return true;
        }

        public virtual bool Delete()
        {
            var element = Element;
            element?.Remove();
            return element != null;
        }

        /// <summary>Reads the object again from its element.</summary>
        public virtual bool Select()
        {
            var element = Element;
            if (element != null)
            {
                Read(element);
            }
            return element != null;
        }

        /// <summary>True when both are the same object of the drawing database.</summary>
        public bool IsSameDatabaseObject(DatabaseObject other)
        {
            return other != null && Id != 0 && other.Id == Id;
        }

        /// <summary>The element the object is stored under when inserted.</summary>
        internal virtual XElement Parent
        {
            get { return null; }
        }

        internal virtual void Write(XElement element)
        {
        }

        internal virtual void Read(XElement element)
        {
        }

        internal static string Text(Point point)
        {
            return string.Join(" ", new[] { point.X, point.Y, point.Z }.Select(v => v.ToString("R", CultureInfo.InvariantCulture)));
        }

        internal static Point ReadPoint(XElement element, string name)
        {
            var values = ((string)element.Attribute(name) ?? "0 0 0").Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new Point(values[0], values[1], values[2]);
        }
    }

    public abstract class DrawingObject : DatabaseObject
    {
        private static readonly Dictionary<string, Func<XElement, DrawingObject>> Factories = new Dictionary<string, Func<XElement, DrawingObject>>
        {
            { "Drawing", e => new ContainerView() },
            { "View", e => new View() },
            { "Object", e => Model.ModelObject.FromStore(ModelStore.Find((int)e.Attribute("id"))) is Model.Part ? new Part() : null },
            { "StraightDimension", e => new StraightDimension() },
            { "Text", e => new Text(null, null, null, null) },
            { "Line", e => new Line(null, null, null) },
            { "GridLine", e => new GridLine() },
        };

        protected DrawingObject(ViewBase view)
        {
            View = view;
        }

        internal ViewBase View { get; set; }

        public ViewBase GetView()
        {
            return View;
        }

        internal override XElement Parent
        {
            get { return View?.Element; }
        }

        /// <summary>
        /// The object stored in the element (a drawing's element gives its sheet), read, in the
        /// view of the parent element; null for an element the stand-in does not know.
        /// </summary>
        internal static DrawingObject FromElement(XElement element)
        {
            Func<XElement, DrawingObject> factory;
            var drawingObject = element != null && Factories.TryGetValue(element.Name.LocalName, out factory) ? factory(element) : null;
            if (drawingObject != null)
            {
                drawingObject.Id = (int)element.Attribute("id");
                drawingObject.View = FromElement(element.Parent) as ViewBase;
                drawingObject.Read(element);
            }
            return drawingObject;
        }
    }
}
