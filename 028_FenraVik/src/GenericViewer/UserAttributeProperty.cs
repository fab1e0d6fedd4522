using Tekla.Structures.Model;

namespace FenraVik.GenericViewer
{
    /// <summary>
    /// Property kept in the user attribute named by UserAttributeName; with no name set nothing is
    /// listed. Inserted parts get the selected entry's value.
    /// </summary>
    public abstract class UserAttributeProperty : AttributeProperty
    {
        protected override string AttributeName => UserAttributeName;

        public override void UpdateOnChange(ModelObject modelObject, PartData part)
        {
            if (modelObject is Part && !string.IsNullOrWhiteSpace(part.DataString))
            {
                modelObject.SetUserProperty(UserAttributeName, part.DataString);
            }
        }
    }
}
