using System;
using DIAView.Common.Mvvm;

namespace Delta.Windows.Tools.Controls
{
    /// <summary>
    /// The command of a ribbon button: runs an action while canExecute (if given) allows it.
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
