// Stand-in for the host's Fusion MVVM framework: the host of a view model and its user interface.
// A message dialog is printed to the console.
using System;

namespace Fusion
{
    public class Host
    {
        public HostUI UI { get; } = new HostUI();
    }

    public class HostUI
    {
        public void ShowMessageDialog(string message, string caption = null)
        {
            Console.WriteLine(message);
        }
    }
}
