/*
 * Defines the base for a model property that the generic viewer reads from Tekla objects, gathers
 * into PartData rows, turns into a filter and updates on change. Every virtual member has a
 * do-nothing default: false, an empty list, an empty filter, a null value or no update. A subclass
 * therefore overrides only what it supports. Initialize stores the user-defined attribute name,
 * which subclasses read back through UserAttributeName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tekla.Structures.Filtering;
using Tekla.Structures.Model;

namespace FenraVik.GenericViewer
{
    public abstract class GenericProperty
    {
        /// <summary>
        /// These can only be assigned in a constructor of this class, and none sets them, so
        /// PropertyId and PropertyName return null unless a subclass overrides them.
        /// </summary>
        private readonly string _propertyId;
        private readonly string _propertyName;
        private string _userDefAttr;

        public virtual string PropertyId => _propertyId;

        public virtual string PropertyName => _propertyName;

        public virtual string UserAttributeName
        {
            get => _userDefAttr;
            set => _userDefAttr = value;
        }

        /// <summary>
        /// True when the object's runtime type equals or derives from any listed type, and false
        /// for an empty list; passing typeof(ModelObject) gives true for any non-null object.
        /// </summary>
        public static bool IsAssignableFrom(ModelObject teklaObject, params Type[] types)
        {
            return types.Any(e => e.IsAssignableFrom(teklaObject.GetType()));
        }

        public virtual bool ContainsValue(PartData part, string value)
        {
            return false;
        }

        public virtual List<PartData> GetParts(ModelObjectEnumerator selector)
        {
            return new List<PartData>();
        }

        public virtual BinaryFilterExpressionCollection GetPropertyFilter(List<PartData> parts)
        {
            return new BinaryFilterExpressionCollection();
        }

        public virtual object GetPropertyValue(ModelObject modelObject)
        {
            return null;
        }

        public virtual void Initialize(string userDefinedAttribute)
        {
            UserAttributeName = userDefinedAttribute;
        }

        public virtual void UpdateOnChange(ModelObject modelObject, PartData part)
        {
        }
    }
}
