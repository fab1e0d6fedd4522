// Stand-in for the Tekla Structures API: a connection of the host between a primary and a
// secondary part, by name or number; stored, not run (see BaseComponent).
namespace Tekla.Structures.Model
{
    public class Connection : ConnectiveComponent
    {
    }
}
