// Stand-in for the Tekla Structures API: the host's model events. Register signs the object up with
// the host and UnRegister signs it off; no host runs here, so no event is raised.
namespace Tekla.Structures.Model
{
    public class Events
    {
        public delegate void TeklaStructuresExitDelegate();

        public event TeklaStructuresExitDelegate TeklaStructuresExit;

        public delegate void SelectionChangeDelegate();

        public event SelectionChangeDelegate SelectionChange;

        public delegate void ModelObjectChangedDelegate(System.Collections.Generic.List<ChangeData> changes);

        public event ModelObjectChangedDelegate ModelObjectChanged;

        public delegate void ModelLoadDelegate();

        public event ModelLoadDelegate ModelLoad;

        public delegate void ModelUnloadingDelegate();

        public event ModelUnloadingDelegate ModelUnloading;

        /// <summary>True while the object is signed up with the host.</summary>
        public bool Registered { get; private set; }

        public void Register()
        {
            Registered = true;
        }

        public void UnRegister()
        {
            Registered = false;
        }
    }
}
