/*
 * Tree node for the project's user group: the constructor takes the UserGroup from the current
 * project's "User" server applet, and CreateView wraps that group's view model in a UserView.
 */
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.UserAuthority.View;
using System.Windows.Controls;
using LantaDex.RTDB.Config.UserAuthority.ViewModel;
using DVStudio.Resources;
using SCADA.RTDB.Model.User;
using SCADA.RTDB.Framework;

namespace DVStudio.ViewModel {
    /// <summary>
    /// 用户权限分组节点
    /// </summary>
    public class UserGroupNode : NodeBase {
        private UserGroup _userGroup;

        /// <summary>
        /// 用户组
        /// </summary>
        public UserGroup UserGroup {
            get { return _userGroup; }
            // Null assignments are ignored, so the property keeps its last non-null group and
            // raises no change notification for them.
            set {
                if (value != null) {
                    _userGroup = value;
                    RaisePropertyChanged("UserGroup");
                }
            }
        }

        public UserGroupNode(ITreeNode parent) {
            Parent = parent;
            _caption = Resource.UserGroupNodeCaption;
            NodePath = Caption;
            Image = BitmapToBitmapImage(Resource.User);
            ProjectManager manager = ProjectManager.CreateInstance();
            // Registers the "User" applet when it is absent so the indexer below finds the key;
            // constructing the node again does not add it twice.
            if (!manager.CurrentProject.ServerApplets.ContainsKey("User")) {
                manager.CurrentProject.AddApplet("User", "", false, false, false);
            }
            UserApplet applet = (manager.CurrentProject.ServerApplets["User"]) as UserApplet;
            _userGroup = applet.UserGroup;
        }

        public override object CreateView() {
            return new UserView(UserGroupViewModel.GetInstance(_userGroup, false));
        }
    }

}
