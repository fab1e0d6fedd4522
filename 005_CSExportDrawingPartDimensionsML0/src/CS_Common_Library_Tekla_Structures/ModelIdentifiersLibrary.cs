using System.Collections.Generic;
using Tekla.Structures;
using Tekla.Structures.Model;

namespace Plugins.CS_Common_Library_Tekla_Structures
{
    /// <summary>
    /// The identifiers of model objects met while reading drawings; the model object behind an
    /// added identifier is selected from the open model when asked for.
    /// </summary>
    public class ModelIdentifiersLibrary
    {
        private static ModelIdentifiersLibrary _instance;

        private readonly HashSet<Identifier> _identifiers = new HashSet<Identifier>();

        private ModelIdentifiersLibrary()
        {
        }

        public static ModelIdentifiersLibrary GetInstance()
        {
            if (_instance == null)
            {
                _instance = new ModelIdentifiersLibrary();
            }
            return _instance;
        }

        public void AddModelObjectIdentifier(Identifier identifier)
        {
            _identifiers.Add(identifier);
        }

        /// <summary>
        /// The model object of an added identifier, or null for one never added.
        /// </summary>
        public ModelObject GetModelObject(Identifier identifier)
        {
            return _identifiers.Contains(identifier) ? new Model().SelectModelObject(identifier) : null;
        }
    }
}
