// Stand-in for the Tekla Structures API: a plane that cuts its father part (see PlaneBoolean).
namespace Tekla.Structures.Model
{
    public class CutPlane : PlaneBoolean
    {
    }
}
