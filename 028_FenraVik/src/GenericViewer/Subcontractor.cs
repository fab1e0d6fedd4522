namespace FenraVik.GenericViewer
{
    /// <summary>
    /// The subcontractor, kept in a user attribute of the parts.
    /// </summary>
    public class Subcontractor : UserAttributeProperty
    {
    }
}
