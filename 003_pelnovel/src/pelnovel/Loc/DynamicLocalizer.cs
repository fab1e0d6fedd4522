namespace pelnovel.Loc
{
    /// <summary>
    /// Resource object of the WPF views that localise their texts.
    /// </summary>
    public class DynamicLocalizer
    {
    }
}
