using System;
using Fusion;

namespace FenraVik
{
    /// <summary>
    /// Main view model of the extension; the panels build their commands from its CommandHandler.
    /// </summary>
    public class FenraVikViewModel : ViewModel
    {
        /// <summary>
        /// Command that runs an action, with or without the command parameter.
        /// </summary>
        public class CommandHandler : System.Windows.Input.ICommand
        {
            private readonly Action<object> _action;
            private readonly bool _canExecute;

            public CommandHandler(Action action, bool canExecute)
                : this(parameter => action(), canExecute)
            {
            }

            public CommandHandler(Action<object> action, bool canExecute)
            {
                _action = action;
                _canExecute = canExecute;
            }

            public event EventHandler CanExecuteChanged;

            public bool CanExecute(object parameter)
            {
                return _canExecute;
            }

            public void Execute(object parameter)
            {
                _action(parameter);
            }
        }
    }
}
