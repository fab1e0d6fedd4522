namespace FenraVik.GenericViewer
{
    /// <summary>
    /// The name of the part's assembly.
    /// </summary>
    public class Assembly : AttributeProperty
    {
        protected override string AttributeName => "ASSEMBLY_NAME";
    }
}
