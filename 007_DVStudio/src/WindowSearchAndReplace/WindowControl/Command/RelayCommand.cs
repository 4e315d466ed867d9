/*
 * A generic command that forwards to delegates, plus an object-typed variant. A missing canExecute
 * defaults to always true, and the parameter is cast to T before each call.
 */
using System;

namespace DVStudio.WindowSearchAndReplace.WindowControl.Command
{
    public class RelayCommand<T> : CommandBase
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;
        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            // A null execute is rejected at construction, so OnExecute can call it unchecked.
            if (execute == null)
            {
                throw new ArgumentNullException(nameof(execute));
            }

            if (canExecute == null)
            {
                canExecute = _ => true;
            }

            _execute = execute;
            _canExecute = canExecute;
        }

        public override bool CanExecute(object parameter)
        {
            // The cast throws when the parameter is not a T, and also when it is null and T is a
            // value type.
            return _canExecute((T)parameter);
        }

        protected override void OnExecute(object parameter)
        {
            _execute((T)parameter);
        }
    }

    /// <summary>
    /// The non-generic form uses object, so any parameter, null included, passes the cast.
    /// </summary>
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }
}
