// Stand-in for the Tekla Structures API: one model change as the ModelObjectChanged event hands it.
namespace Tekla.Structures.Model
{
    public class ChangeData
    {
        public enum ChangeTypeEnum
        {
            OBJECT_INSERT,
            OBJECT_MODIFY,
            OBJECT_DELETE,
        }

        public ChangeData(ChangeTypeEnum type, ModelObject modelObject)
        {
            Type = type;
            Object = modelObject;
        }

        public ChangeTypeEnum Type { get; }

        public ModelObject Object { get; }
    }
}
