/*
 * Holds the command, parameter and target that a ribbon button binds to, and raises
 * PropertyChanged with the property's name whenever any of the three is set, so bound controls
 * pick up the new value.
 */
namespace DVStudio.ViewModel
{
    using DIAView.Common;
    using Microsoft.Win32;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Input;

    public class RibbonButtonViewModel : INotifyPropertyChanged
    {
        ICommand _command;
        object _commandParameter;
        IInputElement _commandTarget;


        public ICommand Command
        {
            get
            {
                return this._command;
            }

            set
            {
                this._command = value;
                // Raised on every assignment, even when the new value equals the old one.
                OnPropertyChanged("Command");
            }
        }

        public object CommandParameter
        {
            get
            {
                return this._commandParameter;
            }

            set
            {
                this._commandParameter = value;
                OnPropertyChanged("CommandParameter");
            }
        }

        public IInputElement CommandTarget
        {
            get
            {
                return this._commandTarget;
            }

            set
            {
                this._commandTarget = value;
                OnPropertyChanged("CommandTarget");
            }
        }



        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when no handler is subscribed; the argument is a literal name that must
        /// match the property exactly, or bindings will not refresh.
        /// </summary>
        protected void OnPropertyChanged(string ee)
        {
            if(PropertyChanged!=null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(ee));
            }
        }
        /// <summary>
        /// All three properties start null until assigned.
        /// </summary>
        public RibbonButtonViewModel()
        {
           
        }
    }
}
