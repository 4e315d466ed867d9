/*
 * Manages a WPF grid of users bound to a UserGroupViewModel, which serves as the DataContext and
 * is kept for the life of the view. Routed commands add, insert, delete and select users and save
 * the group. Buttons and commands also open dialogs for password rules, passwords, security areas,
 * expiry dates, face recognition and card recognition. The face and card flows first offer to save
 * pending edits, then read the current project's "ESign" server applet and write the dialog
 * results back into its config and into the user view models. Close calls the view model's Close
 * and then Dispose, which detaches the UpdateError handler attached in the constructor.
 */
namespace LantaDex.RTDB.Config.UserAuthority.View
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DIAView.Common.Helpers;
    using DIAView.Common.Interface;
    using DIAView.ElectronicSignature.CardRecognize;
    using DIAView.ElectronicSignature.FaceRecognition;
    using DIAView.ElectronicSignature.FaceRecognition.Models;
    using LantaDex.RTDB.Config.Common;
    using LantaDex.RTDB.Config.Resources;
    using LantaDex.RTDB.Config.UserAuthority.ViewModel;
    using SCADA.RTDB.Framework;
    using SCADA.RTDB.Model.ElectronicSign;

    public partial class UserView : IDisposable
    {
        /// <summary>
        /// The view model shared with the XAML bindings; every command handler reads and changes
        /// users through it.
        /// </summary>
        private readonly UserGroupViewModel _userGroupViewModel;

        #region Constructors and Destructors

        /// <summary>
        /// DataContext is assigned before InitializeComponent, so bindings created while the XAML
        /// loads already see the view model. The UpdateError subscription lets the view model hold
        /// a reference to this view until Dispose removes it.
        /// </summary>
        public UserView(UserGroupViewModel userGroupViewModel)
        {
            DataContext = userGroupViewModel;
            _userGroupViewModel = userGroupViewModel;
            InitializeComponent();
            _userGroupViewModel.Children.UpdateError += this.Children_UpdateError;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The view model saves first. The unique identifiers of every child in Children are then
        /// passed with the project directory to FaceRecognizeHelper.ClearUserPhotoDir. The face and
        /// card flows call this when the user agrees to save pending edits.
        /// </summary>
        public void Save()
        {
            _userGroupViewModel.Save();

            IProject project = ProjectManager.CreateInstance().CurrentProject;
            string projectDir = project.GetProjectDirectory();
            List<int> userIds = new List<int>();
            _userGroupViewModel.Children.ForEach(x => userIds.Add(x.User.UniqueIdentifier));
            FaceRecognizeHelper.ClearUserPhotoDir(projectDir, userIds);
        }

        /// <summary>
        /// Call this before Close so that a value still being typed in a cell reaches the view
        /// model before it is closed.
        /// </summary>
        public void PreviewClose()
        {
            // 解决布局关闭前单元格SourceUpdated的错误  SourceUpdated case而引起的
            UserDatagrid.Focus();
            UserDatagrid.CommitEdit();
        }

        #endregion

        /// <summary>
        ///     Close
        /// </summary>
        public void Close()
        {
            // The view model is closed first; Dispose then detaches the event handler and clears
            // DataContext.
            _userGroupViewModel.Close();
            Dispose();
        }

        #region Methods

        /// <summary>
        /// IsShowCardNo follows UserLoginEquipmentInfo.IsEnabled only when that info exists;
        /// otherwise it keeps its previous value. IsEnabledSign always follows EnableSignFunction.
        /// The cast result is used directly, so the project must provide an ESignApplet under
        /// "ESign".
        /// </summary>
        private void UserView_OnLoaded(object sender, RoutedEventArgs e)
        {
            DataGridCustomStyles.UpdateLastColumnWidth(UserDatagrid);
            IProject project = ProjectManager.CreateInstance().CurrentProject;
            ESignApplet eSignApplet = project.GetServerApplet("ESign") as ESignApplet;
            UserLoginEquipmentInfo info = eSignApplet.ESignModel.Config.UserLoginEquipmentInfo;
            if (info != null)
                _userGroupViewModel.IsShowCardNo = info.IsEnabled;
            _userGroupViewModel.IsEnabledSign = eSignApplet.ESignModel.Config.EnableSignFunction;
        }

        /// <summary>
        /// 隐藏掉ToolBar的 overflow按钮，让toolbar内部的图标与panel的选中效果完全吻合
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ToolBar_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The handler only acts when it is raised by a ToolBar.
            var toolBar = sender as ToolBar;
            if (toolBar == null)
            {
                return;
            }

            // FindName returns null when the template lacks a part of that name, so each tweak is
            // applied only to parts that exist.
            var overflowGrid = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (overflowGrid != null)
            {
                overflowGrid.Visibility = Visibility.Collapsed;
            }

            var mainPanelBorder = toolBar.Template.FindName("MainPanelBorder", toolBar) as FrameworkElement;
            if (mainPanelBorder != null)
            {
                // A zero margin lets the main panel fill the toolbar once the overflow area is
                // collapsed.
                mainPanelBorder.Margin = new Thickness();
            }
        }

        /// <summary>
        /// Returns true, so in each CanExecute handler that calls it, the remaining conditions
        /// alone decide.
        /// </summary>
        private bool CheckCanExcute()
        {
            return true;
        }

        #region Commands

        /// <summary>
        /// The commands are static, so every UserView instance shares them; the XAML bindings
        /// connect them to the handlers below.
        /// </summary>
        public static RoutedUICommand AddUserCommand = new RoutedUICommand();

        public static RoutedUICommand InsertUserCommand = new RoutedUICommand();

        public static RoutedUICommand SelectAllCommand = new RoutedUICommand();

        public static RoutedUICommand DeleteCommand = new RoutedUICommand();

        public static RoutedUICommand PwdRuleCommand = new RoutedUICommand();

        public static RoutedUICommand FaceRecognizeConfigCommand = new RoutedUICommand();

        public static RoutedUICommand CardRecognizeConfigCommand = new RoutedUICommand();

        #endregion
        #region Command ：Add

        private void CanExcuteAddUser(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CheckCanExcute();
        }

        private void ExcuteAddUser(object sender, ExecutedRoutedEventArgs e)
        {
            // Committing first ends any open cell edit, so its value is kept before a new row is
            // added and selected.
            UserDatagrid.CommitEdit();

            // AddUser returns the new row's view model, which becomes the selection before focus
            // returns to the grid.
            UserViewModel newUserVM = _userGroupViewModel.AddUser();
            UserDatagrid.SelectedItem = newUserVM;
            UserDatagrid.Focus();
        }
        #endregion

        #region Command ：Insert

        private void CanExcuteInsertUser(object sender, CanExecuteRoutedEventArgs e)
        {
            var flag = this.CheckCanExcute();

            // Insert is disabled when the selection holds no user whose type is other than
            // "SystemAdmin". Selecting only the SystemAdmin row gives a count of 0, so the command
            // is disabled, and an empty selection disables it the same way. Selecting SystemAdmin
            // plus one other user gives a count of 1, so it stays enabled.
            if (flag && _userGroupViewModel != null && UserDatagrid != null && UserDatagrid.SelectedItems != null &&
                UserDatagrid.SelectedItems.OfType<UserViewModel>().Where(m => m.UserTypeName != "SystemAdmin").ToList().Count == 0)
            {
                flag = false;
            }

            e.CanExecute = flag;
        }

        private void ExcuteInsertUser(object sender, ExecutedRoutedEventArgs e)
        {
            UserDatagrid.CommitEdit();

            // InsertUser receives the whole selection and returns the row to select. Row numbers
            // are refreshed because insertion shifts the indexes that Datagrid_OnLoadingRow wrote
            // into the headers.
            UserViewModel item = _userGroupViewModel.InsertUser(UserDatagrid.SelectedItems);
            UserDatagrid.SelectedItem = item;

            DataGridCustomStyles.RefreshDataGridRowNumbers(UserDatagrid);
        }
        #endregion

        #region Command ：Delete

        private void CanExcuteDeleteUser(object sender, CanExecuteRoutedEventArgs e)
        {
            var flag = this.CheckCanExcute();

            // Uses the same rule as insert: a selection made only of SystemAdmin rows, or an empty
            // one, cannot be deleted.
            if (flag && UserDatagrid != null && UserDatagrid != null && UserDatagrid.SelectedItems != null &&
                UserDatagrid.SelectedItems.OfType<UserViewModel>().Where(m => m.UserTypeName != "SystemAdmin").ToList().Count == 0)
            {
                flag = false;
            }

            e.CanExecute = flag;
        }

        private void ExcuteDeleteUser(object sender, ExecutedRoutedEventArgs e)
        {
            // The command does nothing while the left mouse button is held down.
            if (Mouse.LeftButton == MouseButtonState.Pressed)
                return;

            // ToList takes a snapshot, so the list handed to DeleteUser does not change while rows
            // are being removed from the grid.
            var del = UserDatagrid.SelectedItems.OfType<UserViewModel>().ToList();

            if (del.Count > 0)
            {
                // 记录下删除列表中最后一个元素的位置，用于删除后Focus行
                var firstIndex = UserDatagrid.Items.IndexOf(del[del.Count - 1]);
                // Suppose the last item in del sits at index 7 and three items are selected: 7 - 3
                // + 1 gives 5.
                firstIndex = firstIndex - del.Count + 1;
                // 删除前提示删除会对用户签名鉴权产生影响
                if (_userGroupViewModel.IsEnabledSign)
                {
                    // The reminder's return value is not checked, so deletion proceeds once the
                    // box is closed.
                    DIAViewMessageBoxHelper.ShowMessageBox(LantaDex.RTDB.Config.Resources.Resource.UserDeletionReminder, Window.GetWindow(this));
                }
                _userGroupViewModel.DeleteUser(del);

                // The index is clamped to the rows that remain. For example, 5 with 4 rows left
                // becomes 3. With no rows left it becomes -1, and the selection is cleared.
                firstIndex = (firstIndex >= UserDatagrid.Items.Count ? UserDatagrid.Items.Count - 1 : firstIndex);
                UserDatagrid.SelectedItem = firstIndex >= 0 ? UserDatagrid.Items[firstIndex] : null;


                // With fewer than three rows left the grid gets a full refresh; otherwise it only
                // regains focus.
                if (UserDatagrid.Items.Count < 3)
                {
                    DataGridCustomStyles.Refresh(UserDatagrid);
                }
                else
                {
                    UserDatagrid.Focus();
                }
            }
        }
        #endregion

        #region Command ：PwdRule

        private void CanExcutePwdRuleUser(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ExcutePwdRuleUser(object sender, ExecutedRoutedEventArgs e)
        {
            // The dialog is modal, owned by the main window, and edits the rule through the group
            // view model.
            var pwdRule = new SetPasswordRule(_userGroupViewModel)
            {
                Owner = Application.Current.MainWindow
            };
            pwdRule.ShowDialog();
        }
        #endregion

        #region Command ：FaceRecognizeConfig

        private void CanFaceRecognizeConfig(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void ExcuteFaceRecognizeConfig(object sender, ExecutedRoutedEventArgs e)
        {
            IProject project = ProjectManager.CreateInstance().CurrentProject;
            string projectDir = project.GetProjectDirectory();
            // When there are unsaved edits, answering No cancels the whole flow. Answering Yes
            // saves first, so the photo list below is built from saved users.
            if (_userGroupViewModel.IsChanged)
            {
                MessageBoxResult result = MessageBox.Show(DIAView.ElectronicSignature.Resources.Resource.Confirm_NeedSave, DIAView.ElectronicSignature.Resources.Resource.Lable_Info, MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result != MessageBoxResult.Yes)
                {
                    return;
                }
                Save();
            }

            ESignApplet eSignApplet = project.GetServerApplet("ESign") as ESignApplet;
            FaceRecognitionConfig faceRecognitionConfig = eSignApplet.ESignModel.Config.FaceRecognitionConfig;
            // The helper is initialised with the project directory and the stored face config
            // before its window opens.
            FaceRecognizeHelper.Init(projectDir, faceRecognitionConfig, true);

            Window popWindow = Window.GetWindow(this);
            List<UserIdPhotoInfo> userIdPhotos = new List<UserIdPhotoInfo>();
            foreach (UserViewModel userViewModel in _userGroupViewModel.Children)
            {
                var user = userViewModel.User;
                // Users whose UniqueIdentifier is 0 are left out of the photo list.
                if (user.UniqueIdentifier == 0)
                {
                    continue;
                }
                UserIdPhotoInfo idPhoto = new UserIdPhotoInfo()
                {
                    UniqueIdentifier = user.UniqueIdentifier,
                    UserName = user.Name,
                    IdPhotoPath = user.IdPhotoPath
                };

                userIdPhotos.Add(idPhoto);
            }

            // OnBiometricsConfigSave is passed as the callback the helper runs when its window
            // saves.
            FaceRecognizeHelper.ShowConfigWindow(popWindow, userIdPhotos, OnBiometricsConfigSave);
        }

        /// <summary>
        /// Returns true once both updates finish, and any exception becomes false. Work done before
        /// the exception stays in place: if UpdateUserIdPhotos throws, the face config has already
        /// been stored by OnSave.
        /// </summary>
        private bool OnBiometricsConfigSave(BiometricsConfigViewModel viewModel)
        {
            try
            {
                UpdateFaceRecognitionConfig(viewModel.FaceRecognitionConfigViewModel);
                UpdateUserIdPhotos(viewModel.FaceCollectViewModel);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// A missing config is first replaced by the default setting, so the field copies below
        /// always have a target. After OnSave persists the applet, Init runs again so the helper
        /// uses the new values.
        /// </summary>
        private void UpdateFaceRecognitionConfig(FaceRecognitionConfigUserControlViewModel viewModel)
        {
            IProject project = ProjectManager.CreateInstance().CurrentProject;

            ESignApplet eSignApplet = project.GetServerApplet("ESign") as ESignApplet;
            if (eSignApplet.ESignModel.Config.FaceRecognitionConfig == null)
            {
                eSignApplet.ESignModel.Config.FaceRecognitionConfig = FaceRecognitionConfig.CreateDefaultSetting();
            }
            FaceRecognitionConfig faceRecogConfig = eSignApplet.ESignModel.Config.FaceRecognitionConfig;

            faceRecogConfig.EnableFaceRecognition = viewModel.EnableFaceRecognition;
            faceRecogConfig.VideoResolutionWidth = viewModel.VideoResolutionWidth;
            faceRecogConfig.VideoResolutionHeigh = viewModel.VideoResolutionHeigh;
            faceRecogConfig.FacePhotoWidth = viewModel.FacePhotoWidth;
            faceRecogConfig.FacePhotoHeight = viewModel.FacePhotoHeight;
            faceRecogConfig.VideoIndex = viewModel.VideoIndex;
            faceRecogConfig.RecognitionThreshold = viewModel.RecognitionThreshold;
            faceRecogConfig.EnableAliveTest = viewModel.EnableAliveTest;
            faceRecogConfig.AliveTestThreshold = viewModel.AliveTestThreshold;
            eSignApplet.OnSave();

            FaceRecognizeHelper.Init(project.GetProjectDirectory(), faceRecogConfig, true);
        }

        /// <summary>
        /// An empty or null change list returns at once, with no retraining and no save.
        /// </summary>
        private void UpdateUserIdPhotos(FaceCollectUserControlViewModel faceCollectViewModel)
        {
            List<UserIdPhotoInfo> changedIdPhotos = faceCollectViewModel.GetChangedUserIdPhotoList();
            if (changedIdPhotos == null || changedIdPhotos.Count == 0)
            {
                return;
            }

            IProject project = ProjectManager.CreateInstance().CurrentProject;
            foreach (UserIdPhotoInfo idPhotoInfo in changedIdPhotos)
            {
                // The source folder is the temp directory plus the decimal id; for example, id 12
                // gives the "12" subfolder of UserPhotoTempDir.
                string srcBaseDir = System.IO.Path.Combine(faceCollectViewModel.UserPhotoTempDir, Convert.ToString(idPhotoInfo.UniqueIdentifier));
                UpdateUserIdPhoto(project.GetProjectDirectory(), idPhotoInfo, srcBaseDir);
            }

            // GetAllUser runs after the per-user updates, so it already sees cleared and newly set
            // photo paths.
            List<UserIdPhotoInfo> allUsers = GetAllUser(project.GetProjectDirectory());
            FaceRecognizeHelper.UpdateTrainModel(project.GetProjectDirectory(), changedIdPhotos, allUsers);
            // Marking the group as changed before Save ensures the new IdPhotoPath values count as
            // pending edits.
            _userGroupViewModel.IsChanged = true;
            Save();
        }

        private void UpdateUserIdPhoto(string projectDir, UserIdPhotoInfo idPhotoInfo, string srcBaseDir)
        {
            // The user is looked up by name in UserGroup.Users, not by id.
            var user = _userGroupViewModel.UserGroup.Users[idPhotoInfo.UserName];
            if (idPhotoInfo.IsDeleted)
            {
                FaceRecognizeHelper.ClearUserPhotoFile(projectDir, idPhotoInfo.UniqueIdentifier);
                // Deleting clears the stored file and sets the path to an empty string, which
                // GetAllUser later skips.
                user.IdPhotoPath = "";
            }
            else
            {
                // Replacement copies from srcBaseDir under the user's own identifier and takes the
                // path from the collected info.
                FaceRecognizeHelper.ResetUserPhotoFile(projectDir, user.UniqueIdentifier, srcBaseDir);
                user.IdPhotoPath = idPhotoInfo.IdPhotoPath;
            }
        }

        /// <summary>
        /// Only users with a non-empty IdPhotoPath are returned; this is the full set handed to
        /// UpdateTrainModel.
        /// </summary>
        private List<UserIdPhotoInfo> GetAllUser(string projectDir)
        {
            List<UserIdPhotoInfo> allIdPhoto = new List<UserIdPhotoInfo>();

            foreach (UserViewModel userViewModel in _userGroupViewModel.Children)
            {
                var user = userViewModel.User;
                if (string.IsNullOrEmpty(user.IdPhotoPath))
                {
                    continue;
                }
                UserIdPhotoInfo idPhotoInfo = new UserIdPhotoInfo()
                {
                    UniqueIdentifier = user.UniqueIdentifier,
                    UserName = user.Name,
                    IdPhotoPath = user.IdPhotoPath
                };
                allIdPhoto.Add(idPhotoInfo);
            }
            return allIdPhoto;
        }
        #endregion

        #region Command ：SelectAll

        private void CanExcuteSelectAll(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = this.CheckCanExcute();
        }

        private void ExcuteSelectAll(object sender, ExecutedRoutedEventArgs e)
        {
            UserDatagrid.SelectAll();
        }
        #endregion region

        #region Command ：Save

        private void CanExcuteSave(object sender, CanExecuteRoutedEventArgs e)
        {
            var flag = CheckCanExcute();

            // Save is disabled while the group reports no changes, and enabled if the view model
            // is null.
            if (flag && _userGroupViewModel != null && !_userGroupViewModel.IsChanged)
            {
                flag = false;
            }

            e.CanExecute = flag;
        }

        private void ExcuteSave(object sender, ExecutedRoutedEventArgs e)
        {
            // Focusing the grid first moves focus out of any edited cell, as
            // Grid_OnMouseLeftButtonUp does.
            UserDatagrid.Focus();
            Save();
        }

        #endregion region

        private void FrameworkElement_OnLoaded(object sender, RoutedEventArgs e)
        {
            // 如果UserTypeComboBox为空，则默认选中索引为1的项
            if (sender is ComboBox)
            {
                // A SelectedValue whose text is empty counts as empty as well; index 1 is the
                // second item.
                if ((sender as ComboBox).SelectedValue == null ||
                    string.IsNullOrEmpty((sender as ComboBox).SelectedValue.ToString()))
                    (sender as ComboBox).SelectedIndex = 1;
            }
        }

        /// <summary>
        /// This works on the selected row, but the dialog still opens when no row is selected; a
        /// null user then discards the result.
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var user = UserDatagrid.SelectedItem as UserViewModel;
            var dialog = new ChangePassword(user)
            {
                Owner = Application.Current.MainWindow
            };
            dialog.ShowDialog();

            // A null Password from the dialog means no new password was given, and nothing
            // changes.
            if (dialog.Password != null)
            {
                if (user != null)
                {
                    if (user.Password != dialog.Password)
                    {
                        //设置密码时，修改密码过期日期。
                        if (user.PasswordExpireDt < DateTime.Now.AddDays(_userGroupViewModel.UserGroup.PasswordRule.PasswordValidDays))
                        {
                            user.PasswordExpireDt = DateTime.Now.AddDays(_userGroupViewModel.UserGroup.PasswordRule.PasswordValidDays);
                        }
                    }

                    // The password is assigned even when it equals the old one.
                    user.Password = dialog.Password;
                }
            }
        }

        private void SecurityAreaButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            var user = UserDatagrid.SelectedItem as UserViewModel;
            if (user == null) return;

            // The dialog gets the group's security area view model and the user's current
            // namelist.
            var dialog = new SelectSecurityAreaNamelist(SecurityAreaGroupViewModel.GetInstance(_userGroupViewModel.UserGroup, false), user.SecurityAreaNamelist)
            {
                Owner = Application.Current.MainWindow
            };
            var result = dialog.ShowDialog();

            // Only a true dialog result writes the selection back; cancelling or closing the
            // window keeps the old namelist.
            if (result != null && (bool)result)
            {
                user.SecurityAreaNamelist = dialog.SelectedSecurityAreaNameList;
            }
        }

        #endregion

        #region
        /// <summary>
        /// Detaches the handler added in the constructor and clears DataContext, so the bindings
        /// stop referencing the view model.
        /// </summary>
        public void Dispose()
        {
            if (_userGroupViewModel != null)
                _userGroupViewModel.Children.UpdateError -= this.Children_UpdateError;
            this.DataContext = null;
        }
        #endregion

        /// <summary>
        /// Handles whatever collection change UpdateError reports: a Reset triggers a full refresh,
        /// and any other action only renumbers the rows.
        /// </summary>
        private void Children_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Reset)
                DataGridCustomStyles.RefreshDataGridRowNumbers(UserDatagrid);
            else
                DataGridCustomStyles.Refresh(UserDatagrid);
        }

        /// <summary>
        /// 单击datagrid 以外的空白，只是做一下这个处理，把最后编辑的文本框数据更新了
        /// 不然会导致Close的时候可能出现刚输入的数据没更新，处理程序却拿不到abc数据的情况
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // 让行焦点离开编辑文本
            UserDatagrid.Focus();
        }

        private void Datagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // Headers show 1-based positions; the row at index 0 shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }

        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(UserDatagrid, e);
        }

        private void SetExpireDate_OnClick(object sender, RoutedEventArgs e)
        {
            var user = UserDatagrid.SelectedItem as UserViewModel;
            if (user == null) return;

            // The dialog gets the user and whether signing is enabled; its result is not read
            // here.
            var dialog = new SetExpireDate(user, _userGroupViewModel.IsEnabledSign)
            {
                Owner = Application.Current.MainWindow
            };
            dialog.ShowDialog();
        }

        private void CanCardRecognizeConfig(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void ExcutCardRecognizeConfig(object sender, ExecutedRoutedEventArgs e)
        {
            // Uses the same save prompt as the face flow: answering No cancels the whole flow.
            if (_userGroupViewModel.IsChanged)
            {
                MessageBoxResult result = MessageBox.Show(DIAView.ElectronicSignature.Resources.Resource.Confirm_NeedSave, DIAView.ElectronicSignature.Resources.Resource.Lable_Info, MessageBoxButton.YesNo, MessageBoxImage.Question);

                if (result != MessageBoxResult.Yes)
                {
                    return;
                }
                //保存当前UI界面的修改以免修改后的卡号信息丢失。
                Save();
            }
            IProject project = ProjectManager.CreateInstance().CurrentProject;
            ESignApplet eSignApplet = project.GetServerApplet("ESign") as ESignApplet;
            UserLoginEquipmentInfo info = eSignApplet.ESignModel.Config.UserLoginEquipmentInfo;
            // Missing equipment info is created and attached to the config before the dialog
            // opens, so later OnSave calls include it.
            if (info == null)
            {
                info = new UserLoginEquipmentInfo();
                eSignApplet.ESignModel.Config.UserLoginEquipmentInfo = info;
            }

            Window popWindow = Window.GetWindow(this);
            List<UserCardModel> userCardModels = new List<UserCardModel>();
            // This dictionary is passed to the dialog empty.
            Dictionary<int, string> codesAndUserNames = new Dictionary<int, string>();
            foreach (UserViewModel userViewModel in _userGroupViewModel.Children)
            {
                var user = userViewModel.User;
                // Users whose UniqueIdentifier is 0 get no card model, and UserType holds display
                // text rather than the type name.
                if (user.UniqueIdentifier == 0)
                {
                    continue;
                }
                UserCardModel cardModel = new UserCardModel()
                {
                    UserId = user.UniqueIdentifier,
                    UserName = user.Name,
                    UserType = GetUserTypeNameTextDescription(user.UserTypeName),
                    CardNo = user.CardNo
                };

                userCardModels.Add(cardModel);
            }

            // Returns whether anything changed. Only then is the group marked dirty, the card
            // column visibility updated, the card numbers copied back and the applet saved.
            // Otherwise nothing is written, although new equipment info may already be attached.
            bool changed = CardRecognizeHelper.ShowConfigWindow(popWindow, info, userCardModels, codesAndUserNames, true);
            if (changed)
            {
                _userGroupViewModel.IsChanged = true;
                _userGroupViewModel.IsShowCardNo = info.IsEnabled;
                UpdateUsersCardNo(userCardModels);
                eSignApplet.OnSave();
            }
        }
        /// <summary>
        /// Card numbers are read from the same models passed to the dialog and matched to children
        /// by unique identifier. Models with no matching user are skipped.
        /// </summary>
        private void UpdateUsersCardNo(List<UserCardModel> userCardModels)
        {
            var users = _userGroupViewModel.Children.ToList();
            foreach (var userCardModel in userCardModels)
            {
                UserViewModel user = users.Find(u => u.User.UniqueIdentifier == userCardModel.UserId);
                if (user != null)
                    user.CardNo = userCardModel.CardNo;
            }
        }
        /// <summary>
        /// Returns null for a null value or when there is no current project. "SystemAdmin" maps to
        /// its resource text. Any other name is looked up among the user types, giving
        /// NameTextDescription, or an empty string when no type matches.
        /// </summary>
        private string GetUserTypeNameTextDescription(string value)
        {
            Project project = ProjectManager.CreateInstance().CurrentProject;

            if (value == null || project == null)
                return null;
            // 因为SystemAdmin不存在UserTypelist里面
            else if (value.ToString() == "SystemAdmin")
            {
                return Resource.SystemAdmin;
            }
            else
            {
                UserTypeViewModel userType = _userGroupViewModel.UserTypeGroupVM.Children.FirstOrDefault(p => p.Name == value.ToString());
                return userType != null ? userType.NameTextDescription : string.Empty;
            }
        }
    }
}
