namespace FenraVik.GenericViewer
{
    /// <summary>
    /// The supplier, kept in a user attribute of the parts.
    /// </summary>
    public class Supplier : UserAttributeProperty
    {
    }
}
