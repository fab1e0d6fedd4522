// Stand-in for the Tekla Structures API: a drawing object that shows a model object (see Part).
namespace Tekla.Structures.Drawing
{
    public abstract class ModelObject : DrawingObject
    {
        protected ModelObject(ViewBase view)
            : base(view)
        {
        }
    }
}
