/*
 * Copies a project folder into a backup folder on a background thread, then can run an external
 * database upgrade on the project's HDAFiles folder. The constructor works out the source folder
 * and a timestamped default backup path. The user may pick another path and choose whether
 * HDAFiles is copied and whether the upgrade runs. Pressing Yes measures the source size into
 * _oldSize and starts the worker. Its DoWork copies recursively and reports progress as the backup
 * folder's size against that figure. On completion WindowResult is Yes and the window closes, with
 * any error text left in _errorMessage; No closes with WindowResult No and copies nothing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Diagnostics;

namespace DVStudio.View
{
    /// <summary>
    /// BackupWindow.xaml 的交互逻辑
    /// </summary>
    public partial class BackupWindow
    {
        /// <summary>
        /// Folder holding the project file; it is both the source of the copy and the folder the
        /// upgrade looks in.
        /// </summary>
        string _filePath;
        /// <summary>
        /// Destination folder; it defaults to a Backup_ folder inside _filePath, may be replaced
        /// from the folder dialog, and is read by the caller through BackupPath.
        /// </summary>
        string _backupPath;
        /// <summary>
        /// When false, subfolders whose path contains the source's HDAFiles path are left out of
        /// the copy.
        /// </summary>
        bool _isSaveDataFile;
        /// <summary>
        /// Set from UpgradeDataCbx; DoWork runs UpgradeDatabase after the copy only when this is
        /// true.
        /// </summary>
        bool _isUpgradeData;
        /// <summary>
        /// Message of the last recorded failure from starting the worker, the copy, the upgrade or
        /// completion; null unless one was recorded.
        /// </summary>
        string _errorMessage;
        internal string ErrorMseeage
        {
            get { return _errorMessage; }
        }

        internal string BackupPath
        {
            get{return _backupPath;}
        }
        
        /// <summary>
        /// Byte total of the source folder, taken when Yes is pressed; it is the denominator of the
        /// progress ratio.
        /// </summary>
        double _oldSize;
        double _newSize;
        /// <summary>
        /// Last progress percentage, 100 * _newSize / _oldSize, recomputed after each file.
        /// </summary>
        double _ratio;

        #region BackgroundWorker
        /// <summary>
        /// Version string passed to UpgradeDatabase, which reads its sixth dot-separated part.
        /// </summary>
        private string _version;
        /// <summary>
        /// Taken from the window's resources by key; the copy and upgrade run in its DoWork.
        /// </summary>
        private BackgroundWorker _backgroundWorker; 

        #endregion

        #region WindowResult

        /// <summary>
        /// Yes after the worker completes, No after the No button, otherwise the enum default.
        /// </summary>
        public MessageBoxResult WindowResult { get; set; }

        /// <summary>
        /// 自动实例化BackupWindow
        /// </summary>
        /// <param name="projectpath">项目的路径</param>
        public BackupWindow(string projectpath,string version)
        {
            InitializeComponent();
            _isSaveDataFile = false;
            SaveDataFileCbx.IsChecked = _isSaveDataFile;
            // The source is the project file's folder, not the file itself.
            _filePath = Path.GetDirectoryName(projectpath);
            _backupPath = GetBackupPath(projectpath); 
            BackupPathContent.Text = _backupPath;
            BackupBar.Minimum = 0.0;
            BackupBar.Maximum = 100.0;
            BackupBar.Visibility = Visibility.Collapsed;
            // The as cast leaves the field null when the resource is not a BackgroundWorker, and
            // YesBtn then starts nothing.
            _backgroundWorker = FindResource("BackgroundWorker") as BackgroundWorker;
            _version = version;
        }
        #endregion

        #region 控件事件

        /// <summary>
        /// 是否备份
        /// </summary>
        private void YesBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Options and buttons are locked before the copy starts, because the worker reads the
            // option and path fields while it runs.
            SaveDataFileCbx.IsEnabled = false;
            UpgradeDataCbx.IsEnabled = false;
            YesBtn.IsEnabled = false;
            NoBtn.IsEnabled = false;
            // Measured on the UI thread before the worker starts, so every progress ratio uses the
            // same denominator.
            _oldSize = GetDirectoryLength(_filePath.Trim());
            if (_backgroundWorker == null)
            {
                return;
            }
            try
            {
                // RunWorkerAsync throws if the worker is already busy; that message is stored
                // instead of propagating.
                _backgroundWorker.RunWorkerAsync(_ratio);
            }
            catch (Exception ex)
            {
                _errorMessage = ex.Message;
            }
        }

        private void NoBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // No backup is made; the caller sees No.
            WindowResult = MessageBoxResult.No;
            SaveDataFileCbx.IsEnabled = false;
            UpgradeDataCbx.IsEnabled = false;
            YesBtn.IsEnabled = false;
            NoBtn.IsEnabled = false;
            Close();
        }

        private string GetBackupPath(string projectpath)
        {
            // Appends the current year, month, day, hour and minute with no padding or separators.
            string path1 = "_d" + DateTime.Now.Year + DateTime.Now.Month + DateTime.Now.Day + DateTime.Now.Hour + DateTime.Now.Minute;
            // The second-to-last backslash segment is the folder holding the project file: a path
            // ending in \Plant\a.prj gives Backup_Plant_d followed by the time digits.
            string[] names = projectpath.Split('\\');
            string path = Path.Combine(Path.GetDirectoryName(projectpath), "Backup_" + names[names.Length - 2] + path1);

            return path;
        }
        /// <summary>
        /// 选择备份路径
        /// </summary>
        private void SelectPathBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderDialog = new System.Windows.Forms.FolderBrowserDialog
            {
                Description = DVStudio.Resources.Resource.BackupPath,
                SelectedPath = _backupPath,
            };
            // The dialog opens at the current backup path; cancelling leaves both the field and
            // the text box unchanged.
            if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _backupPath = folderDialog.SelectedPath;
                BackupPathContent.Text = _backupPath;
            }
        }
        /// <summary>
        /// 是否保存数据文件
        /// </summary>
        private void DataFileCbx_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Also called from UpgradeData_Click with null arguments, so it reads the check box
            // rather than the event data.
            _isSaveDataFile = (bool)SaveDataFileCbx.IsChecked;
            BackupBar.Value = 0;
            if (_isSaveDataFile)
            {
                BackupBar.Visibility = Visibility.Visible;
                // The window grows by 20 to fit the progress bar, which is shown only when data
                // files are copied.
                Height = 220;
            }
            else
            {
                BackupBar.Visibility = Visibility.Collapsed;
                Height = 200;
            }
        }

        #endregion

        #region BackgroundWorker事件

        private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. The upgrade runs on the original _filePath after the
            // copy, so the backup holds the data as it was before. Exceptions from either step end
            // the work and arrive in RunWorkerCompleted as e.Error.
            CopyOldLabFilesToNewLab(_filePath.Trim(), _backupPath.Trim());
            if (_isUpgradeData)
            {
                UpgradeDatabase(_filePath, _version);
            }
        }

        private void backgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Raised once for each ReportProgress call from the copy loop.
            BackupBar.Value = (double)e.ProgressPercentage;
        }

        private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // Yes means the backup ran; the caller reads ErrorMseeage to tell whether it failed.
                if (e.Error != null)
                {
                    _errorMessage = e.Error.Message;
                }
                WindowResult = MessageBoxResult.Yes;
                Close();
            }
            catch (Exception ex)
            {
                _errorMessage = ex.Message;
            }
        }

        #endregion

        #region 
        /// <summary>
        /// 复制文件到备份文件夹
        /// </summary>
        /// <param name="sourcePath">源文件夹</param>
        /// <param name="savePath">新文件夹</param>
        private void CopyOldLabFilesToNewLab(string sourcePath, string savePath)
        {
            // Recursive. An exception is stored in _errorMessage and rethrown, which ends the
            // whole copy and DoWork.
            try
            {
                // Creates each destination level as the recursion descends.
                if (!Directory.Exists(savePath))
                {
                    Directory.CreateDirectory(savePath);
                }

                string[] directories = Directory.GetDirectories(sourcePath);
                string[] files = Directory.GetFiles(sourcePath);
                if (files.Length > 0)
                {
                    for (int i = 0; i < files.Length; i++)
                    {
                        // Files whose path ends in a tilde are skipped.
                        if (!Regex.IsMatch(files[i], "~$"))
                        {
                            // A file whose whole name is .lab is not copied.
                            if (Path.GetFileName(files[i]) != ".lab")
                            {
                                File.Copy(Path.Combine(sourcePath, Path.GetFileName(files[i])), Path.Combine(savePath, Path.GetFileName(files[i])), true);
                            }
                        }
                        // Progress is measured again after every file, copied or skipped, by
                        // walking the whole backup folder. Example: with _oldSize 400 and 100
                        // bytes already in the backup, _ratio is 25 and 25 is reported.
                        _newSize = GetDirectoryLength(_backupPath.Trim());
                        _ratio = 100 * (_newSize / _oldSize);
                        // ReportProgress needs progress reporting enabled on the worker.
                        _backgroundWorker.ReportProgress((int)_ratio);
                    }
                }
                if (directories.Length > 0)
                {
                    for (int j = 0; j < directories.Length; j++)
                    {
                        // The destination and any earlier Backup_ folder under sourcePath are
                        // skipped, since the default backup path lies inside the project folder
                        // and would otherwise be copied into itself.
                        if (directories[j] != savePath && !directories[j].Contains(Path.Combine(sourcePath, "Backup_")))
                        {
                            // This is a substring test, so HDAFiles and any folder whose name
                            // starts with HDAFiles are copied only when data files are kept.
                            if (_isSaveDataFile || !directories[j].Contains(Path.Combine(sourcePath, "HDAFiles")))
                            {
                                if (!Regex.IsMatch(directories[j], "~$"))
                                {
                                    Directory.GetDirectories(Path.Combine(sourcePath, Path.GetFileName(directories[j])));
                                    // Each subfolder is copied to the same name under savePath.
                                    CopyOldLabFilesToNewLab(Path.Combine(sourcePath, Path.GetFileName(directories[j])), Path.Combine(savePath, Path.GetFileName(directories[j])));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _errorMessage = ex.Message;
                throw;
            }
        }
        /// <summary>
        /// 返回文件夹大小
        /// </summary>
        private long GetDirectoryLength(string dirPath)
        {
            long sizeLength = 0;
            // A path that is not a directory is measured as a single file, and FileInfo.Length
            // throws if no such file exists.
            if (!Directory.Exists(dirPath))
            {
                sizeLength = FileSize(dirPath);
            }
            else
            {
                DirectoryInfo dirinfo = new DirectoryInfo(dirPath);
                // Adds the file lengths at this level and then each subfolder's total recursively;
                // an empty folder gives 0.
                foreach (FileInfo fileInfo in dirinfo.GetFiles())
                {
                    sizeLength += fileInfo.Length;
                }
                DirectoryInfo[] dirInfos = dirinfo.GetDirectories();
                if (dirInfos.Length > 0)
                {
                    for (int i = 0; i < dirInfos.Length; i++)
                    {
                        sizeLength += GetDirectoryLength(dirInfos[i].FullName);
                    }
                }
            }
            return sizeLength;
        }
        /// <summary>
        /// 返回文件大小
        /// </summary>
        private long FileSize(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            return fileInfo.Length;
        }
        /// <summary>
        /// 数据库文件补丁
        /// </summary>
        private void UpgradeDatabase(string dirPath, string version)
        {
            string[] versions = version.Split('.');
            // The upgrade is considered only when the version has fewer than six dot-separated
            // parts, or when its sixth part sorts before 4#0#0#0 under string.Compare, which
            // compares text rather than numbers.
            if (versions.Length < 6 || string.Compare(versions[5], "4#0#0#0") < 0)
            {
                string historydatafilePath = System.IO.Path.Combine(dirPath, "HDAFiles");
                // Directory.GetFiles throws when HDAFiles does not exist; when it holds no .mdf
                // file, nothing is run.
                string[] historydatafiles = Directory.GetFiles(historydatafilePath, "*.mdf");
                if (historydatafiles != null && historydatafiles.Length > 0)
                {
                    ProcessStartInfo startinfo = new ProcessStartInfo();
                    // Started by file name with the HDAFiles path, quoted, as its only argument;
                    // the worker thread blocks until it exits.
                    startinfo.FileName = "DIAView.RTDB.DBUpgrade.exe";
                    startinfo.Arguments = "\"" + historydatafilePath + "\"";
                    Process process = new Process();
                    process.StartInfo = startinfo;
                    process.Start();
                    process.WaitForExit();
                    int status = process.ExitCode;
                    // Exit code 0 is read as a user cancel and a negative code as a failure; both
                    // throw, and DoWork passes the exception on to RunWorkerCompleted. Positive
                    // codes count as success.
                    if (status == 0)
                    {
                        _errorMessage = "User cancelled upgrade database.";
                        throw new Exception("User cancelled upgrade database.");
                    }
                    else if (status < 0)
                    {
                        _errorMessage = "Upgrade database failed.";
                        throw new Exception("Upgrade database failed.");
                    }
                }
            }
        }

        #endregion

        private void UpgradeData_Click(object sender, RoutedEventArgs e)
        {
            // Checking upgrade also checks the data-file box, so HDAFiles is copied into the
            // backup before the upgrade changes the originals; unchecking upgrade leaves that box
            // as it was.
            if (UpgradeDataCbx.IsChecked == true)
            {
                SaveDataFileCbx.IsChecked = UpgradeDataCbx.IsChecked;
            }
            _isUpgradeData = (bool)UpgradeDataCbx.IsChecked;
            // Reuses the data-file handler to bring _isSaveDataFile, the progress bar and the
            // window height into line with the boxes.
            DataFileCbx_OnExecuted(null, null);
        }
    }
}
