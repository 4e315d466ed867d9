using System;
using System.Windows.Input;

namespace LantaDex.ReportComponent.Commands
{
    /// <summary>
    /// A command acting on one control, the AssociatedControl it was built with. Execute runs
    /// ExecuteCommand when CanExcuteCommand allows it.
    /// </summary>
    public abstract class CommandBase<T> : ICommand where T : class
    {
        protected CommandBase(T associatedControl)
        {
            AssociatedControl = associatedControl;
        }

        /// <summary>
        /// The control the command acts on.
        /// </summary>
        public T AssociatedControl { get; private set; }

        /// <summary>
        /// Raised when the command manager asks the commands to be queried again.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// True when there is a control to act on.
        /// </summary>
        public virtual bool CanExcuteCommand(object parameter)
        {
            return AssociatedControl != null;
        }

        /// <summary>
        /// The work of the command; the base does nothing.
        /// </summary>
        protected virtual void ExecuteCommand(object parameter)
        {
        }

        public bool CanExecute(object parameter)
        {
            return CanExcuteCommand(parameter);
        }

        public void Execute(object parameter)
        {
            if (CanExcuteCommand(parameter))
            {
                ExecuteCommand(parameter);
            }
        }
    }
}
