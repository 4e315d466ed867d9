using System;
using System.Windows.Input;

namespace DIAView.Common.Mvvm
{
    /// <summary>
    /// A command that runs an action with the command parameter, while canExecute (if given) allows it.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        /// <summary>
        /// Creates a command that can always run.
        /// </summary>
        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        /// <summary>
        /// Creates a command that can run while canExecute returns true.
        /// </summary>
        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Raised when WPF asks the commands again whether they can run.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Whether the command can run with that parameter.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// Runs the command with that parameter.
        /// </summary>
        public void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
