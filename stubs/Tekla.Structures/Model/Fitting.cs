// Stand-in for the Tekla Structures API: a plane that the end of its father part is fitted to
// (see PlaneBoolean).
namespace Tekla.Structures.Model
{
    public class Fitting : PlaneBoolean
    {
    }
}
