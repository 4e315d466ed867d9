/*
 * Tree node for user types; like UserGroupNode, it reads the UserGroup of the current project's
 * "User" server applet, and CreateView shows that group's user type view model in a UserTypeView.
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
    public class UserTypeGroupNode : NodeBase {
        private UserGroup _userGroup;

        /// <summary>
        /// 用户组
        /// </summary>
        public UserGroup UserGroup {
            get { return _userGroup; }
            set {
                if (value != null) {
                    _userGroup = value;
                    RaisePropertyChanged("UserGroup");
                }
            }
        }

        public UserTypeGroupNode(ITreeNode parent) {
            Parent = parent;
            _caption = Resource.UserTypeGroupNodeCaption;
            NodePath = Caption;
            Image = BitmapToBitmapImage(Resource.UserType);
            ProjectManager manager = ProjectManager.CreateInstance();
            // Adds the "User" applet when it is missing, so this node works whichever of the user
            // nodes is built first.
            if (!manager.CurrentProject.ServerApplets.ContainsKey("User")) {
                manager.CurrentProject.AddApplet("User", "", false, false, false);
            }
            UserApplet applet = (manager.CurrentProject.ServerApplets["User"]) as UserApplet;
            _userGroup = applet.UserGroup;
            // GetInstance is called once at construction when a group exists, but its return value
            // is not kept; CreateView calls it again with the same arguments.
            if ((applet != null) && (_userGroup != null)) {
                UserTypeGroupViewModel.GetInstance(_userGroup, false);
            }
        }

        public override object CreateView() {
            return new UserTypeView(UserTypeGroupViewModel.GetInstance(_userGroup, false));
        }
    }

}
