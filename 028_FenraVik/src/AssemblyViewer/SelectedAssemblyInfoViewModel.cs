/*
 * Fusion view model with no members of its own.
 */
using Fusion;

namespace FenraVik.AssemblyViewer
{
    public class SelectedAssemblyInfoViewModel : ViewModel
    {
    }
}
