using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;

namespace PackageGenerator.ViewModel
{
    /// <summary>
    /// Base of the view models: change notification, the window they belong to, and message boxes.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        private const string Caption = "Package Generator";

        public event PropertyChangedEventHandler PropertyChanged;

        // Held as object so that the class loads where WPF doesn't (the tests under Mono).
        private object ownerWindow;

        /// <summary>
        /// The window this view model is shown in.
        /// </summary>
        public Window OwnerWindow
        {
            get { return (Window)ownerWindow; }
            set { ownerWindow = value; }
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Asks Yes or No.
        /// </summary>
        protected DialogResult ShowConfirmMessageBox(string message)
        {
            return System.Windows.Forms.MessageBox.Show(message, Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        protected void ShowErrorMessageBox(string message)
        {
            System.Windows.Forms.MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        protected void ShowInfoMessageBox(string message)
        {
            System.Windows.Forms.MessageBox.Show(message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
