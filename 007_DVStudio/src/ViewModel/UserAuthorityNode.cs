/*
 * Root tree node for user authority settings; its constructor builds three fixed, non-deletable
 * children for security areas, users and user types, each given this node as parent.
 */
using DiaView.MainFrame.Interface;
using DVStudio.Resources;

namespace DVStudio.ViewModel {
    /// <summary>
    /// 用户权限管理节点
    /// </summary>
    public class UserAuthorityNode : NodeBase {
        public UserAuthorityNode(ITreeNode parent) {
            Parent = parent;
            _caption = Resource.UserAuthorityNodeCaption;
            NodePath = Caption;
            Image = BitmapToBitmapImage(Resource.UserSetting);
            Children.Add(new SecurityAreaGroupNode(this) { IsDeletable = false });
            Children.Add(new UserGroupNode(this) { IsDeletable = false });
            Children.Add(new UserTypeGroupNode(this) { IsDeletable = false });
        }
    }

}
