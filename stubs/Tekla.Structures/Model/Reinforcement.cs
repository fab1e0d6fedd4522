// Stand-in for the Tekla Structures API: the base of the reinforcement objects. The model file
// holds none.
namespace Tekla.Structures.Model
{
    public abstract class Reinforcement : ModelObject
    {
    }
}
