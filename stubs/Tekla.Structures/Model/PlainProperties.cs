// Stand-in for the Tekla Structures host: stores the plain settings of a model object (texts,
// numbers, flags, enum values) as attributes of its element in model.xml, one per property,
// named after the property ("TypeAbove" -> typeAbove).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Tekla.Structures.Model
{
    internal static class PlainProperties
    {
        private static IEnumerable<PropertyInfo> Of(object modelObject)
        {
            return modelObject.GetType().GetProperties().Where(p => p.CanWrite && p.DeclaringType != typeof(ModelObject)
                && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string)));
        }

        private static string Name(PropertyInfo property)
        {
            return char.ToLowerInvariant(property.Name[0]) + property.Name.Substring(1);
        }

        internal static void Write(object modelObject, XElement element)
        {
            foreach (var property in Of(modelObject))
            {
                object value = property.GetValue(modelObject);
                element.SetAttributeValue(Name(property), value is double ? ModelStore.Text((double)value) : value);
            }
        }

        internal static void Read(object modelObject, XElement element)
        {
            foreach (var property in Of(modelObject))
            {
                string text = (string)element.Attribute(Name(property));
                if (text != null)
                {
                    property.SetValue(modelObject, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, text)
                        : Convert.ChangeType(text, property.PropertyType, CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
