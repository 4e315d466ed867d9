/*
 * Backs the main window of a setup-package generator: it holds the chosen .project file, output
 * folder, shortcut name and icon, language, install folder and license path, and exposes them as
 * bindable properties and commands. Setting ProjectFile resets the values that depend on it:
 * shortcut name, language, output folder under Documents\DIAViewSetup\<project>, the icon read
 * from the project, the license and the install folder. Load must run after construction, because
 * CanPack stays false until Load clears isLoading. Pack validates the inputs, may clear the output
 * folder and stop running HMI processes, then hands a PackingOption to a modal progress view that
 * does the packing. The isPacking flag disables the other commands while that view is open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Input;
using System.Windows.Interop;
using System.Xml;
using System.Diagnostics;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using PackageGenerator.Utils;
using PackageGenerator.Service;
using PackageGenerator.Resources;
using FileUtils = PackageGenerator.Utils.FileUtils;
using MessageBoxResult = System.Windows.Forms.DialogResult;
using Application = System.Windows.Application;
using System.Windows.Forms;

namespace PackageGenerator.ViewModel{

    public class MainWindowViewModel : ViewModelBase
    {
        private ICommand selectOutpurDirCommand;
        private ICommand selectUserProjectCommand;
        private ICommand packCommand;
        private ICommand closeCommand;
        private ICommand openPackingOptionCommand;
        /// <summary>
        /// Starts true so CanPack refuses to pack until Load has picked a language and prepared the
        /// compile reference sources.
        /// </summary>
        private bool isLoading=true;

        /// <summary>
        /// Set only while the modal progress dialog in Pack is open; every CanExecute predicate
        /// here checks it, while Close and language change have none.
        /// </summary>
        private bool isPacking;

        private string _message;

        public string DevStudioLanguageId { get; set; }

        /// <summary>
        /// The fixed language choices; Pack checks "en" and "zh-CN" by id and treats every other
        /// entry as Traditional Chinese, and Load falls back to the first entry.
        /// </summary>
        private ObservableCollection<LanguageItem> _languageList=new ObservableCollection<LanguageItem>
        {
             new LanguageItem { LanguageId="en",LanguageText="English"},
             new LanguageItem { LanguageId="zh-CN",LanguageText="中文简体"},
             new LanguageItem { LanguageId="zh-CHT",LanguageText="中文繁體"}
        };
        private LanguageItem _selectedLanguage;
        private string _projectFile;
        private string _hmiRunShortcutName;
        private string _outputDir;

        /// <summary>
        /// The three package flags start enabled and are copied unchanged into PackingOption.
        /// </summary>
        private bool _enablePackageRuntime = true;

        private bool _enablePackageHdaData = true;

        private bool _enablePackageReceipData = true;

        /// <summary>
        /// DevStudioLanguageId is assigned before ProjectFile because the ProjectFile setter copies
        /// it into LanguageId. The setter already derives OutputDir; the constructor sets the same
        /// path again and also creates the folder on disk, which the setter does not do. Without a
        /// project file all derived values stay null.
        /// </summary>
        public MainWindowViewModel(string lan, string diaViewDir, string projectFile)
        {
            DevStudioLanguageId = lan;
            DIAViewDir = diaViewDir;
            if (!string.IsNullOrEmpty(projectFile))
            {
                ProjectFile = projectFile;
                var myDocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                OutputDir = Path.Combine(myDocuments, "DIAViewSetup", ProjectName);
                FileUtils.CreateDirectory(OutputDir, false);
            }
        }

        /// <summary>
        /// Picks the entry whose id equals DevStudioLanguageId exactly (case-sensitive), otherwise
        /// the first entry, so SelectedLanguage is set afterwards; for example "zh-TW" matches
        /// nothing and gives English. isLoading is cleared only after the compile sources are
        /// prepared, which is what enables Pack.
        /// </summary>
        public void Load()
        {
            foreach (var item in LanguageList)
            {
                if (item.LanguageId.Equals(DevStudioLanguageId))
                {
                    SelectedLanguage = item;
                    break;
                }
            }
            if (SelectedLanguage == null)
            {
                SelectedLanguage = LanguageList[0];
            }
            WixSetupGeneratorBase.PrepareCompileRefrenceSources();
            isLoading = false;
        }

        /// <summary>
        /// Reads the project as UTF-8 text, decrypts it to XML and reads the RuntimeImagePath
        /// attribute of the root's ProjectSetting child. Only the file name of that value is kept
        /// and placed in an Image folder next to the project: C:\P\a.project with RuntimeImagePath
        /// D:\x\logo.ico gives C:\P\Image\logo.ico. Returns an empty string when the attribute is
        /// missing or empty.
        /// </summary>
        private string GetProjectCustomerIcon(string userProject)
        {
            var content = File.ReadAllText(userProject, Encoding.UTF8);
            var iconFile = "";
            using (var encrypt = new Encrypt())
            {
                var projectXml = encrypt.DecryptString(content, "", "");
                var doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities referenced by
                // the decrypted XML.
                doc.XmlResolver = null;
                doc.LoadXml(projectXml);
                var imagePathNode = doc.DocumentElement.SelectSingleNode("ProjectSetting").Attributes.GetNamedItem("RuntimeImagePath");
                if (imagePathNode != null && !string.IsNullOrEmpty(imagePathNode.Value))
                {
                    iconFile = Path.Combine(Path.GetDirectoryName(userProject), "Image", Path.GetFileName(imagePathNode.Value));
                }
            }
            return iconFile;
        }

        #region public property
        public string Message
        {
            get { return _message; }
            set
            {
                _message = value;
                RaisePropertyChanged("Message");
            }
        }
        public ObservableCollection<LanguageItem> LanguageList
        {
            get { return _languageList; }
            set
            {
                _languageList = value;
                RaisePropertyChanged("LanguageList");

            }
        }
        public LanguageItem SelectedLanguage
        {
            get { return _selectedLanguage; }
            set
            {
                _selectedLanguage = value;
                RaisePropertyChanged("SelectedLanguage");
            }
        }


        public string ProjectFile
        {
            get { return _projectFile; }
            set
            {
                // The comparison ignores case, so re-selecting the same path with different casing
                // keeps the user's edits; any real change resets the shortcut name, language,
                // output folder, icon, license and install folder.
                if (string.Compare(_projectFile, value, ignoreCase: true) != 0)
                {
                    _projectFile = value;
                    RaisePropertyChanged("ProjectFile");
                    // The HmiRunShortcutName setter notifies only on change; the explicit raise
                    // below fires the notification regardless.
                    HmiRunShortcutName = Path.GetFileNameWithoutExtension(_projectFile);
                    RaisePropertyChanged("HmiRunShortcutName");
                    LanguageId = DevStudioLanguageId;
                    var myDocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    OutputDir = Path.Combine(myDocuments, "DIAViewSetup", ProjectName);
                    HmiRunShortcutIcon = GetProjectCustomerIcon(_projectFile);
                    // An empty license makes the options dialog fall back to the bundled license
                    // for the current language.
                    LicenseFile = "";
                    SetupDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                }
            }
        }
        public string ProjectName
        {
            get { return Path.GetFileNameWithoutExtension(_projectFile); }
        }
        public string HmiRunShortcutName
        {
            // Trimmed on read, so validation in Pack and the packing option see the name without
            // surrounding whitespace, while CanPack checks the untrimmed field.
            get { return _hmiRunShortcutName?.Trim(); }
            set
            {
                if (string.Compare(_hmiRunShortcutName, value, ignoreCase: true) != 0)
                {
                    _hmiRunShortcutName = value;
                    RaisePropertyChanged("HmiRunShortcutName");
                }
            }
        }
        public string OutputDir
        {
            get { return _outputDir; }
            set
            {
                _outputDir = value;
                RaisePropertyChanged("OutputDir");
            }
        }
        public string LanguageId
        {
            // Derived from SelectedLanguage rather than stored; null until a language is selected.
            get { return SelectedLanguage?.LanguageId; }
            set
            {
                // Ordinal, case-sensitive match; an id not found in LanguageList leaves the
                // selection unchanged.
                if (string.Compare(LanguageId, value) == 0)
                    return;
                foreach (var item in LanguageList)
                {
                    if (string.Compare(item.LanguageId, value) == 0)
                    {
                        SelectedLanguage = item;
                        return;
                    }
                }
            }
        }
        public string DIAViewDir { get; private set; }
        public string HmiRunShortcutIcon { get; set; }
        public string SetupDir { get; set; }
        public string LicenseFile { get; set; }

        public bool EnablePackageRuntime
        {
            get { return _enablePackageRuntime; }
            set
            {
                _enablePackageRuntime = value;
                RaisePropertyChanged("EnablePackageRuntime");
            }
        }

        public bool EnablePackageHdaData
        {
            get { return _enablePackageHdaData; }
            set
            {
                _enablePackageHdaData = value; RaisePropertyChanged("EnablePackageHdaData");
            }
        }

        public bool EnablePackageReceipData
        {
            get { return _enablePackageReceipData; }
            set
            {
                _enablePackageReceipData = value;
                RaisePropertyChanged("EnablePackageReceipData");
            }
        }
        #endregion

        #region command
        public ICommand SelectOutpurDirCommand
        {
            get
            {
                // Created on first access and then reused, so bindings always get the same
                // RelayCommand instance; the other command properties follow the same pattern.
                if (selectOutpurDirCommand == null)
                {
                    selectOutpurDirCommand = new RelayCommand(
                        param => SelectOutPutDir(param),
                        param => CanSelectOutPutDir(param)
                        );
                }
                return this.selectOutpurDirCommand;
            }
        }

        private void SelectOutPutDir(object param)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog()
            {
                SelectedPath = OutputDir
            };
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen folder is not used directly: DIAViewSetup\<project name> is appended,
                // so picking D:\Out for a.project gives D:\Out\DIAViewSetup\a.
                OutputDir = Path.Combine(dlg.SelectedPath, "DIAViewSetup", ProjectName);
            }
            // Makes WPF re-run CanExecute on all commands so buttons reflect the new state
            // immediately.
            CommandManager.InvalidateRequerySuggested();
        }
        private bool CanSelectOutPutDir(object param)
        {
            return !string.IsNullOrEmpty(this.ProjectFile) && !isPacking;
        }

        public ICommand SelectUserProjectCommand
        {
            get
            {
                if (selectUserProjectCommand == null)
                {
                    selectUserProjectCommand = new RelayCommand(
                        param => this.SelectUserProject(param),
                        param => this.CanSelectUserProject(param)
                    );
                }
                return this.selectUserProjectCommand;
            }
        }
        public void SelectUserProject(object param)
        {

            OpenFileDialog dlg = new OpenFileDialog()
            {
                Filter = " *.project|*.project",
                CheckFileExists = true
            };
            // With no project yet, GetDirectoryName returns null and the dialog opens at its
            // default folder.
            dlg.InitialDirectory = Path.GetDirectoryName(this.ProjectFile);
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Goes through the ProjectFile setter, which rebuilds all the derived settings.
                ProjectFile = dlg.FileName;
            }

            CommandManager.InvalidateRequerySuggested();
        }
        private bool CanSelectUserProject(object param)
        {
            return !isPacking;
        }
        public ICommand OpenPackingOptionCommand
        {
            get
            {
                if (openPackingOptionCommand == null)
                {
                    openPackingOptionCommand = new RelayCommand(
                        param => this.OpenPackingOptionView(param),
                        param => this.CanOpenPackingOptionView(param)
                    );
                }
                return this.openPackingOptionCommand;
            }
        }
        public void OpenPackingOptionView(object param)
        {
            // The dialog's view model copies the current values from this instance; they are
            // written back only when the dialog returns true (Save), so Close discards the edits.
            var vm = new PackingOptionViewModel(this);
            var packingOptionView = new View.PackingOptionView(vm)
            {
                Owner = this.OwnerWindow
            };

            var ret = packingOptionView.ShowDialog();
            if (ret != null && ret.Value)
            {
                this.LicenseFile = vm.LicenseFile;
                this.SetupDir = vm.SetupDir;
                this.HmiRunShortcutIcon = vm.HmiRunShortcutIcon;
                this.HmiRunShortcutName = vm.HmiRunShortcutName;
            }
        }

        private bool CanOpenPackingOptionView(object param)
        {
            return !isPacking;
        }

        public ICommand PackCommand
        {
            get
            {
                if (packCommand == null)
                {
                    packCommand = new RelayCommand(
                        param => this.Pack(param),
                        param => this.CanPack(param)
                    );
                }
                return this.packCommand;
            }
        }

        /// <summary>
        /// 运行中的服务检查
        /// </summary>
        private bool RunningHMICloseConfirmCheck()
        {
            // Returns true when none of these processes is running, or when the user agrees to
            // stop them, in which case every instance of each name is killed. Returns false only
            // when the user declines, which aborts packing.
            var runningHmiProcs = new List<string>
            {
                "HMIRun",
                "DIAViewServer",
                "DIAViewServerManager"
            };
            bool needClose = false;
            foreach (var procName in runningHmiProcs)
            {
                var procs = Process.GetProcessesByName(procName);
                if (procs.Count() > 0)
                {
                    needClose = true;
                    break;
                }
            }

            if (needClose)
            {
                if (ShowConfirmMessageBox(Resource.PackingCheck_CloseRuningServeConfirm) == MessageBoxResult.Yes)
                {
                    foreach (var procName in runningHmiProcs)
                    {
                        StopProcess(procName);
                    }
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Kills every running instance with the given name; an exception on one process is
        /// swallowed so the remaining ones are still attempted.
        /// </summary>
        private void StopProcess(string processName)
        {
            Process[] processes = Process.GetProcessesByName(processName);
            if (processes.Any())
            {

                foreach (var proc in processes)
                {
                    try
                    {
                        proc.Kill();//杀死进程
                    }
                    catch (Exception ex)
                    {
                        //Ignore
                    }
                }
            }

        }

        /// <summary>
        /// 检测输入是否只包含字母、数字和空白
        /// </summary>
        /// <param name="input"></param>
        /// <returns>true - 只包含字母、数字和空白；false - 包含其他字符</returns>
        public bool IsNumAndEnCh(string input)
        {
            // Requires at least one character: "My HMI 2" matches, while "My-HMI" or an empty
            // string does not.
            var pattern = "^[A-Za-z0-9\\s]+$";
            Regex r = new Regex(pattern);
            return r.IsMatch(input);
        }

        public bool IsNumAndEnChAndChinese(string input)
        {
            // Also admits underscore and CJK ideographs U+4E00 to U+9FA5, a range holding both
            // simplified and traditional forms; the two callers below tell the scripts apart.
            var pattern = @"^[\u4e00-\u9fa5_a-zA-Z0-9\s]+$";
            Regex r = new Regex(pattern);
            return r.IsMatch(input);
        }

        /// <summary>
        /// A name counts as simplified when converting it from traditional to simplified changes
        /// nothing, so characters shared by both scripts and plain ASCII names pass both this check
        /// and IsTraditionalChinese.
        /// </summary>
        public bool IsSimpleChinese(string input)
        {
            if (!IsNumAndEnChAndChinese(input))
                return false;
            string simpleChinese = ConvertTraditionalChineseToSimpleChinese(input);
            return simpleChinese.Equals(input);
        }

        public bool IsTraditionalChinese(string input)
        {
            if (!IsNumAndEnChAndChinese(input))
                return false;
            string simpleChinese = ConvertSimpleChineseToTraditionalChinese(input);
            return simpleChinese.Equals(input);
        }

        private string ConvertSimpleChineseToTraditionalChinese(string str)
        {
            return ChineseStringConverter.SimplifiedToTraditional(str);
        }

        private string ConvertTraditionalChineseToSimpleChinese(string str)
        {
            return ChineseStringConverter.TraditionalToSimplified(str);
        }
        /// <summary>
        /// Runs its checks in order and stops at the first failure with a message: user
        /// confirmation, project file exists, output folder created and rooted, shortcut name fits
        /// the selected language, optional icon exists and is a real icon, overwrite confirmation
        /// for a non-empty output folder, then stopping running HMI processes. Only after all of
        /// them is isPacking set and the progress dialog shown.
        /// </summary>
        public void Pack(object param)
        {
            //打包前确认

            if (ShowConfirmMessageBox(Resource.PackingConfirmMessage) != MessageBoxResult.Yes)
            {
                return;
            }
            if (!File.Exists(this.ProjectFile))
            {
                ShowErrorMessageBox(string.Format(Resource.Common_FileNotFound, Environment.NewLine + ProjectFile));
                return;
            }
            FileUtils.CreateDirectory(OutputDir, false);
            if (!Path.IsPathRooted(OutputDir))
            {
                ShowErrorMessageBox(string.Format(Resource.Common_InvalidDirectory, Environment.NewLine + OutputDir));
                return;
            }

            // SelectedLanguage is set here because CanPack blocks packing until Load has chosen a
            // language.
            if ("en".Equals(SelectedLanguage.LanguageId))
            {
                if (!IsNumAndEnCh(HmiRunShortcutName))
                {
                    ShowErrorMessageBox(Resource.MainWindow_EnglishModelShortcutInputTip);
                    return;
                }
            }
            else if ("zh-CN".Equals(SelectedLanguage.LanguageId))
            {
                if (!IsSimpleChinese(HmiRunShortcutName))
                {
                    ShowErrorMessageBox(Resource.MainWindow_SimpleChineseModelShortcutInputTip);
                    return;
                }
            }
            else
            {
                // Any id other than en and zh-CN, which in the list means zh-CHT, is checked as
                // Traditional Chinese.
                if (!IsTraditionalChinese(HmiRunShortcutName))
                {
                    ShowErrorMessageBox(Resource.MainWindow_TraditionalChineseModelShortcutInputTip);
                    return;
                }
            }

            //icon check
            IconHelper iconHelper = new IconHelper();
            // An empty icon path skips both icon checks.
            if (!string.IsNullOrEmpty(this.HmiRunShortcutIcon))
            {
                if (!File.Exists(this.HmiRunShortcutIcon))
                {
                    ShowErrorMessageBox(string.Format(Resource.PackingCheck_IconFileNotExist, this.HmiRunShortcutIcon));
                    return;
                }
                if (!iconHelper.IsIconFile(this.HmiRunShortcutIcon))
                {
                    ShowErrorMessageBox(Resource.MainWindow_InvalidIcon);
                    return;
                }
            }
            // Lists files in all subfolders; a folder that holds only empty subfolders counts as
            // empty and is neither confirmed nor cleared.
            var files = Directory.GetFiles(this.OutputDir, "*.*", SearchOption.AllDirectories);
            if (files != null && files.Length > 0)
            {
                //内容已存在需要覆盖
                if (ShowConfirmMessageBox(Resource.MainWindow_OutputDirOverwrittenConfirm) != MessageBoxResult.Yes)
                {
                    return;
                }
                //Remove 
                if (Directory.Exists(this.OutputDir) && Directory.GetFileSystemEntries(this.OutputDir, "*.*", SearchOption.AllDirectories).Length > 0)
                {
                    //目录如果存在，并且目录有文件存在,则先删除，在创建
                    try
                    {
                        // The folder is created again just before the progress view opens, in case
                        // deleting it removed the folder itself.
                        FileUtils.DeleteDirectory(this.OutputDir);
                    }
                    catch (Exception ex)
                    {
                        ShowErrorMessageBox(Resource.PackingClearDirectoryFailed + "\r\n" + ex.Message);
                        Logger.Error(ex.ToString());
                        return;
                    }
                }
            }

            // Stopping processes is asked for last, after the output folder may already have been
            // cleared, so declining here leaves that folder empty.
            if (!RunningHMICloseConfirmCheck())
            {
                return;
            }
            // Disables every command that checks isPacking while the modal progress dialog is
            // open.
            isPacking = true;
            CommandManager.InvalidateRequerySuggested();

            Stopwatch watch = new Stopwatch();
            try
            {
                watch.Start();
                Logger.Info("pack start");
                OwnerWindow.Cursor = System.Windows.Input.Cursors.Wait;
                FileUtils.CreateDirectory(OutputDir, false);
                var progressView = new View.PackingProgressView(new PackingProgressViewModel
                {
                    PackingOption = GetPackingOption()
                })
                {
                    Owner = OwnerWindow
                };
                // Blocks until the progress window closes; exceptions thrown while creating or
                // showing it are caught below.
                progressView.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error("pack error. " + ex?.ToString());
                ShowErrorMessageBox(Resource.PackingFailedMessage + "\r\n" + ex.Message);
                return;
            }
            finally
            {
                // Runs on success, on failure and on the early return alike, restoring the cursor,
                // re-enabling the commands and logging the elapsed time.
                OwnerWindow.Cursor = System.Windows.Input.Cursors.Arrow;
                isPacking = false;
                CommandManager.InvalidateRequerySuggested();
                watch.Stop();
                Logger.Info(string.Format("pack end. Elapsed {0} milliseconds", watch.ElapsedMilliseconds));
            }
        }

        /// <summary>
        /// Takes a snapshot of the current settings; HmiRunShortcutName and LanguageId come through
        /// their getters, so the name is trimmed and the language comes from SelectedLanguage.
        /// </summary>
        private PackingOption GetPackingOption()
        {
            var packingOption = new PackingOption
            {
                UserProjectFile = ProjectFile,
                HmiRunShortcutName = HmiRunShortcutName,
                LanguageId = LanguageId,
                OutputDir = OutputDir,
                DiaViewDir = DIAViewDir,
                SetupDir = SetupDir,
                HmiRunShortcutIcon = HmiRunShortcutIcon,
                LicenseFile = LicenseFile,
                EnablePackageRuntime = EnablePackageRuntime,
                EnablePackageHdaData = EnablePackageHdaData,
                EnablePackageReceipData = EnablePackageReceipData
            };
            return packingOption;
        }

        private bool CanPack(object param)
        { 
            // Checks the raw fields, so a name of only spaces passes here; the getter then trims
            // it to an empty string, which fails the language check in Pack.
            if (string.IsNullOrEmpty(_projectFile) || string.IsNullOrEmpty(_outputDir) || string.IsNullOrEmpty(_hmiRunShortcutName) || isLoading)
                return false;
            return !isPacking;
        }

        public ICommand CloseCommand
        {
            get
            {
                if (closeCommand == null)
                {
                    closeCommand = new RelayCommand(
                        param => this.Close(param)
                    );
                }
                return this.closeCommand;
            }
        }
        private void Close(object param)
        {
            OwnerWindow.Close();
        }

        private ICommand languageSelectionChangedCommand;

        public ICommand LanguageSelectionChangedCommand
        {
            get
            {
                if (languageSelectionChangedCommand == null)
                {
                    languageSelectionChangedCommand = new RelayCommand(
                        param => this.LanguageSelectionChanged(param)
                    );
                }
                return this.languageSelectionChangedCommand;
            }
        }

        /// <summary>
        /// Replaces LicenseFile with the bundled license for the new language, so zh-CN gives
        /// License\license_zh-CN.rtf under the WiX project folder, and any custom license chosen
        /// earlier is dropped.
        /// </summary>
        private void LanguageSelectionChanged(object param)
        {
            //set LicenseFile
            var licenseFile = Path.Combine(WixSetupGeneratorBase.WixProjectDir, "License", "license_" + SelectedLanguage.LanguageId + ".rtf");
            this.LicenseFile = licenseFile;
        }
        #endregion

        /// <summary>
        /// Pairs the culture id that Pack and LanguageId compare with the display text shown in the
        /// language list.
        /// </summary>
        public class LanguageItem
        {
            public string LanguageId { get; set; }
            public string LanguageText { get; set; }
        }
    }
}
