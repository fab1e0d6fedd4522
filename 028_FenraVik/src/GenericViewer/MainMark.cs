namespace FenraVik.GenericViewer
{
    /// <summary>
    /// The assembly position (main mark) of the part's assembly.
    /// </summary>
    public class MainMark : AttributeProperty
    {
        protected override string AttributeName => "ASSEMBLY.ASSEMBLY_POS";
    }
}
