/*
 * Row model for the generic viewer that pairs a Tekla object with the value a GenericProperty
 * reads from it and with that property's name. Only IsSelected raises change notifications; the
 * other values are fixed in the constructor.
 */
using Fusion;
using System.Collections.Generic;
using Tekla.Structures.Model;

namespace FenraVik.GenericViewer
{
    public class PartData : ViewModel
    {
        private bool _isSelected;
        private List<ModelObject> _teklaObjects;
        private object _data;
        private string _propertyName;

        public PartData(GenericProperty property, ModelObject modelObject)
        {
            // The list starts with one object, and the getter hands out the list itself, so
            // callers can add further objects to the same row.
            TeklaObjects = new List<ModelObject> { modelObject };
            Data = property.GetPropertyValue(modelObject);
            PropertyName = property.PropertyName;
        }

        public List<ModelObject> TeklaObjects
        {
            get => _teklaObjects;
            private set => _teklaObjects = value;
        }

        public object Data
        {
            get => _data;
            private set => _data = value;
        }

        /// <summary>
        /// Null whenever Data is not a string, for example when GetPropertyValue returned a number
        /// or null.
        /// </summary>
        public string DataString => Data as string;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public string PropertyName
        {
            get => _propertyName;
            private set => _propertyName = value;
        }
    }
}
