namespace FenraVik.GenericViewer
{
    /// <summary>
    /// The prefix of the part's assembly mark.
    /// </summary>
    public class MarkType : AttributeProperty
    {
        protected override string AttributeName => "ASSEMBLY_PREFIX";
    }
}
