/*
 * Wraps a UserGroup model for editing: it builds one UserViewModel per user, keeps them both in
 * display order (Children) and in a case-insensitive name lookup (UserViewModels), and writes the
 * order back to the model on Save. GetInstance hands out one shared instance per UserGroup object,
 * and Close or ClearStaticInstance drops it so the next call builds a fresh one. Add, insert and
 * delete keep Children and UserViewModels in step and set IsChanged, which Save checks and resets.
 * On load, a SystemAdmin user is added at the front if no user has that type. UserType supplies
 * display names for the user type keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model.User;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.UserAuthority.ViewModel
{
    /// <summary>
    /// 用户组视图模型类
    /// </summary>
    public class UserGroupViewModel : NotificationObject
    {
        private UserGroup _userGroup;

        public UserGroup UserGroup
        {
            get { return _userGroup; }
            set
            {
                // A null assignment is ignored: the previous group stays and no change
                // notification is raised.
                if (value != null)
                {
                    _userGroup = value;
                    RaisePropertyChanged("UserGroup");
                }
            }
        }

        /// <summary>
        /// 静态单例对象
        /// </summary>
        private static UserGroupViewModel _instance;

        /// <summary>
        /// 数据清空 工具方法
        /// </summary>
        internal static void ClearStaticInstance() {
            // The next GetInstance call then builds a new view model instead of returning the old
            // one.
            _instance = null;
        }

        /// <summary>
        /// 获取或设置 密码规则的视图模型
        /// </summary>
        private PasswordRuleViewModel _passwordRuleViewModel;
        public PasswordRuleViewModel PasswordRuleViewModel
        {
            get { return _passwordRuleViewModel; }
            set { _passwordRuleViewModel = value; }
        }

        /// <summary>
        /// 获取或设置 用户类型视图模型 list
        /// </summary>
        private UserTypeGroupViewModel _userTypeGroupViewModel;

        public UserTypeGroupViewModel UserTypeGroupVM
        {
            get { return _userTypeGroupViewModel; }
            set { _userTypeGroupViewModel = value; }
        }


        /// <summary>
        /// 获取 子用户 视图模型列表
        /// </summary>
        private BufferedObservableCollection<UserViewModel> _children;

        public BufferedObservableCollection<UserViewModel> Children
        {
            // Created lazily so that Init, which runs from the constructor, can call Clear on it.
            get { return _children ?? (_children = new BufferedObservableCollection<UserViewModel>()); }
        }

        /// <summary>
        /// 存储UserViewModel类型的键/值对
        /// </summary>
        private Dictionary<string, UserViewModel> _userViewModels;

        public Dictionary<string, UserViewModel> UserViewModels
        {
            // Keys compare case-insensitively with the invariant culture, so "User1" and "user1"
            // collide; GenerateChildDefaultUniqueName relies on this when it picks names.
            get { return _userViewModels ?? (_userViewModels = new Dictionary<string, UserViewModel>(StringComparer.InvariantCultureIgnoreCase)); }
        }

        /// <summary>
        /// 存储UserGroupViewModel是否发生变化
        /// </summary>
        private bool _isChanged;

        /// <summary>
        /// Set to true by AddUser, InsertUser and DeleteUser; reset to false by Init and at the end
        /// of Save.
        /// </summary>
        public bool IsChanged
        {
            get { return _isChanged; }
            set
            {
                _isChanged = value;
                RaisePropertyChanged("IsChanged");
            }
        }

        private bool _isShowCardNo;

        public bool IsShowCardNo
        {
            get { return _isShowCardNo; }
            set
            {
                _isShowCardNo = value;
                RaisePropertyChanged("IsShowCardNo");
            }
        }

        /// <summary>
        /// 账户管理配置
        /// </summary>
        private bool _isEnabledSign = false;

        public bool IsEnabledSign
        {
            get { return _isEnabledSign; }
            set
            {
                _isEnabledSign = value;
                // PasswordRuleViewModel is created in Init, so this setter only works after
                // construction; it raises no change notification and does not call
                // EnabledSignUpdate.
                this.PasswordRuleViewModel.IsDisabledSign = !_isEnabledSign;
            }
        }

        #region 构造函数


        /// <summary>
        /// Private, so instances come only from GetInstance.
        /// </summary>
        private UserGroupViewModel(UserGroup userGroup)
        {
            _userGroup = userGroup;
            Init();
        }
        #endregion

        /// <summary>
        /// 静态方法 返回当前实例
        /// </summary>
        /// <param name="userGroup">需要展示的 用户数据</param>
        /// <param name="isNewInstance">是否展示新的对象实例</param>
        /// <returns></returns>
        public static UserGroupViewModel GetInstance(UserGroup userGroup, bool isNewInstance = false)
        {
            // With isNewInstance the result is not cached, and the shared instance stays as it
            // was.
            if (isNewInstance) return new UserGroupViewModel(userGroup);

            lock (SynLockObject)
            {
                // A cached instance is reused only for the very same UserGroup object; any other
                // group object replaces the shared instance, and the old one is no longer
                // returned.
                if (_instance == null || !ReferenceEquals(_instance.UserGroup, userGroup))
                {
                    return _instance = new UserGroupViewModel(userGroup);
                }
            }
            return _instance;
        }

        public void Close()
        {
            // Clears the shared slot even when this is not the cached instance, for example one
            // made with isNewInstance.
            if (UserGroup != null)
            {
                _instance = null;
            }
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        public UserViewModel AddUser()
        {
            // Count - 1 uses the last user as the template, so with three users Children[2] is
            // copied and the copy is appended; with an empty list the index is -1 and a default
            // user is made.
            var user = CreatNewUser(Children.Count - 1);
            var userViewModel = new UserViewModel(user, this);
            Children.Add(userViewModel);
            // The name was just generated to be unique, so the key is normally absent.
            if (!UserViewModels.ContainsKey(userViewModel.Name))
            {
                UserViewModels.Add(userViewModel.Name, userViewModel);
            }
            // Flush is called only after both collections are updated.
            Children.Flush();
            IsChanged = true;

            return userViewModel;
        }

        /// <summary>
        /// 添加用户
        /// </summary>
        /// <param name="selectedModels"></param>
        public UserViewModel InsertUser(IList selectedModels)
        {
            // With an empty selection the index stays 0: Children[0] is the template and the new
            // user goes to the front.
            var newUserIndex = 0;

            // A single selected item that is not a user falls back to appending at the end.
            if (selectedModels.Count == 1 && !selectedModels.OfType<UserViewModel>().Any())
            {
                return AddUser();
            }

            if (selectedModels.Count > 0)
            {
                // The new user copies the last selected user and takes its position, pushing it
                // down; for example, selected index 3 means template Children[3], inserted at 3,
                // and the old user moves to 4.
                newUserIndex = Children.IndexOf(selectedModels.OfType<UserViewModel>().Last());
                newUserIndex = newUserIndex == 0 ? 1 : newUserIndex;    // 新用户的索引不能为0，因为当前用户SystemAdmin，索引为0，不能被更改
            }

            var user = CreatNewUser(newUserIndex);
            var userViewModel = new UserViewModel(user, this);

            Children.Insert(newUserIndex, userViewModel);
            if (!UserViewModels.ContainsKey(userViewModel.Name))
            {
                UserViewModels.Add(userViewModel.Name, userViewModel);
            }
            Children.Flush();
            IsChanged = true;

            return userViewModel;
        }

        /// <summary>
        /// 根据索引处的用户创建新用户，索引无效时创建默认用户
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        internal User CreatNewUser(int index)
        {
            User user;
            // Out of range covers -1 from AddUser on an empty list and 1 from InsertUser when only
            // one user exists.
            if (index < 0 || index >= Children.Count)
            {
                user = CreateUser();
            }
            else
            {
                user = CreatNewUser(Children[index], true);
            }
            if (IsEnabledSign)
            {
                // Sign-mode setup is applied to every new user, both templated and default.
                UserViewModel.EnabledSignUserInitialize(user);
            }
            return user;
        }

        /// <summary>
        /// 创建默认用户
        /// </summary>
        /// <returns></returns>
        private User CreateUser()
        {
            return new User { Name = GenerateChildUserDefaultUniqueName("") };
        }

        /// <summary>
        /// 以指定用户为模板创建新用户
        /// </summary>
        /// <param name="userViewModel"></param>
        /// <param name="isGenerateUniqueName"></param>
        /// <returns></returns>
        internal User CreatNewUser(UserViewModel userViewModel, bool isGenerateUniqueName = true)
        {
            if (userViewModel == null)
            {
                return CreateUser();
            }

            // The default name is set first; when isGenerateUniqueName is false, nothing else is
            // copied from the template.
            var user = new User { Name = GenerateChildUserDefaultUniqueName("") };
            if (isGenerateUniqueName)
            {
                // Copies of SystemAdmin are numbered from Resource.User instead of the admin's own
                // name.
                var baseName = userViewModel.Name == "SystemAdmin" ? Resource.User : userViewModel.Name;
                user.Name = GenerateChildUserDefaultUniqueName(baseName);
                // If numbering returns the template's own name, the default Resource.User base is
                // used instead.
                if (user.Name == userViewModel.Name)
                {
                    user.Name = GenerateChildUserDefaultUniqueName("");
                }
                user.AutoLogoffTime = userViewModel.AutoLogoffTime;
                // The SystemAdmin type is never copied: such copies become Operator and keep no
                // description.
                user.UserTypeName = userViewModel.UserTypeName != "SystemAdmin" ? userViewModel.UserTypeName : "Operator";
                user.SecurityAreaNamelist = userViewModel.SecurityAreaNamelist;
                if (userViewModel.UserTypeName != "SystemAdmin")
                {
                    user.Description = userViewModel.Description;
                }
            }
            return user;
        }

        #region 删除临时用户 新方法

        /// <summary>
        /// 删除 子用户的 方法
        /// </summary>
        /// <param name="selectedModels"></param>
        /// <returns></returns>
        public UserViewModel DeleteUser(IList selectedModels)
        {
            // Holds the position of the last removed user, and the method uses it to pick the user
            // to return.
            int lastIndex = -1;
            UserViewModel systemUserViewModel = null;
            // The loop takes items from the head of selectedModels until that list is empty.
            while (selectedModels.Count > 0)
            {
                var selectedUserViewModel = selectedModels[0] as UserViewModel;
                if (selectedUserViewModel != null)
                {
                    lastIndex = Children.IndexOf(selectedUserViewModel);
                    if (lastIndex >= 0)
                    {
                        // If removing from Children already shrank selectedModels, the head is not
                        // removed again; otherwise a second selected item would be dropped without
                        // being deleted.
                        var oldCount = selectedModels.Count;
                        UserViewModels.Remove(selectedUserViewModel.Name);
                        Children.RemoveAt(lastIndex);
                        if (selectedModels.Count == oldCount)
                        {
                            // 这里要移除已经从Children移除的元素
                            selectedModels.RemoveAt(0);
                        }
                    }
                    else
                    {
                        selectedModels.RemoveAt(0);
                    }
                    // The SystemAdmin-typed user is removed like the others here and put back
                    // below.
                    if (selectedUserViewModel.UserTypeName == "SystemAdmin")
                    {
                        systemUserViewModel = selectedUserViewModel;
                    }
                }
                else
                {
                    selectedModels.RemoveAt(0);
                }
            }

            if (systemUserViewModel != null)
            {
                // The SystemAdmin user returns at the front, so a delete never removes it; if
                // several were selected, only the last one seen is restored.
                Children.Insert(0, systemUserViewModel);
                if (!UserViewModels.ContainsKey(systemUserViewModel.Name))
                {
                    UserViewModels.Add(systemUserViewModel.Name, systemUserViewModel);
                }
            }

            Children.Flush();
            IsChanged = true;
            // The index is clamped to the end of the list, so with 5 users, deleting index 4
            // returns Children[3]; an empty list gives -1 and null is returned.
            if (lastIndex >= Children.Count)
            {
                lastIndex = Children.Count - 1;
            }
            return lastIndex >= 0 ? Children[lastIndex] : null;
        }

        #endregion

        /// <summary>
        /// 保存方法
        /// </summary>
        public void Save()
        {
            // 先保存安全区数据
            var securityAreaGroupVM = SecurityAreaGroupViewModel.GetInstance(UserGroup, false);
            // Security area data is saved on its own flag, even when no user changed.
            if (securityAreaGroupVM.IsChanged)
            {
                securityAreaGroupVM.Save();
            }
            if (IsChanged)
            {
                // Password rules are saved only inside this branch, so only when IsChanged is
                // true.
                if (_passwordRuleViewModel.IsChanged)
                {
                    _passwordRuleViewModel.Save();
                }

                // 清空用户集合
                _userGroup.Users.Clear();
                // The model list is rebuilt from Children, so the displayed order becomes the
                // stored order and deleted users are gone.
                var children = Children.ToList();
                // 重新添加当前列表中的用户
                foreach (var user in children)
                {
                    _userGroup.Users.Add(user.User);
                    user.Save();
                }

                // The applet's OnSave runs once, after all users are written.
                _userGroup.UserAppletContext.UserApplet.OnSave();
                IsChanged = false;
            }
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            Children.Clear();
            UserViewModels.Clear();

            // If no user has the SystemAdmin type, one is inserted at index 0 and saved right
            // away, during load.
            if (UserGroup.Users.OfType<User>().All(m => m.UserTypeName != "SystemAdmin"))
            {
                var systemAdminUser = new User("SystemAdmin") {UserTypeName = "SystemAdmin", Description = Resource.SystemAdmin};
                UserGroup.Users.Insert(0, systemAdminUser);
                UserGroup.UserAppletContext.UserApplet.OnSave();
            }

            foreach (var user in UserGroup.Users)
            {
                var userViewModel = new UserViewModel(user,this);
                Children.Add(userViewModel);
                // Dictionary.Add throws if two users share a name, ignoring case.
                UserViewModels.Add(userViewModel.Name, userViewModel);
            }
            Children.ClearBuffer();

            // IsEnabledSign needs this object, so its setter can only be used after this line.
            _passwordRuleViewModel = new PasswordRuleViewModel(this);

            // The user type view model comes from that class's shared instance for the same group.
            UserTypeGroupVM = UserTypeGroupViewModel.GetInstance(_userGroup, false);

            // Loading, including the SystemAdmin insert, does not count as a pending change.
            IsChanged = false;

        }

        /// <summary>
        /// 获 取子用户 名称 默认 值 
        /// </summary>
        /// <param name="basename"></param>
        /// <returns></returns>
        private string GenerateChildUserDefaultUniqueName(string basename = "")
        {
            // 如果名称为空 则以 默认 子用户 作为 名称前缀
            if (basename == "") basename = Resource.User;
            // The base name passes through ConverHelper.SpiltName before numbering.
            basename = ConverHelper.SpiltName(basename, "");
            return GenerateChildDefaultUniqueName(basename);
        }

        /// <summary>
        /// 获取 子用户 默认名称
        /// </summary>
        /// <param name="baseName"></param>
        /// <returns></returns>

        private string GenerateChildDefaultUniqueName(string baseName)
        {
            // First the bare base is tried, then base1, base2 and so on; if "User" and "user1"
            // exist, the result is "User2".
            var uniqueName = baseName;
            var index = 1;

            while (true)
            {
                if (!UserViewModels.ContainsKey(uniqueName)) return uniqueName;
                uniqueName = string.Format("{0}{1}", baseName, index);
                index++;
            }
        }

        /// <summary>
        /// 策略有效性修改动作
        /// </summary>
        /// <param name="isEnabledSign"></param>
        public void EnabledSignUpdate(bool isEnabledSign)
        {

            // Turning signing off does nothing here; only enabling it updates users and rules.
            if (!isEnabledSign) return;
            // Every user gets the same date, today at midnight.
            var nowTime = DateTime.Today;
            foreach (var userViewModel in Children)
            {
                userViewModel.EnabledSignUpdate(nowTime);
            }
            this._passwordRuleViewModel.EnabledSignUpdate();

        }

        #region 线程锁对象

        /// <summary>
        /// 线程锁对象
        /// </summary>
        private static readonly object SynLockObject = new object();
        #endregion

    }

    /// <summary>
    /// Maps user type keys to localized display names; SelectUserTypes omits SystemAdmin.
    /// </summary>
    public static class UserType
    {
        private static Dictionary<string, string> _userTypes;
        public static Dictionary<string,string> UserTypes
        {
            get {
                // Built on first read without a lock; assigning null makes the next read rebuild
                // the three defaults.
                if (_userTypes == null) {
                    _userTypes = new Dictionary<string, string>();
                    _userTypes.Add("SystemAdmin", Resource.SystemAdmin);
                    _userTypes.Add("Admin",Resource.Admin);
                    _userTypes.Add("Operator", Resource.Operator);
                }
                return _userTypes;
            }
            set {
                _userTypes = value;
            }
        }

        private static Dictionary<string, string> _selectUserTypes;

        public static Dictionary<string, string> SelectUserTypes {
            get {
                // Built on first read with only Admin and Operator; assigning null likewise
                // restores these two.
                if (_selectUserTypes == null) {
                    _selectUserTypes = new Dictionary<string, string>();
                    _selectUserTypes.Add("Admin",Resource.Admin);
                    _selectUserTypes.Add("Operator", Resource.Operator);
                }
                return _selectUserTypes;
            }
            set {
                _selectUserTypes=value;
            }
        }
    }




}
