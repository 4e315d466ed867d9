/*
 * Supplies the security-area names for a selection dialog and closes that dialog as confirmed. The
 * names are read once, when the view model is built, from the User applet of the running server's
 * project. The caller reads SelectedSecurity, bound to the chosen entry, after the dialog returns.
 */
using DIAView.Common.Project;
using DVStudio.WindowSearchAndReplace.WindowControl.Command;
using DVStudio.WindowSearchAndReplace.WindowControl.Model;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.User;
using System.Collections.ObjectModel;
using System.Windows;
using DVStudio.WindowSearchAndReplace.Helper;

namespace DVStudio.WindowSearchAndReplace.WindowControl.ViewModel
{
    public class SecuritySelectViewModel : PropertyChangedBase
    {
        #region Fields
        private ObservableCollection<string> _securityCollection;
        private string _selectedSecurity;
        /// <summary>
        /// The dialog that ExitExecute closes.
        /// </summary>
        public Window MyWindow;
        #endregion

        #region UI绑定
        public ObservableCollection<string> SecurityCollection
        {
            get
            {
                return this._securityCollection;
            }

            set
            {
                if (this._securityCollection != value)
                {
                    this._securityCollection = value;
                    OnPropertyChanged("SecurityCollection");
                }
            }
        }

        public string SelectedSecurity
        {
            get
            {
                return this._selectedSecurity;
            }

            set
            {
                if (this._selectedSecurity != value)
                {
                    this._selectedSecurity = value;
                    OnPropertyChanged("SelectedSecurity");
                }
            }
        }

        public RelayCommand ExitCommand { get; set; }

        #endregion

        #region Construct

        public SecuritySelectViewModel(Window window)
        {
            MyWindow = window;
            // Without a User applet, SecurityCollection stays null and the dialog has nothing to
            // list.
            var userApp = ScadaServer.GetInstance(true).Project.ServerApplets["User"] as UserApplet;
            if (userApp != null)
            {
                var pathList = userApp.UserGroup.SecurityAreaCollection.GetNameList();
                SecurityCollection = new ObservableCollection<string>(pathList);
            }
            ExitCommand = new RelayCommand(ExitExecute, null);
        }

        private void ExitExecute(object obj)
        {
            // DialogResult true tells the caller, which opened the window with ShowDialog, that a
            // choice was made; WPF only allows setting it on a window shown that way.
            MyWindow.DialogResult = true;
            MyWindow.Close();
        }

        #endregion

    }
}
