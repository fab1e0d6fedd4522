namespace CyreNex
{
    /// <summary>
    /// Classes of the technological parts that are deleted again once they have served, such as
    /// the plate that cuts an opening.
    /// </summary>
    public enum Technological
    {
        lap = 99,
    }
}
