using System;
using System.Windows.Input;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// A command that runs a delegate, enabled as another delegate says.
    /// </summary>
    public class ReportDelegateCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public ReportDelegateCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        /// <summary>
        /// A command running a delegate that takes no parameter, always enabled.
        /// </summary>
        public ReportDelegateCommand(Action execute)
            : this(parameter => execute())
        {
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            if (execute != null)
            {
                execute(parameter);
            }
        }

        /// <summary>Runs the command without a parameter.</summary>
        public void Execute()
        {
            Execute(null);
        }
    }

    /// <summary>
    /// A command whose parameter is of type T (anything else is passed as default(T)).
    /// </summary>
    public class ReportDelegateCommand<T> : ICommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public ReportDelegateCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        private static T Cast(object parameter)
        {
            return parameter is T ? (T)parameter : default(T);
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(Cast(parameter));
        }

        public void Execute(object parameter)
        {
            if (execute != null)
            {
                execute(Cast(parameter));
            }
        }
    }
}
