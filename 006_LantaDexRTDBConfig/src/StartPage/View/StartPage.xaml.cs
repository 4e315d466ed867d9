/*
 * Code-behind for the start page, which lists known projects in a data grid and lets the user
 * create, add, open, run, change, delete, back up and recover them. The constructor binds the page
 * to the shared project record list and subscribes to its selection and collection events, which
 * Dispose later removes. Command handlers read the selected grid row, ask the user through
 * dialogs, and pass the work to the record list or to project manager and server helpers. Backup
 * and recovery run their work on a background delegate while a modal busy window blocks the UI
 * thread. The callback closes that window and leaves any exception in a shared field for the
 * caller to report.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;

using System.Windows.Forms;
using LantaDex.RTDB.Config.StartPage.Model;
using DIAView.Common.BusyWindow;
using DIAView.Common.BusyWindow.Enum;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using SCADA.RTDB.Framework;
using FileNotFoundException = SCADA.RTDB.Framework.FileNotFoundException;
using MessageBox = System.Windows.MessageBox;
using Microsoft.Win32;
using Application = System.Windows.Application;
using LantaDex.RTDB.Config.Common;
using DataGrid = System.Windows.Controls.DataGrid;
using Cursors = System.Windows.Input.Cursors;
using OpenFileDialog = Microsoft.Win32.OpenFileDialog;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;
using Resource = LantaDex.RTDB.Config.Resources.Resource;

namespace LantaDex.RTDB.Config.StartPage.View
{
    /// <summary>
    /// StartPageView.xaml 的交互逻辑,WPF界面右键指Open Start Page时弹出的页面
    /// </summary>
    public partial class StartPage : IDisposable
    {
        #region Fields

        /// <summary>
        /// The modal busy window now shown, or null; OpenBusyIndicator replaces it and
        /// CloseBusyIndicator closes and clears it, so at most one is tracked at a time.
        /// </summary>
        private BusyWindows _busyIndicator;

        /// <summary>
        /// Holds the exception thrown by the last background work, or null when it ended normally.
        /// </summary>
        private Exception _asyncError;

        #endregion

        #region Commands

        /// <summary>
        /// Static routed commands, one shared instance per action for every StartPage; the Excute
        /// and CanExcute handlers below take their Executed and CanExecute event arguments.
        /// </summary>
        public static RoutedUICommand AddProjectRecordCommand = new RoutedUICommand();
        public static RoutedUICommand ClearProjectRecordCommand = new RoutedUICommand();
        public static RoutedUICommand SetActiveProjectRecordCommand = new RoutedUICommand();
        public static RoutedUICommand BackUpProjectRecordCommand = new RoutedUICommand();
        public static RoutedUICommand RecoveryProjectRecordCommand = new RoutedUICommand();
        public static RoutedUICommand OpenProjectDirectoryCommand = new RoutedUICommand();
        public static RoutedUICommand RunProjectCommand = new RoutedUICommand();
        public static RoutedUICommand DeleteCommand = new RoutedUICommand();
        public static RoutedUICommand ChangeProjectCommand = new RoutedUICommand();

        #endregion

        #region Properities

        /// <summary>
        /// Set once in the constructor to the list reached through
        /// ProjectRecordList.CurrentProjectRecordList, and used as the page's DataContext and by
        /// every command handler.
        /// </summary>
        public ProjectRecordList ProjectRecordList { get; private set; }

        #endregion

        #region Constructors

        public StartPage()
        {
            InitializeComponent();

            // Moves the process working directory to the entry assembly folder when it differs, so
            // that relative paths in later file calls resolve against the application folder.
            if (Directory.GetCurrentDirectory() != ScadaServer.EntryAssemblyDirectory)
            {
                Logger.Info("SetCurrentDirectory:" + ScadaServer.EntryAssemblyDirectory);
                Directory.SetCurrentDirectory(ScadaServer.EntryAssemblyDirectory);
            }

            // The list comes from a property on the type rather than from a new object, so it can
            // outlive this page; that is why Dispose removes both handlers attached here.
            ProjectRecordList = ProjectRecordList.CurrentProjectRecordList;
            //刷新DataGrid选中行的位置
            ProjectRecordList.RefreshSelectedIndex += RefreshSelectedIndex;
            this.DataContext = ProjectRecordList;
            // UpdateError is subscribed before Flush runs, so any collection notification raised
            // by Flush already reaches the grid refresh handler.
            ProjectRecordList.ProjectRecords.UpdateError += ProjectRecords_UpdateError;
            MyDataGrid.Focus();
            ProjectRecordList.ProjectRecords.Flush();
        }

        #endregion

        #region Methods

        /// <summary>
        /// A Reset action gets a full refresh of the grid styles, and any other action only
        /// renumbers the rows, because the row set changed but the grid itself did not need a
        /// rebuild.
        /// </summary>
        private void ProjectRecords_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                DataGridCustomStyles.RefreshDataGridRowNumbers(MyDataGrid);
            }
            else
                DataGridCustomStyles.Refresh(MyDataGrid);
        }

        /// <summary>
        /// 设备有显示没有数据时,判断是否可以执行方法,不包括是否勾中行
        /// </summary>
        /// <returns></returns>
        private bool CheckCanExcute()
        {
            // Always true, so commands that use it are never disabled by this check; only the row
            // selection test in CanExcutNeedSelect can disable them.
            return true;
        }

        /// <summary>
        /// 判断新建命令是否可以执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExcuteNew(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// 判断不需要选中某一行才能执行的方法是否可以执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExcuteNoNeedSelect(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = CheckCanExcute();
        }

        /// <summary>
        /// 判断是否可以执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CanExcutNeedSelect(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when at least one row is selected; if MyDataGrid is still null the
            // check is skipped and the command stays enabled.
            bool retVal = CheckCanExcute();
            //界面上有多行,没有勾中一行时,不能执行
            if (retVal && MyDataGrid != null && MyDataGrid.SelectedItems.Count <= 0)
            {
                retVal = false;
            }
            e.CanExecute = retVal;
        }

        /// <summary>
        /// 重命名工程
        /// </summary>
        /// <param name="oldProjectFullPath">旧的工程绝对路径</param>
        /// <param name="newProjectFullPath">新的工程绝对路径</param>
        public void ReNameProject(string oldProjectFullPath, string newProjectFullPath)
        {
            // Returns without changes when either path is null or empty, when both paths are
            // equal, or when no record has the old path.
            if (string.IsNullOrEmpty(newProjectFullPath) || string.IsNullOrEmpty(oldProjectFullPath) ||
                oldProjectFullPath == newProjectFullPath)
                return;
            var record = ProjectRecordList.ProjectRecords.FirstOrDefault(m => m.ProjectPath == oldProjectFullPath);
            if (record == null)
                return;
            record.ProjectPath = newProjectFullPath;
            // The display name is the file name without its extension, so a new path ending in
            // Line2\Line2.project gives the name Line2.
            record.Name = Path.GetFileNameWithoutExtension(newProjectFullPath);

            ProjectSetting newProjectSetting = ScadaServer.GetProjectSetting(newProjectFullPath);
            //修改配置文件中的修改时间
            if (newProjectSetting != null)
                newProjectSetting.ModificationTime = DateTime.Now;
            //同时修改修改时间
            record.ModifyTime = newProjectSetting?.ModificationTime ?? DateTime.Now;

            // Persists the whole record list to its default file after each rename.
            ProjectRecordList.Save(ProjectRecordList.DeafalutSavePath);
        }

        /// <summary>
        /// 修改当前工程修改时间
        /// </summary>
        public void AlterModifyTime()
        {
            ProjectManager projectManager = ProjectManager.CreateInstance();
            // Stamps the current project's setting with the current time before looking up its
            // record, so the setting is changed even when no record matches the path.
            projectManager.CurrentProject.ProjectSetting.ModificationTime = DateTime.Now;
            string currentProjectPath = projectManager.ProjectPath;
            var record = ProjectRecordList.ProjectRecords.FirstOrDefault(m => m.ProjectPath == currentProjectPath);
            if (record == null)
                return;
            // Copies the same time value into the matching record so the list and the project
            // setting agree, then saves the list.
            record.ModifyTime = projectManager.CurrentProject.ProjectSetting.ModificationTime;

            ProjectRecordList.Save(ProjectRecordList.DeafalutSavePath);
        }

        /// <summary>
        /// 用于修改当前工程的版本
        /// </summary>
        public void AlterCurrentVersion(string version)
        {
            ProjectManager projectManager = ProjectManager.CreateInstance();
            string currentProjectPath = projectManager.ProjectPath;
            var record =
                ProjectRecordList.ProjectRecords.FirstOrDefault(m => m.ProjectPath == currentProjectPath);
            if (record == null)
                return;
            string temp = string.Empty;
            // Version text may use '#' as a separator; it becomes '.', so "3#1#0" is stored as
            // "3.1.0".
            if (version.Contains("#"))
            {
                temp = version.Replace("#", ".");
            }
            else
            {
                temp = version;
            }
            // The record is only changed and the list only saved when the normalized version
            // differs, so calling this with an unchanged version does not alter ModifyTime.
            if (!string.Equals(temp, record.CurrentVersion))
            {
                record.CurrentVersion = temp;
                record.ModifyTime = DateTime.Now;
                ProjectRecordList.Save(ProjectRecordList.DeafalutSavePath);
            }
        }

        #endregion

        #region Excute Methods

        /// <summary>
        /// 添加工程,new
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteAddProjectRecord(object sender, ExecutedRoutedEventArgs e)
        {
            var openFileDilog = new OpenFileDialog() { Filter = Resource.ProjectFileFilter, Title = Resource.Open };
            if (openFileDilog.ShowDialog() == true)
            {
                try
                {
                    // Any exception from reading the setting or adding the record is caught below
                    // and shown in a message box instead of propagating.
                    var setting = ScadaServer.GetProjectSetting(openFileDilog.FileName);
                    if (setting == null)
                    {
                        //此时证明工程配置文件内容为空 
                        //OFFLINE-1022掉电后工程不显示问题，当工程配置文件未修改的情况下（内容为空），通过add按钮可以添加工程，但保存修改后内容变为空，导致工程掉电后无法正常显示
                        //解决办法：add按钮添加工程环境版本号的时候，读取currentversion文件下最高的版本号，即为环境版本
                        string environmentVersion = ScadaVersion.CurrentDVStudioVersion.Replace("#", ".");
                        // With no readable setting the record gets an empty description,
                        // environment version 0 and the current studio version; the early return
                        // leaves its create and modify times unset.
                        ProjectRecordList.AddProjectRecord(openFileDilog.FileName, "",
                                                           0, environmentVersion, "");
                        return;
                    }
                    var versions = setting.Version.Split('.');
                    // The setting's version is split on '.', and part 5 holds the latest project
                    // version with '#' for dots; with fewer than six parts the current studio
                    // version is used instead, so a part such as "2#0#1" becomes "2.0.1".
                    string currentVerion = (versions.Length >= 6) ? versions[5].Replace("#", ".") : ScadaVersion.CurrentDVStudioVersion.Replace("#", "."); //最近工程版本号
                    // Part 6, when present, is the configuration software version; with fewer than
                    // seven parts it is left empty.
                    string version = (versions.Length >= 7) ? versions[6].Replace("#", ".") : ""; //组态软件版本号
                    var record = ProjectRecordList.AddProjectRecord(openFileDilog.FileName, setting.Description,
                                              setting.EnvironmentVersion, currentVerion, version);
                    // Times come from the project setting rather than from the moment of adding,
                    // so the list shows when the project itself was created and changed.
                    record.CreateTime = setting.CreateTime;
                    record.ModifyTime = setting.ModificationTime;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void ExcuteRunProject(object sender, ExecutedRoutedEventArgs e)
        {

            // Does nothing when no row is selected or the selection is not a ProjectRecord.
            if (!(MyDataGrid.SelectedItem is ProjectRecord p))
                return;
            ProjectRecordList.RunProject(p);
        }

        /// <summary>
        /// 打开工程,双击时调用
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteOpenProjectRecord(object sender, ExecutedRoutedEventArgs e)
        {
            //等待光标
            Cursor = Cursors.Wait;

            // The wait cursor stays on while OpenProject runs on the UI thread, and is set back to
            // the arrow in every outcome, including when nothing is selected.
            var p = MyDataGrid.SelectedItem as ProjectRecord;
            if (p == null)
            {
                Cursor = Cursors.Arrow;
                return;
            }

            ProjectRecordList.OpenProject(p.ProjectPath);
            //如果没有加载成功,静止startpage页双击
            if (ProjectRecordList.ProjectRecordItem == null)
            {
                Cursor = Cursors.Arrow;
            }
            else
                Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// 修改工程,new
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteChangeProject(object sender, ExecutedRoutedEventArgs e)
        {
            var p = MyDataGrid.SelectedItem as ProjectRecord;
            string ProjectFullPathBeforeChange = p.ProjectPath;

            // Stops with a message when the project file is missing, before the change dialog is
            // shown.
            if (!File.Exists(ProjectFullPathBeforeChange))
            {
                MessageBox.Show(Resource.NotExisted + Resource.ProjectPath + ":" + ProjectFullPathBeforeChange, Resource.Tips);
                return;
            }

            CreateProjectView createProjectView = new CreateProjectView(p) { Owner = Application.Current.MainWindow};
            createProjectView.ShowDialog();
            // A cancelled dialog leaves the project untouched.
            if (createProjectView.DialogResult == false)
                return;

            string projectPosition = createProjectView.ProjectPosition;//path
            string ProjectFolder = System.IO.Path.Combine(projectPosition, createProjectView.ProjectName);//fullpath
            // The new path is folder, then a subfolder named after the project, then the project
            // name with ".project"; position D:\Work with name Line2 gives
            // D:\Work\Line2\Line2.project.
            string ProjectFullPathAfterChange = System.IO.Path.Combine(ProjectFolder, createProjectView.ProjectName + ".project");//fullpath
            string ProjectName = createProjectView.ProjectName;//name
            string name = Path.GetFileNameWithoutExtension(p.ProjectPath);
            // A conflicting existing file is only checked when the name changes; with the same
            // name the old full path is kept, so only description and environment version are
            // passed as changed.
            if (ProjectName != name)
            {
                if (File.Exists(ProjectFullPathAfterChange) && ProjectFullPathAfterChange != ProjectFullPathBeforeChange)
                {
                    MessageBox.Show(Resource.ProjectPath + Resource.Existed + ":" + ProjectFullPathAfterChange, Resource.Tips);
                    return;
                }
            }
            else
            {
                ProjectFullPathAfterChange = ProjectFullPathBeforeChange;
            }


            // While any process named HMIRun exists, the project that the server reports as active
            // cannot be changed; other projects still can.
            var result = Process.GetProcessesByName("HMIRun");
            if (result.Length > 0)
            {
                if (ScadaServer.GetActiveProjectPath() == ProjectFullPathBeforeChange)
                {
                    MessageBox.Show(Resource.CurrentProjectisRunningCannotModify, Resource.Tips);
                    return;
                }
            }

            //修改
            ProjectRecordList.ChangeProjectRecord(ProjectFullPathBeforeChange, ProjectFullPathAfterChange, createProjectView.ProjectDescription, createProjectView.EnvironmentVersion);
        }

        /// <summary>
        /// Same steps as ExcuteOpenProjectRecord, run on a double click of the grid.
        /// </summary>
        private void DataGrid_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //等待光标
            Cursor = Cursors.Wait;

            var p = MyDataGrid.SelectedItem as ProjectRecord;
            if (p == null)
            {
                Cursor = Cursors.Arrow;
                return;
            }

            ProjectRecordList.OpenProject(p.ProjectPath);
            //如果没有加载成功,静止startpage页双击
            if (ProjectRecordList.ProjectRecordItem == null)
            {
                Cursor = Cursors.Arrow;
            }
            else
                Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// 删除(移除掉并删除所有文件),new
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteDeleteProjectRecord(object sender, ExecutedRoutedEventArgs e)
        {

            var p = MyDataGrid.SelectedItem as ProjectRecord;
            if (p == null) return;

            // The dialog's result is not checked; its DeleteOnlyList and DeleteWithFiles choices
            // are read inside the action and decide what the record list removes.
            var deleteProjectRecord = new DeleteProjectList() { Owner = Application.Current.MainWindow };
            deleteProjectRecord.ShowDialog();

            Action action = () => ProjectRecordList.DeleteProjectRecordFiles(p.ProjectPath, deleteProjectRecord.DeleteOnlyList, deleteProjectRecord.DeleteWithFiles);
            // The delete runs inside the busy indicator window with the project deleting caption.
            DIAView.Common.BusyWindow.BusyIndicator.BusyIndicatorWindow(action, DIAView.Common.Resources.Resource.ProjectDeleting);
        }

        /// <summary>
        /// 新建,new
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteCreateProjectRecord(object sender, ExecutedRoutedEventArgs e)
        {
            CreateProjectView createProjectView = new CreateProjectView() { Owner = Application.Current.MainWindow };
            createProjectView.ShowDialog();

            // Only a false DialogResult returns here; a null result from a closed dialog continues
            // to create the project.
            if (createProjectView.DialogResult == false)
                return;

            Action action = () =>
            {
                string projectPosition = createProjectView.ProjectPosition;//path
                string ProjectFolder = System.IO.Path.Combine(projectPosition, createProjectView.ProjectName);//fullpath
                // Builds position\name\name.project the same way as ExcuteChangeProject, then
                // creates the folder and record inside the busy indicator.
                string ProjectFullPath = System.IO.Path.Combine(ProjectFolder, createProjectView.ProjectName + ".project");//fullpath
                ProjectRecordList.CreateProjectRecord(ProjectFolder, ProjectFullPath, createProjectView.ProjectDescription, createProjectView.EnvironmentVersion);
            };
            DIAView.Common.BusyWindow.BusyIndicator.BusyIndicatorWindow(action, DIAView.Common.Resources.Resource.ProjectCreating);
        }

        /// <summary>
        /// 清除已经不存在的工程,new
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteClearProjectRecord(object sender, ExecutedRoutedEventArgs e)
        {
            // Hands the removal of records for projects that no longer exist to the record list.
            ProjectRecordList.ClearNotVolidProject();
        }


        /// <summary>
        /// 设为当前工程,new
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteSetActiveProjectRecord(object sender, ExecutedRoutedEventArgs e)
        {
            var p = MyDataGrid.SelectedItem as ProjectRecord;
            // Does nothing when no ProjectRecord row is selected.
            if (p != null)
                ProjectRecordList.SetActiveProject(p);
        }

        /// <summary>
        /// 备份工程,new
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteBackUpProjectRecord(object sender, ExecutedRoutedEventArgs e)
        {
            var p = MyDataGrid.SelectedItem as ProjectRecord;
            if (p == null)
                return;

            // When the project file is gone, the user may remove the stale record from the list
            // instead, and no backup is made either way.
            if (!File.Exists(p.ProjectPath))
            {
                if (MessageBox.Show(Resource.TheFileIsNotExistWhetherRemoveDirectory, Resource.MessageBoxTitle, MessageBoxButton.OKCancel, MessageBoxImage.Question) == MessageBoxResult.OK)
                {
                    ProjectRecordList.DeleteProjectRecord(p.ProjectPath);
                }
                return;
            }

            // Lists the file kinds the backup leaves out, one per line, and asks for confirmation
            // before a target is chosen.
            string message =
                string.Join(Environment.NewLine,
                    new[] { Resource.NotBackUpSdfFile, Resource.SQLServerCompactFiles, Resource.HDAFiles, Resource.DetermineBackUp });
            var result = MessageBox.Show(message, Resource.Tips, MessageBoxButton.OKCancel);
            if (result != MessageBoxResult.OK)
                return;
            var save = new SaveFileDialog() { Filter = @"backup(*.projectzip)|*.projectzip", FileName = p.Name };
            save.FilterIndex = 2;
            save.RestoreDirectory = true;
            if (save.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string aimPath = save.FileName;
                string path = Path.GetDirectoryName(p.ProjectPath);
                var lockedFiles = new List<string>();
                // Walks the project folder, skipping the record list's excluded folders resolved
                // under that folder, and collects files held open by another process; any such
                // file aborts the backup with the list of locked files.
                var ret = path != null &&
                    CommonHelper.CheckFilesIsUsed(new DirectoryInfo(path), lockedFiles,
                        ProjectRecordList.ExcludeFolders.Select(i => Path.Combine(path, i)).ToList());
                //找出被占用的文件,如果有,弹出提示
                if (ret)
                {
                    MessageBox.Show(string.Join(Environment.NewLine, new[] { Resource.DetailsofFileOccupied, string.Join(Environment.NewLine, lockedFiles) }), Resource.Tips);
                    return;
                }
                // Zips the whole folder that contains the .project file into the chosen
                // .projectzip file.
                Action action = () => ZipFiles.ZipFile(path, aimPath, null);
                // Cleared before the work starts so a failure left from an earlier backup or
                // recovery is not reported for this one.
                _asyncError = null;
                action.BeginInvoke(EndCallBack, action);
                // ShowDialog blocks here while the dispatcher keeps pumping messages; EndCallBack
                // closes the window through the dispatcher when the zip ends, and only then does
                // the error check below run.
                OpenBusyIndicator(true, Resource.BackUpProjecting, AnimationTypes.Windmill);
                if (_asyncError != null)
                {
                    MessageBox.Show(_asyncError.Message, Resource.Tips);
                    return;
                }
                if (MessageBox.Show(Resource.BackupCompleteAndAskIfYouWantToOpentheFolder, Resource.Tips, MessageBoxButton.YesNoCancel) == MessageBoxResult.Yes)
                {
                    // The /select switch opens Explorer with the new backup file highlighted.
                    Process.Start("Explorer", "/select," + aimPath);
                }
            }
        }

        /// <summary>
        /// 备份呼叫的方法
        /// </summary>
        /// <param name="ar"></param>
        private void EndCallBack(IAsyncResult ar)
        {
            // Runs on the thread that finished the delegate; EndInvoke rethrows any exception from
            // the action, which is stored for the waiting UI code to show.
            try
            {
                ((Action)ar.AsyncState).EndInvoke(ar);
            }
            catch (Exception ex)
            {
                _asyncError = ex;
            }
            // The busy window belongs to the UI thread, so closing it is marshalled through the
            // Dispatcher; closing it ends the blocking ShowDialog in the caller.
            this.Dispatcher.Invoke(new Action(CloseBusyIndicator));
        }

        /// <summary>
        /// 打开等待界面
        /// </summary>
        /// <param name="isBusy"></param>
        /// <param name="header"></param>
        /// <param name="animationType"></param>
        private void OpenBusyIndicator(bool isBusy, string header, AnimationTypes animationType = AnimationTypes.SwatchWipe)
        {
            // Closes any window still tracked before opening a new one, so the field never holds
            // two windows.
            CloseBusyIndicator();
            _busyIndicator = new BusyWindows(isBusy, header, animationType) { Owner = Application.Current.MainWindow};
            // Modal: this call does not return until CloseBusyIndicator closes the window.
            _busyIndicator.ShowDialog();
        }

        /// <summary>
        /// 关闭等待界面
        /// </summary>
        private void CloseBusyIndicator()
        {
            if (_busyIndicator != null)
            {
                // The field is cleared after closing so a second call, or a later
                // OpenBusyIndicator, does not close the same window again.
                _busyIndicator.Close();
                _busyIndicator = null;
            }
        }

        /// <summary>
        /// 打开工程位置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteOpenProjectDirectory(object sender, ExecutedRoutedEventArgs e)
        {
            var p = MyDataGrid.SelectedItem as ProjectRecord;
            if (p != null)
            {
                string projectFullPath = p.ProjectPath;
                if (!Path.IsPathRooted(p.ProjectPath))
                {
                    // A relative record path is resolved against the entry assembly folder, so a
                    // path like Projects\Line2\Line2.project opens under the application folder.
                    projectFullPath = Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), p.ProjectPath);
                }
                // Explorer opens the folder that contains the project file, not the file itself.
                Process.Start("explorer.exe", Path.GetDirectoryName(projectFullPath));
            }
        }

        /// <summary>
        /// 恢复工程,new
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ExcuteRecoveryProjectRecord(object sender, ExecutedRoutedEventArgs e)
        {
            //打开备份文件
            var openFlie = new OpenFileDialog() { Filter = @"backup(*.projectzip)|*.projectzip", RestoreDirectory = true };
            if (openFlie.ShowDialog() != true)
                return;
            //选择解压过程的中间文件夹
            var saveFile = new System.Windows.Forms.FolderBrowserDialog();
            if (saveFile.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string sourcePath = openFlie.FileName;
            string savePath = saveFile.SelectedPath;
            //用备份文件名命名解压的文件夹
            string filename = Path.GetFileNameWithoutExtension(sourcePath);
            if (string.IsNullOrEmpty(filename))
            {
                return;
            }
            //计算存储文件夹的绝对路径
            string directoryPath = Path.Combine(savePath, filename);

            //如果已经有该文件夹,提示是否替换
            if (Directory.Exists(directoryPath))
            {
                // The WPF result is cast to the Windows Forms enum; Cancel has the value 2 in
                // both, so the check below matches a Cancel click.
                var result = (System.Windows.Forms.DialogResult)MessageBox.Show(Resource.FileHadBeenExistShallWeCoverIt,
                    Resource.MessageBoxTitle, MessageBoxButton.OKCancel, MessageBoxImage.Question);
                if (result == System.Windows.Forms.DialogResult.Cancel)
                {
                    return;
                }
                //否则删除该文件夹
                try
                {
                    // An existing folder is sent to the recycle bin rather than deleted outright;
                    // any failure stops the recovery with its message.
                    Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(directoryPath,
                        Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs,
                        Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                }
                catch (Exception exception)
                {
                    MessageBox.Show(Resource.RecoveryProjectFailedAndReasonIs + exception.Message);
                    return;
                }
            }

            // The backup file is checked again after the folder work, and recovery stops with a
            // message if it no longer exists.
            if (!File.Exists(sourcePath))
            {
                MessageBox.Show(Resource.TheRecoveryProjectFileNotExist);
                return;
            }

            // Same pattern as the backup: reset the error, start the work in the background, block
            // on the busy window until EndCallBack closes it, then report any stored exception.
            Action action = () => ProjectRecordList.RecoveryProject(sourcePath, directoryPath);
            _asyncError = null;
            action.BeginInvoke(EndCallBack, action);
            OpenBusyIndicator(true, Resource.RecoveryProjecting, AnimationTypes.Windmill);
            if (_asyncError != null)
            {
                MessageBox.Show(Resource.RecoveryProjectFailedAndReasonIs + _asyncError.Message);
                return;
            }
            // After a successful recovery the last row of the grid is selected.
            if (MyDataGrid.Items.Count > 0)
            {
                MyDataGrid.SelectedItem = MyDataGrid.Items[MyDataGrid.Items.Count - 1];
            }
        }

        #endregion

        #region Public Methodss

        /// <summary>
        /// 刷新DataGrid选中行的位置
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        public void RefreshSelectedIndex(object source, System.EventArgs e)
        {
            // Nothing changes when the list has no current record item.
            if (ProjectRecordList.ProjectRecordItem == null)
                return;
            MyDataGrid.Focus();

            //如果列表没变，不先清空选择的话选择的项不会刷新
            MyDataGrid.SelectedIndex = -1;

            MyDataGrid.SelectedItem = ProjectRecordList.ProjectRecordItem;
        }

        /// <summary>
        /// 手动释放事件
        /// </summary>
        public void Dispose()
        {
            // Removes the two handlers attached in the constructor so the shared list no longer
            // calls back into this page.
            if (ProjectRecordList != null)
            {
                ProjectRecordList.RefreshSelectedIndex -= RefreshSelectedIndex;
                ProjectRecordList.ProjectRecords.UpdateError -= ProjectRecords_UpdateError;
            }

            // Clearing the DataContext drops the bindings to the record list.
            this.DataContext = null;
        }

        /// <summary>
        /// Has an empty body; calling it changes nothing.
        /// </summary>
        public void Save()
        {
        }

        public void Close()
        {
            // Closing the page only releases its event handlers and DataContext through Dispose.
            Dispose();
        }

        #endregion

        /// <summary>
        /// 在界面加载完成后,调整列表最后一列宽度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void StartPage_OnLoaded(object sender, RoutedEventArgs e)
        {
            // Runs after the page has loaded so the grid's column widths are known when the last
            // column is resized.
            DataGridCustomStyles.UpdateLastColumnWidth(MyDataGrid);
        }

        /// <summary>
        /// 依次单击空白区域和列表区域(不改变列表选择行)去除鼠标停留在列表选择行时的效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Moving focus to the grid removes the hover look without changing the selected row.
            MyDataGrid.Focus();
        }

        /// <summary>
        /// DataGrid Sorting事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Datagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            // Sorting is handed to DataGridCustomStyles together with the event arguments.
            DataGridCustomStyles.Sorting(MyDataGrid, e);
        }
    }
}
