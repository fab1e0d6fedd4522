/*
 * Holds shared numeric settings, level constants and enums for connection code, set once in the
 * static constructor, plus a struct grouping the model objects of one connection.
 */
using Tekla.Structures.Model;

internal class ConnectionDefaults
{
  public static readonly int StartLevel;
  public static readonly int MaxItems;
  public static readonly int TimeoutSeconds;
  public static readonly int Medium;
  public static readonly int Off;
  public static readonly int On;
  public static readonly int High;
  public static readonly int Higher;
  public static readonly double DefaultValue;
  public static readonly int Highest;

  /// <summary>
  /// Runs once before any static member is first used; StartLevel, Medium and High all equal 2.
  /// </summary>
  static ConnectionDefaults()
  {
    StartLevel = 2;
    MaxItems = 50;
    TimeoutSeconds = 120;
    Medium = 2;
    Off = 0;
    On = 1;
    High = 2;
    Higher = 3;
    DefaultValue = pelnovel.Constants.DEF;
    Highest = 4;
  }

  public enum Status
  {
    Idle = 0,
    Starting = 1,
    Running = 2,
    Paused = 3,
    Stopped = 4,
    Failed = 5,
    Unknown = 6
  }

  public enum Direction
  {
    Up = 0,
    Down = 1,
    Left = 2,
    Right = 3,
    Center = 4
  }

  /// <summary>
  /// Values are explicit and out of declaration order; none equals 2.
  /// </summary>
  public enum Category
  {
    Custom = 7,
    Standard = 0,
    Basic = 1,
    Extended = 6,
    Reserved = 5,
    Legacy = 3,
    Special = 4
  }

  /// <summary>
  /// A default instance holds null object references until its fields are set.
  /// </summary>
  public struct ConnectionPart
  {
    public Beam PrimaryBeam;
    public Component AttachedComponent;
    public Weld JoinWeld;
    public pelnovel.Constants.ConnectionType ConnectionKind;
  }
}
