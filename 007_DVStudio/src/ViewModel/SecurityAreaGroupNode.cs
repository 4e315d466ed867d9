/*
 * Provides the top-level security area node, bound to the root user group of the project's "User"
 * server applet; the constructor adds that applet to the current project when it is missing. The
 * node's browser command opens a modal window, and its view is the security area editor for the
 * root group.
 */
using System.Windows;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.RTDBCrossRef;
using LantaDex.RTDB.Config.UserAuthority.View;
using LantaDex.RTDB.Config.UserAuthority.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.User;
using DVStudio.Resources;

namespace DVStudio.ViewModel
{
    public class SecurityAreaGroupNode : NodeBase
    {
        /// <summary>
        /// Root user group taken from the User applet; the setter ignores null.
        /// </summary>
        private UserGroup _userGroup;
        /// <summary>
        /// root user group
        /// </summary>
        public UserGroup UserGroup
        {
            get { return _userGroup; }
            set
            {
                if (value != null)
                {
                    _userGroup = value;
                    RaisePropertyChanged("UserGroup");
                }
            }
        }

        public SecurityAreaGroupNode(ITreeNode parent)
        {
            Parent = parent;
            _caption = Resource.SecurityAreaGroupNodeCaption;
            NodePath = Caption;
            Image = BitmapToBitmapImage(Resource.SecurityArea);
            SCADA.RTDB.Framework.ProjectManager projectManager = SCADA.RTDB.Framework.ProjectManager.CreateInstance();
            const string str = "User";
            // When absent, the applet is added before the lookup below reads the entry under this
            // key.
            if (!projectManager.CurrentProject.ServerApplets.ContainsKey(str))
            {
                projectManager.CurrentProject.AddApplet(str, "", false, false, false);
            }
            UserApplet UserApplet = projectManager.CurrentProject.ServerApplets[str] as UserApplet;
            _userGroup = UserApplet.UserGroup;
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = Resource.SecurityareaBrowser,
                    Command = new DelegateCommand<object>(o => UseBrowser()),
                    Icon = new Image { Source = BitmapToBitmapImage(Resource.Find), Height = 16, Width = 16 }
                }
            };
            ContextItemsVisibility = true;
        }

        private void UseBrowser()
        {
            // The window is modal and centred on the main window that owns it, so the call returns
            // only after the window closes.
            System.Windows.Window view = SecurityAreaRefView.CreateVisualObjectWindow();
            view.Owner = Application.Current.MainWindow;
            view.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            view.ShowDialog();
        }

        public override object CreateView()
        {
            return new SecurityAreaView(SecurityAreaGroupViewModel.GetInstance(_userGroup));
        }
    }
}
