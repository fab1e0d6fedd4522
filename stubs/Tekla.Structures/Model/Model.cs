// Stand-in for the Tekla Structures API: the open model (see ModelStore for the file).
namespace Tekla.Structures.Model
{
    public class Model
    {
        /// <summary>
        /// This stub loads ModelStore here, whereas Tekla's constructor connects to a running Tekla
        /// Structures.
        /// </summary>
        public Model()
        {
            ModelStore.Load();
        }

        public bool GetConnectionStatus()
        {
            return ModelStore.IsOpen;
        }

        public bool CommitChanges()
        {
            ModelStore.Save();
            // This stub always returns true; Tekla can return false.
            return true;
        }

        public ModelInfo GetInfo()
        {
            return new ModelInfo { ModelPath = ModelStore.Folder, ModelName = System.IO.Path.GetFileName(ModelStore.Folder) };
        }

        public WorkPlaneHandler GetWorkPlaneHandler()
        {
            return new WorkPlaneHandler();
        }

        public ModelObjectSelector GetModelObjectSelector()
        {
            return new ModelObjectSelector();
        }

        public ModelObject SelectModelObject(Identifier identifier)
        {
            return ModelObject.FromStore(ModelStore.Find(identifier.ID));
        }

        public PhaseCollection GetPhases()
        {
            return new PhaseCollection();
        }

        public ProjectInfo GetProjectInfo()
        {
            return new ProjectInfo();
        }
    }

    public class ModelInfo
    {
        public string ModelPath { get; set; }

        public string ModelName { get; set; }
    }
}
