/*
 * Presents the security areas stored in a UserGroup as an editable list of SecurityAreaViewModel
 * items. The items are held both in an ordered BufferedObservableCollection and in a
 * case-insensitive name dictionary, and the add, insert and delete methods keep the two in step.
 * GetInstance shares one instance per group through a static field guarded by a lock, and Close or
 * ClearStaticInstance releases it. Edits set IsChanged, and Save copies the list back into the
 * group's SecurityAreaCollection in display order before calling the applet's OnSave. Changes to
 * Children are also pushed to the users in UserGroupViewModel, whose comma-separated
 * SecurityAreaNamelist values are cut down to the names that still exist.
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
    ///     安全区域组ViewModel
    ///  </summary>
    public class SecurityAreaGroupViewModel : NotificationObject
    {
        #region Fields

        /// <summary>
        /// The group whose SecurityAreaCollection Init loads and Save overwrites. GetInstance
        /// compares it by reference to decide whether the shared instance can be reused.
        /// </summary>
        private UserGroup userGroup;
        /// <summary>
        /// Display order of the areas, which Save keeps when it writes the model collection. The
        /// Children getter creates it lazily, and Init reaches that getter before the constructor
        /// subscribes to the collection.
        /// </summary>
        private BufferedObservableCollection<SecurityAreaViewModel> children;
        /// <summary>
        /// Name lookup used to test uniqueness when default names are generated. Keys ignore case,
        /// so "Area" and "AREA" count as one name, while the name-list filtering elsewhere compares
        /// names case-sensitively.
        /// </summary>
        private Dictionary<string, SecurityAreaViewModel> securityAreaViewModels;
        /// <summary>
        /// Set by every add, insert, delete or collection change and cleared by Init and Save. Save
        /// writes nothing while it is false.
        /// </summary>
        private bool isChanged;

        #endregion

        #region Public Properies

         /// <summary>
        ///     取得或设置用户组
        ///     </summary>
        public UserGroup SecurityArearGroup
        {
            get { return userGroup; }
            set
            {
                // A null assignment is ignored, so this setter never makes the group null.
                // Assigning a group does not reload Children; Init must run for that.
                if (value == null) return;
                userGroup = value;
                RaisePropertyChanged(()=>SecurityArearGroup);
            }
        }
        /// <summary>
        ///     设置静态实例为null
        ///     </summary>
        internal static void ClearStaticInstance()
        {
            if (instance == null) return;

            // The handler is detached before the reference is dropped, so the released object
            // stops marking changes and rewriting user area lists when its collection changes.
            instance.children.CollectionChanged -= instance.Children_CollectionChanged;
            instance = null;
        }
        /// <summary>
        ///     Gets the children.
        ///     </summary>
        public BufferedObservableCollection<SecurityAreaViewModel> Children
        {
            get { return children ?? (children = new BufferedObservableCollection<SecurityAreaViewModel>()); }
        }

        /// <summary>
        ///     Gets the security area view models.
        ///     </summary>
        public Dictionary<string, SecurityAreaViewModel> SecurityAreaViewModels
        {
            get { return securityAreaViewModels ?? (securityAreaViewModels = new Dictionary<string, SecurityAreaViewModel>(StringComparer.InvariantCultureIgnoreCase)); }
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
        /// Init runs before the CollectionChanged handler is attached, so loading the stored areas
        /// neither renames them nor rewrites the users' area lists, and IsChanged stays false.
        /// </summary>
        private SecurityAreaGroupViewModel(UserGroup userGroup)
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
            // NewItems is null for removals, yet the user lists are still resynchronised and the
            // page is marked changed. Items added without a name get a generated unique one. The
            // ContainsKey check stops a duplicate-key exception when AddSecurityArea or
            // InsertSecurityArea has already registered the same item.
            if (e.NewItems != null)
                foreach (var item in e.NewItems.OfType<SecurityAreaViewModel>())
                {
                    if (String.IsNullOrEmpty(item.Name))
                    {
                        item.Name = GenerateChildSecurityAreaDefaultUniqueName();
                    }
                    if (!SecurityAreaViewModels.ContainsKey(item.Name))
                    {
                        SecurityAreaViewModels.Add(item.Name, item);
                    }
                }
            SynchronousUserName();
            IsChanged = true;
        }

        /// <summary>
        /// 同步更新用户的权限区域名称。
        ///     </summary>
        private void SynchronousUserName()
        {
            // Works on the users of this group through UserGroupViewModel's shared instance. Each
            // non-SystemAdmin user keeps only the entries of SecurityAreaNamelist that exactly
            // match a current area name, in their original order. For example, areas {A, B} and
            // "A,C,B" give "A,B". When nothing matches, and for every SystemAdmin user, the list
            // is set to null rather than an empty string.
            var userGroupViewModel = UserGroupViewModel.GetInstance(SecurityArearGroup);
            string namelist = null;
            List<string> names = Children.Select(item => item.Name).ToList();
            List<UserViewModel> users = userGroupViewModel.Children.ToList();
            foreach (var item in users)
            {
                if (item.UserTypeName != "SystemAdmin")
                {
                    if (item.SecurityAreaNamelist != null)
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
                // Reset so the next user's list does not start with this user's names.
                namelist = null;
            }
        }

        #endregion

        #region 静态实例
        private static SecurityAreaGroupViewModel instance;

        private static readonly object SynLockObject = new object();
        public static SecurityAreaGroupViewModel GetInstance(UserGroup userGroup, bool isNewInstance = false)
        {
            // A null group yields null. With isNewInstance the caller gets a separate object that
            // is neither stored nor shared.
            if (userGroup == null) return null;
            if (isNewInstance) return new SecurityAreaGroupViewModel(userGroup);
            lock (SynLockObject)
            {
                // A request for a different group object replaces the shared instance, and the
                // earlier instance is simply dropped.
                if (instance == null || instance.userGroup != userGroup)
                {
                    return instance = new SecurityAreaGroupViewModel(userGroup);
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
                // Reference comparison, matching the test in GetInstance.
                if (instance != null && instance.userGroup == userGroup) //判断用户组是否相同。
                    return true;
            }
             return false;
        }
        #endregion

        #region 安全区域相关方法

        /// <summary>
        ///     Closes the view model.
        ///     </summary>
        public void Close()
        {
            // Clears the shared field whenever userGroup is non-null, whether or not this object
            // is the one stored there.
            children.CollectionChanged -= Children_CollectionChanged;
            if (userGroup != null) instance = null;
        }

        /// <summary>
        ///     取得选中的区域类型名称
        ///     </summary>
        public string ConfirmSelect()
        {
            // Collects the names of the checked areas in list order, joined by commas without
            // spaces, and returns an empty string when none is checked. Save runs before
            // returning, and it writes only if the list was edited.
            string securityNamelist = "";
            List<SecurityAreaViewModel> userTypes=Children.ToList();

            foreach (var userType in userTypes)
            {
                if (!userType.IsChecked)
                {
                    continue;
                }
                if (securityNamelist == "")
                    securityNamelist = userType.Name;
                else
                {
                    securityNamelist = securityNamelist + "," + userType.Name; // 拼接字符串
                }
            }
            Save();
            return securityNamelist;
        }

        /// <summary>
        ///     初始化选中的区域类型
        ///     </summary>
        public void InitSelectSecurityArea(string  securityAreaNamelist)
        {
            List<SecurityAreaViewModel> userTypes = Children.ToList();
            foreach (var userType in userTypes)
            {
                // Every area is unchecked first, so the result reflects only the given list. A
                // null list leaves all areas unchecked.
                userType.IsChecked = false;
            }
            string namelist = securityAreaNamelist;
            if (namelist == null) return;
            string[] names = namelist.Split(',');
            foreach (var name in names)
            {
                // Exact, case-sensitive match. Names with no matching area are skipped.
                var userType=Children.FirstOrDefault(m => m.Name == name);
                if (userType != null) userType.IsChecked = true;
            }

        }

        /// <summary>
        ///     全部选择安全区域
        ///     </summary>
        public void SelectAll()
        {
            List<SecurityAreaViewModel> securityAreas = Children.ToList();

            foreach (var securityArea in securityAreas)
            {
                securityArea.IsChecked = true;
            }
        }

        /// <summary>
        ///     全部清除安全区域
        ///     </summary>
        public void SelectClear()
        {
            List<SecurityAreaViewModel> securityAreas = Children.ToList();

            foreach (var securityArea in securityAreas)
            {
                securityArea.IsChecked = false;
            }
        }

        /// <summary>
        ///     增加区域到树状列表框。
        ///     </summary>
        public SecurityAreaViewModel SecurityAreaListAddSecurityArea(string name)
        {
            // The new area is registered in SecurityAreaViewModels under its generated name before
            // the caller's name is applied.
            SecurityAreaViewModel securityAreaViewModel = AddSecurityArea();
            securityAreaViewModel.Name = name;            //改变名称
            return securityAreaViewModel;
        }
        /// <summary>
        /// Adds a security area.
        ///     </summary>
        public SecurityAreaViewModel AddSecurityArea()
        {
            // Count - 1 picks the last area as the template, so the new area is a copy of it with
            // a name derived from that area's name. With an empty list the index is -1, and a
            // default-named area is created instead.
            SCADA.RTDB.Model.User.SecurityArea  securityArea = CreatNewSecurityArea(children.Count - 1);
            var securityViewModel = new SecurityAreaViewModel(securityArea, this);
            children.Add(securityViewModel);
            // Adding to children also triggers the CollectionChanged handler, which registers the
            // name as well. Whichever step runs second finds the key already present, so this
            // check avoids a duplicate-key exception.
            if (!SecurityAreaViewModels.ContainsKey(securityViewModel.Name))
            {
                SecurityAreaViewModels.Add(securityViewModel.Name, securityViewModel);
            }
            children.Flush();
            IsChanged = true;
            return securityViewModel;
        }

        /// <summary>
        ///     Inserts a security area.
        ///     </summary>
        public SecurityAreaViewModel InsertSecurityArea(IList selectedModels)
        {
            int index = 0;
            // A single selected object that is not an area means the new area is appended at the
            // end.
            if (selectedModels.Count == 1 && !selectedModels.OfType<SecurityAreaViewModel>().Any())
            {
                return AddSecurityArea();
            }
            // The new area copies the last selected area and is inserted at that area's position,
            // pushing it down one place. With no selection the index stays 0, so the first area is
            // copied and the copy goes to the top. With an empty list a default-named area is
            // created.
            if (selectedModels.Count>0)
                index = children.IndexOf(selectedModels.OfType<SecurityAreaViewModel>().Last());

            SCADA.RTDB.Model.User.SecurityArea securityArea = CreatNewSecurityArea(index);

            var securityViewModel = new SecurityAreaViewModel(securityArea, this);
            {
                children.Insert(index, securityViewModel);
                if (!SecurityAreaViewModels.ContainsKey(securityViewModel.Name))
                {
                    SecurityAreaViewModels.Add(securityViewModel.Name, securityViewModel);
                }

                children.Flush();
                IsChanged = true;
                return securityViewModel;
            }
        }


        /// <summary>
        ///     创建安全区域
        ///     </summary>
      internal SCADA.RTDB.Model.User.SecurityArea CreatNewSecurityArea(int index)
        {
            // Out-of-range indexes, including the -1 from an empty list, fall back to a new area
            // that has only a default name.
            if (index < 0 || index >= children.Count)
            {
                return CreateAnalogSecurityArea();
            }
            return CreatNewSecurityArea(children[index]);
        }

        /// <summary>
        ///     增加安全区域
        ///     </summary>
        private SCADA.RTDB.Model.User.SecurityArea CreateAnalogSecurityArea()
        {
            return new SCADA.RTDB.Model.User.SecurityArea
            {
                Name = GenerateChildSecurityAreaDefaultUniqueName()
            };
        }
        /// <summary>
        ///     创建新安全区域
        ///     </summary>
        internal SCADA.RTDB.Model.User.SecurityArea CreatNewSecurityArea(SecurityAreaViewModel securityAreaViewModel, bool isGenerateUniqueName = true)
        {
            if (securityAreaViewModel == null)
            {

                return CreateAnalogSecurityArea();
            }
            // The copy carries the source's settings. Its name is replaced below unless
            // isGenerateUniqueName is false, in which case it keeps the source name.
            SCADA.RTDB.Model.User.SecurityArea newSecurityArea = securityAreaViewModel.Clone();

            if (isGenerateUniqueName)
            {
                // The name is derived from the source's name through ConverHelper.SpiltName and
                // numbered until unused. The result equals the source name only when the source
                // name is missing from SecurityAreaViewModels, and then the default base name is
                // used instead.
                string s = GenerateChildSecurityAreaDefaultUniqueName(securityAreaViewModel.Name);
                newSecurityArea.Name = s;
                if (newSecurityArea.Name == securityAreaViewModel.Name)
                {
                    newSecurityArea.Name = GenerateChildSecurityAreaDefaultUniqueName();
                }
            }
            return newSecurityArea;
        }
        /// <summary>
        /// Deletes the selected security areas.
        ///     </summary>
        public SecurityAreaViewModel DeleteSecurityArea(IList selectedModels)
        {
            // Index of the most recently handled area. It becomes the position of the item
            // returned afterwards, and it is -1 when the last entry handled was not found.
            int deleteFlag = -1;
            List<string> securityAreaNames=new List<string>();
            // Consumes the caller's list, which is empty when the loop ends. Each pass handles the
            // first entry; entries that are not areas, and areas not in children, are only removed
            // from the list.
            while (selectedModels.Count > 0)
            {
                SecurityAreaViewModel viewModel = selectedModels[0] as SecurityAreaViewModel;
                if (viewModel != null)
                {
                    deleteFlag = children.IndexOf(viewModel);
                    if (deleteFlag >= 0)
                    {
                        int count = selectedModels.Count;

                        SecurityAreaViewModels.Remove(viewModel.Name);
                        securityAreaNames.Add(viewModel.Name);
                        children.RemoveAt(deleteFlag);
                        // If removing the area from children has already shortened selectedModels,
                        // as a list bound to the same items can, the entry is not removed a second
                        // time.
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
            // The deleted names are stripped from every user's area list in one pass after the
            // loop.
            RemoveSecurityListName(securityAreaNames);
            children.Flush();
            IsChanged = true;
            // Returns the item that moved into the last deleted position, or the new last item
            // when that position is past the end. For example, deleting C from A,B,C gives index
            // 2, which is clamped to 1, so B is returned. An empty list, or a final entry that was
            // not found, returns null.
            if (deleteFlag >= children.Count)
            {
                deleteFlag = children.Count - 1;
            }
            return deleteFlag >= 0 ? children[deleteFlag] : null;
        }

        /// <summary>
        /// 将用户里有该安全区域的名称从用户里删除。
        ///     </summary>
        /// <param name="securityAreaNamelist"></param>
        public void RemoveSecurityListName(List<string> securityAreaNamelist)
        {
            // Users come from the current project's "User" applet, not from userGroup. Names are
            // matched case-sensitively, and a user whose list held only deleted names ends up with
            // an empty string, not null.
            Project project = ProjectManager.CreateInstance().CurrentProject;
            var userApplet = project.ServerApplets["User"] as UserApplet;
            var userGroupViewModel = UserGroupViewModel.GetInstance(userApplet.UserGroup);
            userGroupViewModel.Children.ForEach(p =>
            {
                if (p.SecurityAreaNamelist == null) return;
                var selectedSecurityAreaList = p.SecurityAreaNamelist.Split(',').ToList();
                var selectedList = selectedSecurityAreaList.Where(selectedSecurity => securityAreaNamelist.IndexOf(selectedSecurity) == -1);
                p.SecurityAreaNamelist = string.Join(",", selectedList);
            });
        }
        /// <summary>
        ///     保存安全区域。
        ///     </summary>
        public void Save()
        {
            if (!IsChanged)
            {
                return;
            }
            // Rebuilds the model collection from scratch in display order. Each view model saves
            // its own fields into its SecurityArea before that object is added.
            userGroup.SecurityAreaCollection.Clear();
            List<SecurityAreaViewModel> securityAreaS = Children.ToList();
            foreach (var securityArea in securityAreaS)
            {
                securityArea.Save();
                userGroup.SecurityAreaCollection.Add(securityArea.SecurityArea);
            }
            // Persists through the applet once the collection is complete. IsChanged is cleared
            // only after this call returns.
            userGroup.UserAppletContext.UserApplet.OnSave();
            IsChanged = false;
        }

        /// <summary>
        ///     加载组态
        ///     </summary>
        public void Init()
        {
            // When Init runs again after construction, clearing and refilling the list trigger the
            // CollectionChanged handler, which sets IsChanged. The final assignment resets it, so
            // a fresh load does not count as an edit.
            Children.Clear();
            SecurityAreaViewModels.Clear();
            foreach (var securityArea in SecurityArearGroup.SecurityAreaCollection)
            {
                var securityAreaViewModel = new SecurityAreaViewModel(securityArea, this);
                children.Add(securityAreaViewModel);
                // Names that differ only by case keep the first item in the dictionary, but every
                // item still appears in Children.
                if (!SecurityAreaViewModels.ContainsKey(securityAreaViewModel.Name))
                {
                    SecurityAreaViewModels.Add(securityAreaViewModel.Name, securityAreaViewModel);
                }
            }
            Children.ClearBuffer();
            IsChanged = false;
        }

        /// <summary>
        ///     Generates the default unique name.
        ///     </summary>
        private string GenerateChildSecurityAreaDefaultUniqueName(string basename = "")
        {
            // An empty base falls back to the Resource.SecurityArea string. The base then passes
            // through ConverHelper.SpiltName before numbering.
            if (basename == "")
                basename = Resource.SecurityArea;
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
                // Tries the bare base name first, then base1, base2 and so on. For example, with
                // "Area" and "Area1" taken, "Area2" is returned. The check ignores case, and the
                // loop ends only when a free name is found.
                if (!SecurityAreaViewModels.ContainsKey(name))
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
