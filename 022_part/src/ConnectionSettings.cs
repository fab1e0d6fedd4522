/*
 * Groups fixed numeric settings, three enumerations and a struct for connection code; it has no
 * logic, and the static readonly fields are set once when the type is initialized.
 */
using Tekla.Structures.Model;
using pelnovel;

internal class ConnectionSettings
{
    public static readonly int MinimumLevel = 2;
    public static readonly int DefaultGap = 50;
    public static readonly int MaximumDistance = 120;
    public static readonly int BoltRows = 2;
    public static readonly int StartIndex = 0;
    public static readonly int StepCount = 1;
    public static readonly int EndIndex = 2;
    public static readonly int PlateCount = 3;
    /// <summary>
    /// Unlike the integer literals, this value is copied from Constants during type initialization.
    /// </summary>
    public static readonly double ScaleFactor = Constants.DEF;
    public static readonly int ColumnCount = 4;

    public enum SortMode
    {
        None = 0,
        Primary = 1,
        Secondary = 2,
        Tertiary = 3,
        Quaternary = 4,
        Quinary = 5,
        Senary = 6
    }

    public enum SideMode
    {
        Unset = 0,
        Start = 1,
        Middle = 2,
        End = 3,
        Extra = 4
    }

    /// <summary>
    /// Members are declared out of numeric order and cover 0 to 7 except 2, so casting 2 gives an
    /// unnamed value.
    /// </summary>
    public enum PositionMode
    {
        Maximum = 7,
        Minimum = 0,
        Low = 1,
        High = 6,
        Upper = 5,
        Medium = 3,
        Center = 4
    }

    /// <summary>
    /// Value type, so assigning it copies the four fields, though the copies still point to the
    /// same Tekla objects.
    /// </summary>
    public struct ConnectionParts
    {
        public Beam Beam;
        public Component Component;
        public Weld Weld;
        public Constants.ConnectionType Kind;
    }
}
