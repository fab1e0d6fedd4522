// Stand-in for the Tekla Structures API: how a connection or detail is placed.
namespace Tekla.Structures
{
    public enum PositionTypeEnum
    {
        MIDDLE_PLANE,
        COLLISION_PLANE,
    }

    public enum DetailTypeEnum
    {
        END,
    }

    public enum AutoDirectionTypeEnum
    {
        AUTODIR_BASIC,
        AUTODIR_SEATING,
        AUTODIR_NA,
        AUTODIR_FROM_ATTRIBUTE_FILE,
        AUTODIR_GLOBAL_Z,
    }
}
