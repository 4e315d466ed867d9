/*
 * Base for WPF commands. Execute runs the subclass's OnExecute only when CanExecute agrees, and
 * state changes are announced through WPF's CommandManager requery.
 */
using System;
using System.Windows.Input;

namespace DVStudio.WindowSearchAndReplace.WindowControl.Command
{
    public abstract class CommandBase : ICommand
    {
        /// <summary>
        /// Handlers are attached to CommandManager.RequerySuggested instead of a field, so WPF
        /// re-queries CanExecute on its own triggers.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }
        public virtual bool CanExecute(object parameter)
        {
            return true;
        }
        public void Execute(object parameter)
        {
            // The guard also applies when Execute is called directly rather than from bound
            // controls.
            if (!CanExecute(parameter)) return;
            OnExecute(parameter);
        }

        protected abstract void OnExecute(object parameter);

        protected void RaiseCanExecuteChanged()
        {
            // This asks CommandManager to re-query every command, not just this one.
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
