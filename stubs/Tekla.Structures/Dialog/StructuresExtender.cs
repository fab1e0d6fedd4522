// Stand-in for the Tekla Structures API: the designer's binding of dialog controls to attribute
// names, their types and the control property that holds the value.
using System.Collections.Generic;
using System.ComponentModel;

namespace Tekla.Structures.Dialog
{
    public class StructuresExtender : Component
    {
        internal readonly Dictionary<object, string> AttributeNames = new Dictionary<object, string>();
        internal readonly Dictionary<object, string> TypeNames = new Dictionary<object, string>();
        internal readonly Dictionary<object, string> BindPropertyNames = new Dictionary<object, string>();

        public void SetAttributeName(object control, string name)
        {
            AttributeNames[control] = name;
        }

        public void SetAttributeTypeName(object control, string typeName)
        {
            TypeNames[control] = typeName;
        }

        public void SetBindPropertyName(object control, string propertyName)
        {
            BindPropertyNames[control] = propertyName;
        }
    }
}
