// Stand-in for the Tekla Structures API: the state of a connection after it is inserted.
namespace Tekla.Structures.Model
{
    public enum ConnectionStatusEnum
    {
        STATUS_UNKNOWN,
        STATUS_OK,
        STATUS_WARNING,
        STATUS_ERROR,
    }
}
