// Stand-in for the Tekla Structures API: a connection of the host between a primary and a
// secondary part, by name or number; stored, not run (see BaseComponent).
namespace Tekla.Structures.Model
{
    public class Connection : ConnectiveComponent
    {
        /// <summary>OK once the connection is stored in the model (the stand-in does not run it), else unknown.</summary>
        public ConnectionStatusEnum Status
        {
            get { return ModelStore.Find(Identifier.ID) != null ? ConnectionStatusEnum.STATUS_OK : ConnectionStatusEnum.STATUS_UNKNOWN; }
        }
    }
}
