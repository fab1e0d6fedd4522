// Stand-in for the host's Fusion MVVM framework: the view model base. The framework calls
// Initialize once when it shows the view model's view; here no framework runs, so the code that
// shows a view model calls it.
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Fusion
{
    public class ViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The host the view model is shown in.</summary>
        public Host Host { get; } = new Host();

        protected virtual void Initialize()
        {
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Stores the value and notifies; false (and no notice) when it equals the old one.</summary>
        protected bool SetValue<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return false;
            }
            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
    }
}
