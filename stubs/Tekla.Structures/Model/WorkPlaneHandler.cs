// Stand-in for the Tekla Structures API: the current work plane of the model. Objects are
// stored globally and read and written through this plane.
namespace Tekla.Structures.Model
{
    public class WorkPlaneHandler
    {
        internal static TransformationPlane Current = new TransformationPlane();

        public TransformationPlane GetCurrentTransformationPlane()
        {
            return Current;
        }

        public bool SetCurrentTransformationPlane(TransformationPlane plane)
        {
            Current = plane;
            return true;
        }
    }
}
