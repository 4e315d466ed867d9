using System;
using DIAView.Common.Mvvm;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// The command of a ribbon or dialog button: runs an action while canExecute (if given) allows it.
    /// </summary>
    public class ButtonDelegateCommand : RelayCommand
    {
        /// <summary>
        /// Creates the command.
        /// </summary>
        public ButtonDelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }
}
