/*
 * Keeps the user types of a UserGroup as an editable, ordered list of UserTypeViewModel items,
 * plus a case-insensitive name dictionary used to make default names unique. GetInstance shares
 * one instance per group behind a lock, while the public constructor and isNewInstance give
 * unshared objects. Adding, inserting or deleting types sets IsChanged, and Save rebuilds the
 * group's UserTypeCollection in display order and calls the applet's OnSave. Deleting a type
 * clears UserTypeName on the users that had it, and any change to the list re-filters each user's
 * SecurityAreaNamelist against the current type names.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LantaDex.RTDB.Config.Common;
using DIAView.Common.Helpers;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.User;
using LantaDex.RTDB.Config.Resources;


namespace LantaDex.RTDB.Config.UserAuthority.ViewModel
{
    /// <summary>
    ///     用户组ViewModel
    ///  </summary>
    public class UserTypeGroupViewModel : NotificationObject
    {
        #region Fields

        /// <summary>
        /// Init reads UserTypeCollection from this group and Save writes it back. GetInstance
        /// reuses the shared instance only for the same group object.
        /// </summary>
        private UserGroup userGroup;
        /// <summary>
        /// Display order of the types, which Save keeps. The Children getter creates it lazily
        /// during Init.
        /// </summary>
        private BufferedObservableCollection<UserTypeViewModel> children;
        /// <summary>
        /// Keys ignore case, so the uniqueness checks treat "Type" and "TYPE" as one name.
        /// InitSelectUserType and SetUserUserTypeEmpty compare names exactly.
        /// </summary>
        private Dictionary<string, UserTypeViewModel> userTypeViewModels;
        /// <summary>
        /// Raised by edits and collection changes, and cleared by Init and Save. Save is a no-op
        /// while it is false.
        /// </summary>
        private bool isChanged;

        #endregion

        #region Public Properies

         /// <summary>
        ///     取得或设置用户组
        ///     </summary>
        public UserGroup UserTypeGroup
        {
            get { return userGroup; }
            set
            {
                // Null is ignored. Setting a group does not reload Children until Init runs.
                if (value == null) return;
                userGroup = value;
                RaisePropertyChanged(()=>UserTypeGroup);
            }
        }
        /// <summary>
        ///     设置静态实例为null
        ///     </summary>
        internal static void ClearStaticInstance()
        {
            if (instance == null) return;

            // Detaching first stops the released object from marking changes or rewriting users
            // when its list changes.
            instance.children.CollectionChanged -= instance.Children_CollectionChanged;
            instance = null;
        }
        /// <summary>
        ///     Gets the children.
        ///     </summary>
        public BufferedObservableCollection<UserTypeViewModel> Children
        {
            get { return children ?? (children = new BufferedObservableCollection<UserTypeViewModel>()); }
        }

        /// <summary>
        ///     Gets the user type view models.
        ///     </summary>
        public Dictionary<string, UserTypeViewModel> UserTypeViewModels
        {
            get { return userTypeViewModels ?? (userTypeViewModels = new Dictionary<string, UserTypeViewModel>(StringComparer.InvariantCultureIgnoreCase)); }
        }

        ///<summary>
        ///页面数据改变标记。
        ///     </summary>
        public bool IsChanged
        {
            get { return isChanged; }
            set
            {
                isChanged = value;
                RaisePropertyChanged(() => this.IsChanged);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Public, so objects can also be built outside GetInstance, and those are not shared. The
        /// handler is attached only after Init, so loading stored types triggers no change handling
        /// and leaves IsChanged false.
        /// </summary>
        public UserTypeGroupViewModel(UserGroup userGroup)
        {
            this.userGroup = userGroup;
            Init();
            children.CollectionChanged += Children_CollectionChanged;
        }
        #endregion
        #region 处理事件

        /// <summary>
        ///     Handles the CollectionChanged event of the Children control.
        ///     </summary>
        private void Children_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Removals carry no NewItems but still resynchronise users and set IsChanged. The
            // ContainsKey guard covers items that AddUserType or InsertUserType has already
            // registered.
            if (e.NewItems != null)
                foreach (var item in e.NewItems.OfType<UserTypeViewModel>())
                {
                    if (String.IsNullOrEmpty(item.Name))
                    {
                        item.Name = GenerateChildUserTypeDefaultUniqueName();
                    }
                    if (!UserTypeViewModels.ContainsKey(item.Name))
                    {
                        UserTypeViewModels.Add(item.Name, item);
                    }
                }
            SynchronousUserName();
            IsChanged = true;
        }

        /// <summary>
        ///同步更新用户的安全区域名称列表。
        ///     </summary>
        private void SynchronousUserName()
        {
            // Each user that is not SystemAdmin and has a non-empty UserTypeName keeps only the
            // entries of SecurityAreaNamelist that exactly match a name in this type list, in
            // their original order. For example, types {T1, T2} and "T2,X" give "T2". Users with
            // no type, SystemAdmin users and users left with no match get null.
            var userGroupViewModel = UserGroupViewModel.GetInstance(UserTypeGroup);
            string namelist = null;
            List<string> names = Children.Select(item => item.Name).ToList();
            List<UserViewModel> users = userGroupViewModel.Children.ToList();
            foreach (var item in users)
            {
                if (item.UserTypeName != "SystemAdmin")
                {
                    if (!string.IsNullOrEmpty(item.UserTypeName) && item.SecurityAreaNamelist != null)
                    {
                        string[] nameArr = item.SecurityAreaNamelist.Split(',');
                        foreach (string name in nameArr)
                        {
                            if (names.Contains(name))
                            {
                                namelist = namelist == null ? name : namelist + "," + name; // 拼接字符串;
                            }
                        }
                    }
                }
                item.SecurityAreaNamelist = namelist; // 设置安全区域名称;
                // Cleared so the next user is built from an empty list.
                namelist = null;
            }
        }

        #endregion

        #region 静态实例
        private static UserTypeGroupViewModel instance;

        private static readonly object SynLockObject = new object();
        public static UserTypeGroupViewModel GetInstance(UserGroup userGroup,bool isNewInstance=false)
        {
            // Null gives null. isNewInstance returns a fresh object without storing it.
            if (userGroup == null) return null;
            if (isNewInstance) return new UserTypeGroupViewModel(userGroup);
            lock (SynLockObject)
            {
                // A different group object replaces the shared instance, and the old instance is
                // dropped.
                if (instance == null || instance.userGroup != userGroup)
                {
                    return instance = new UserTypeGroupViewModel(userGroup);
                }
                return instance;
            }
        }

        /// <summary>
        ///     判断是否是封装在静态实例中。
        ///     </summary>
        internal static bool ContainedInstance(UserGroup userGroup)
        {
            if (userGroup == null) return false;
            lock (SynLockObject)
            {
                // Compared by reference, like GetInstance.
                if (instance != null && instance.userGroup == userGroup) //判断用户组是否相同。
                    return true;
            }
             return false;
        }
        #endregion

        #region 用户类型相关方法

        /// <summary>
        ///     Closes the view model.
        ///     </summary>
        public void Close()
        {
            children.CollectionChanged -= Children_CollectionChanged;
            // Sets the shared field to null whenever userGroup is non-null, even if this object is
            // not the stored instance.
            if (userGroup != null) instance = null;
        }

        /// <summary>
        ///     取得选中的用户类型名称
        ///     </summary>
        public string ConfirmSelect()
        {
            // Joins the checked type names with commas in list order and returns "" when none is
            // checked. Save is called first and writes only after an edit.
            string typeNamelist = "";
            List<UserTypeViewModel> userTypes=Children.ToList();

            foreach (var userType in userTypes)
            {
                if (!userType.IsChecked)
                {
                    continue;
                }
                if (typeNamelist == "")
                    typeNamelist = userType.Name;
                else
                {
                    typeNamelist = typeNamelist + "," + userType.Name; // 拼接字符串
                }
            }
            Save();
            return typeNamelist;
        }

        /// <summary>
        ///     初始化选中的用户类型
        ///     </summary>
        public void InitSelectUserType(string  userTypeNamelist)
        {
            List<UserTypeViewModel> userTypes = Children.ToList();
            foreach (var userType in userTypes)
            {
                // All types are unchecked first, and a null list returns with nothing checked.
                userType.IsChecked = false;
            }
            string namelist = userTypeNamelist;
            if (namelist == null) return;
            string[] names = namelist.Split(',');
            foreach (var name in names)
            {
                // Case-sensitive lookup, so a listed name with no exact match is ignored.
                var userType=Children.FirstOrDefault(m => m.Name == name);
                if (userType != null) userType.IsChecked = true;
            }

        }

        /// <summary>
        ///     全部选择用户类型
        ///     </summary>
        public void SelectAll()
        {
            List<UserTypeViewModel> userTypes = Children.ToList();
    
            foreach (var userType in userTypes)
            {
                userType.IsChecked = true;
            }
         }

        /// <summary>
        ///     全部清除用户类型
        ///     </summary>
        public void SelectClear()
        {
            List<UserTypeViewModel> userTypes = Children.ToList();

            foreach (var userType in userTypes)
            {
                userType.IsChecked = false;
            }
        }

        /// <summary>
        ///     增加用户类型对话框用
        ///     </summary>
        public UserTypeViewModel UserTypeListAddUserType(string name)
        {
            // The caller's name replaces the generated one only after the generated name has been
            // registered in UserTypeViewModels.
            UserTypeViewModel userTypeViewModel = AddUserType();
            userTypeViewModel.Name = name;            //改变名称
            return userTypeViewModel;
        }
        /// <summary>
        /// Adds a user type.
        ///     </summary>
        public UserTypeViewModel AddUserType()
        {
            // The last type serves as the template, and an empty list gives index -1 and a
            // default-named type. NameText is set from the generated name here, whereas
            // InsertUserType does not set it.
            UserTypeInfo  userType = CreatNewUserType(children.Count - 1);
            var userTypeViewModel = new UserTypeViewModel(userType, this);
            userTypeViewModel.NameText = userType.Name;
            children.Add(userTypeViewModel);
            // The CollectionChanged handler registers the same name, so this check prevents a
            // duplicate-key exception whichever runs first.
            if (!UserTypeViewModels.ContainsKey(userTypeViewModel.Name))
            {
                UserTypeViewModels.Add(userTypeViewModel.Name, userTypeViewModel);
            }
            children.Flush();
            IsChanged = true;
            return userTypeViewModel;
        }

        /// <summary>
        ///     Inserts a user type.
        ///     </summary>
        public UserTypeViewModel InsertUserType(IList selectedModels)
        {
            int index = 0;
            // One selected object that is not a user type means appending at the end.
            if (selectedModels.Count == 1 && !selectedModels.OfType<UserTypeViewModel>().Any())
            {
                return AddUserType();
            }
            // The type is copied from the last selected type and inserted at that type's index,
            // which pushes it down. No selection leaves index 0, so the first type is copied to
            // the top. An empty list yields a default-named type.
            if (selectedModels.Count>0)
                index = children.IndexOf(selectedModels.OfType<UserTypeViewModel>().Last());

            UserTypeInfo userType = CreatNewUserType(index);

            var platformViewModel = new UserTypeViewModel(userType, this);
            {
                children.Insert(index, platformViewModel);
                if (!UserTypeViewModels.ContainsKey(platformViewModel.Name))
                {
                    UserTypeViewModels.Add(platformViewModel.Name, platformViewModel);
                }

                children.Flush();
                IsChanged = true;
                return platformViewModel;
            }
        }


        /// <summary>
        ///  创建用户类型
        ///     </summary>
      internal UserTypeInfo CreatNewUserType(int index)
        {
            // Indexes outside the list, such as -1 for an empty list, produce a default-named
            // type.
            if (index < 0 || index >= children.Count)
            {
                return CreateAnalogUserType();
            }
            return CreatNewUserType(children[index]);
        }

        /// <summary>
        ///     增加用户类型
        ///     </summary>
        private UserTypeInfo CreateAnalogUserType()
        {
            return new UserTypeInfo
            {
                Name = GenerateChildUserTypeDefaultUniqueName()
            };
        }
        /// <summary>
        ///     创建新用户类型
        ///     </summary>
        internal UserTypeInfo CreatNewUserType(UserTypeViewModel userTypeViewModel, bool isGenerateUniqueName = true)
        {
            if (userTypeViewModel == null)
            {

                return CreateAnalogUserType();
            }
            // The clone keeps the source's settings, and its name stays the source's when
            // isGenerateUniqueName is false.
            UserTypeInfo newUserType = userTypeViewModel.Clone();

            if (isGenerateUniqueName)
            {
                // The name is derived from the source's name via ConverHelper.SpiltName and then
                // numbered. It can equal the source name only if that name is not in
                // UserTypeViewModels, and in that case the default base name is used.
                string s = GenerateChildUserTypeDefaultUniqueName(userTypeViewModel.Name);
                newUserType.Name = s;
                if (newUserType.Name == userTypeViewModel.Name)
                {
                    newUserType.Name = GenerateChildUserTypeDefaultUniqueName();
                }
            }
            return newUserType;
        }
        /// <summary>
        /// Deletes the selected user types.
        ///     </summary>
        public UserTypeViewModel DeleteUserType(IList selectedModels)
        {
            // Index of the last type handled, used to pick the item returned. It is -1 if the
            // final entry was not found.
            int deleteFlag = -1;
            List<string> userTypeNames = new List<string>();//要删除的用户类型名称列表
            // Empties the caller's list by always handling its first entry. Entries that are not
            // types, or not in children, are just dropped from it.
            while (selectedModels.Count > 0)
            {
                UserTypeViewModel viewModel = selectedModels[0] as UserTypeViewModel;
                if (viewModel != null)
                {
                    deleteFlag = children.IndexOf(viewModel);
                    if (deleteFlag >= 0)
                    {
                        int count = selectedModels.Count;

                        UserTypeViewModels.Remove(viewModel.Name);
                        
                        children.RemoveAt(deleteFlag);
                        userTypeNames.Add(viewModel.Name);
                        // Guards against removing the entry twice when deleting from children has
                        // already shortened a selectedModels list bound to the same items.
                        if (count == selectedModels.Count)
                        {
                            selectedModels.RemoveAt(0);
                        }
                    }
                    else
                    {
                        selectedModels.RemoveAt(0);
                    }
                }
                else
                {
                    selectedModels.RemoveAt(0);
                }
            }
            // Users whose UserTypeName exactly matches a deleted name get an empty string, and
            // other users are untouched.
            SetUserUserTypeEmpty(userTypeNames);
            children.Flush();
            IsChanged = true;
            // Clamps to the new last item. For example, deleting A from A,B gives index 0, so B is
            // returned. An empty list or a final entry that was not found returns null.
            if (deleteFlag >= children.Count)
            {
                deleteFlag = children.Count - 1;
            }
            return deleteFlag >= 0 ? children[deleteFlag] : null;
        }

        /// <summary>
        /// 将用户里存的用户类型，设置为空。
        ///     </summary>
        /// <param name="userTypeNames"></param>
        public void SetUserUserTypeEmpty(List<string> userTypeNames)
        {
            // Users come from the current project's "User" applet rather than from userGroup.
            Project project = ProjectManager.CreateInstance().CurrentProject;
            var userApplet = project.ServerApplets["User"] as UserApplet;
            var userGroupViewModel = UserGroupViewModel.GetInstance(userApplet.UserGroup);
            userGroupViewModel.Children.ForEach(p =>
            {
                if (userTypeNames.IndexOf(p.UserTypeName) == -1)
                {
                    return;
                }
                p.UserTypeName = string.Empty;
            });
        }
        /// <summary>
        ///     保存用户类型。
        ///     </summary>
        public void Save()
        {
            if (!IsChanged)
            {
                return;
            }
            // Rebuilt in display order, with each view model first saving its fields into its
            // UserType.
            userGroup.UserTypeCollection.Clear();
            List<UserTypeViewModel> userTypes = Children.ToList();
            foreach (var userType in userTypes)
            {
                userType.Save();
                userGroup.UserTypeCollection.Add(userType.UserType);
            }
            // The applet persists the finished collection, and only after that is IsChanged
            // cleared.
            userGroup.UserAppletContext.UserApplet.OnSave();
            IsChanged = false;
        }

        /// <summary>
        ///     加载用户类型。
        ///     </summary>
        public void Init()
        {
            // On a later call, clearing and refilling trigger the handler and set IsChanged. The
            // reset at the end keeps a reload from counting as an edit.
            Children.Clear();
            UserTypeViewModels.Clear();
            foreach (var userType in UserTypeGroup.UserTypeCollection)
            {
                var userTypeViewModel = new UserTypeViewModel(userType, this);
                children.Add(userTypeViewModel);
                // A name that repeats ignoring case keeps the first item in the dictionary, while
                // all items stay in Children.
                if (!UserTypeViewModels.ContainsKey(userTypeViewModel.Name))
                {
                    UserTypeViewModels.Add(userTypeViewModel.Name, userTypeViewModel);
                }
            }
            Children.ClearBuffer();
            IsChanged = false;
        }

        /// <summary>
        ///     Generates the default unique name.
        ///     </summary>
        private string GenerateChildUserTypeDefaultUniqueName(string basename = "")
        {
            // An empty base uses Resource.UserTypeName. The base is passed through
            // ConverHelper.SpiltName before numbering.
            if (basename == "")
                basename = Resource.UserTypeName;
            basename = ConverHelper.SpiltName(basename, "");
            string defaultName = GenerateChildDefaultUniqueName(basename);
            return defaultName;
        }

        /// <summary>
        ///     Generates the default unique name.
        ///     </summary>
        private string GenerateChildDefaultUniqueName(string baseName)
        {
            string name = baseName;
            int num = 1;

            while (true)
            {
                // Returns the base itself if free, otherwise base1, base2 and so on. For example,
                // with "T" and "T1" taken, "T2" is returned. Comparison ignores case.
                if (!UserTypeViewModels.ContainsKey(name))
                {
                    return name;
                }
                name = String.Format("{0}{1}", baseName, num);
                num++;
            }
        }
        #endregion
    }
}
