// Stand-in for the Tekla Structures API: a view of a drawing, and the sheet that holds the views
// (see DatabaseObject for the file).
using System;
using System.Linq;
using System.Xml.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Drawing
{
    public abstract class ViewBase : DrawingObject
    {
        protected ViewBase()
            : base(null)
        {
        }

        /// <summary>The objects placed in this view of the given type (or derived from it).</summary>
        public DrawingObjectEnumerator GetAllObjects(Type type)
        {
            return new DrawingObjectEnumerator(Element.Elements().Select(FromElement).Where(type.IsInstanceOfType));
        }

        /// <summary>The objects placed in this view of any of the given types.</summary>
        public DrawingObjectEnumerator GetAllObjects(Type[] types)
        {
            return new DrawingObjectEnumerator(Element.Elements().Select(FromElement).Where(o => types.Any(t => t.IsInstanceOfType(o))));
        }
    }

    public class View : ViewBase
    {
        public View()
        {
            Attributes = new ViewAttributes();
            DisplayCoordinateSystem = new CoordinateSystem();
        }

        internal View(XElement element)
            : this()
        {
            Id = (int)element.Attribute("id");
            Read(element);
        }

        public ViewAttributes Attributes { get; set; }

        /// <summary>True when both are the same view of the drawings.</summary>
        public bool IsEqual(View other)
        {
            return other != null && other.Id == Id;
        }

        /// <summary>The view's system in model coordinates: view points are local to it.</summary>
        public CoordinateSystem DisplayCoordinateSystem { get; private set; }

        internal override void Read(XElement element)
        {
            Attributes.Scale = (double?)element.Attribute("scale") ?? 1.0;
            if (element.Attribute("axisX") != null)
            {
                DisplayCoordinateSystem = new CoordinateSystem(ReadPoint(element, "origin"), new Vector(ReadPoint(element, "axisX")), new Vector(ReadPoint(element, "axisY")));
            }
        }

        public class ViewAttributes
        {
            public double Scale { get; set; }
        }
    }

    /// <summary>The sheet of a drawing: it has the drawing's id and holds the drawing's views.</summary>
    public class ContainerView : ViewBase
    {
        public DrawingObjectEnumerator GetViews()
        {
            return new DrawingObjectEnumerator(Element.Elements("View").Select(FromElement));
        }
    }
}
