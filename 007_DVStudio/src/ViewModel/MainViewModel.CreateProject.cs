/*
 * Opens or creates a project in the studio, closing any project already open, and keeps an
 * optional timed auto-save of the open pages. CloseOldAndOpenNew closes the current project and
 * can build a new one from a template. It then asks for a password and compares the stored version
 * string with the running components through CheckVersion; when the project is older, it upgrades
 * graphic pages, web pages and report templates before loading. After loading it rewrites the
 * project's version string, id and settings, rebuilds the solution explorer, start-page record and
 * script compiler, and restarts the auto-save timer. The auto-save directory and timer are shared
 * state: opening a project resets the directory, AutoSave replaces directory and interval, and
 * each tick writes the open pages there.
 */
using DiaView.Compiler;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.Core.HMI.Core.CustomType;
using LantaDex.HMI.Designer.View;
using LantaDex.HMI.WebDesigner.ProjectUpgrade;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.IOC.BB.ViewModel;
using LantaDex.HMI.WebDesigner.View;
using DiaView.MainFrame.Interface;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.StartPage.Model;
using LantaDex.RTDB.Config.StartPage.View;
using LantaDex.RTDB.Config.Variable.ViewModel;
using DIAView.Common;
using DIAView.Common.BusyWindow;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.Helpers;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using DIAView.IO.FrameUI;
using DIAView.IO.UIPackage;
using DVStudio.Resources;
using DVStudio.Utils;
using DVStudio.View;
using DVStudio.View.AutoSave;
using DVStudio.View.Wizard;
using DVStudio.ViewModel.AutoSave;
using DVStudio.ViewModel.Wizard;
using Delta.Windows.ControlCommon;
using Microsoft.Win32;
using Newtonsoft.Json;
using SCADA.HMI.Windows;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.HMI.Windows.Language;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.History;
using SCADA.RTDB.Model.HMI;
using SCADA.RTDB.Model.User;
using SCADA.RTDB.Model.UserScript;
using SCADA.RTDB.Model.WebHMI;
using SCADA.RTDB.StorageHistoryData;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mime;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Serialization;
using BusyIndicator = DIAView.Common.BusyWindow.BusyIndicator;
using LantaDex.HMI.WebDesigner;

namespace DVStudio.ViewModel
{
    public partial class MainViewModel : NotificationObject
    {
        #region CreateProject

        /// <summary>
        /// Deregister old App
        /// </summary>
        public void CloseOldAndOpenNew(string projectFile, bool isCreate, string desc, int environmentVer = 0)
        {
            // Two nested try blocks: the inner one covers template, password, upgrade and load
            // steps and returns on failure, so no explorer, record or compiler is built for a
            // half-opened project; this outer one also covers closing the old project and the UI
            // wiring afterwards.
            try
            {
                // Cleared before anything else so cross-reference entries of the previous project
                // cannot leak into the new one.
                CrossRefCacheHelper.GetInstance().Clear();

                string pathDir = Path.GetDirectoryName(projectFile);
                // The studio version keeps '#' between its fields; here it is turned into dotted
                // form for the start-page record, and it is read again from the saved project
                // version once loading succeeds.
                string version = ScadaVersion.CurrentDVStudioVersion.Replace("#", ".");
                // Stays empty for an existing project whose version string has fewer than seven
                // dot-separated parts.
                string IOVersion = string.Empty;

                ProjectManager projectManager = ProjectManager.CreateInstance();
                if (projectManager.CurrentProject != null)
                {
                    // Stopped so no auto-save tick runs while the old project is closing; it is
                    // started again if the close is refused, and again at the end after the new
                    // project has opened.
                    if (autoSaveTimer != null)
                    {
                        autoSaveTimer.Stop();
                    }

                    CoreLogger.Trace("### Close the Old Project Start");
                    // A false result means the old project stays open, so nothing new is opened
                    // and the timer resumes for the old project.
                    if (!CloseProjectProcess(MessageBoxResult.None))
                    {
                        if (autoSaveTimer != null)
                        {
                            autoSaveTimer.Start();
                        }

                        return;
                    }

                    // Copy state is reset only after the old project has really closed.
                    CopyStateClass.Instance.ResetStates();
                    CoreLogger.Trace("### Close the Old Project End");
                }

                // upgraded marks that files were converted to the current version; convert marks
                // that the project came from a template and may be upgraded without the backup
                // prompt.
                bool upgraded = false;
                bool convert = false;
                CoreLogger.Trace("### Open the New Project Start");
                try
                {
                    TemplateViewModel templateViewModel = new TemplateViewModel();
                    if (isCreate)
                    {
                        // A newly created project records the current studio version as its I/O
                        // version field.
                        IOVersion = ScadaVersion.CurrentDVStudioVersion;
                        // The busy indicator is closed so the modal template dialog can be used,
                        // and shown again once a template is confirmed.
                        BusyIndicator.CloseBusyIndicator();
                        TemplateView templateView = new TemplateView(templateViewModel);
                        // If the template dialog is not confirmed, the folder holding the new
                        // project file is deleted with all its contents and nothing is opened.
                        if (!templateView.ShowDialog().Value)
                        {
                            string solutionPath = Path.GetDirectoryName(projectFile);
                            if (Directory.Exists(solutionPath))
                            {
                                Directory.Delete(solutionPath, true);
                            }

                            return;
                        }

                        BusyIndicator.ShowBusyIndicator();
                        // isCreate becomes the negation of the template result: when the template
                        // builds the project files (true), isCreate turns false and the project is
                        // then opened like an existing one, with version check and upgrade; when
                        // it returns false, LoadProject below creates the project itself.
                        isCreate = !TemplateManager.CreateProjectFromTemplate(projectFile, templateViewModel);

                        convert = true;
                    }

                    // Every open resets the auto-save directory to AutoSaveStudioProject beside
                    // the project file, replacing any address chosen earlier through AutoSave.
                    autoSaveProjectDir = Path.Combine(Path.GetDirectoryName(projectFile), "AutoSaveStudioProject");

                    string projectVersion = string.Empty;
                    string password = ScadaServer.GetProjectPassword(projectFile);
                    // A non-empty password makes the user enter it first; Cancel stops the open
                    // with the busy indicator left closed.
                    if (password != string.Empty)
                    {
                        BusyIndicator.CloseBusyIndicator();
                        EnterPasswordBox pw = new EnterPasswordBox(password);
                        pw.Owner = Application.Current.MainWindow;
                        pw.ShowDialog();
                        if (pw.EnterBoxResult == MessageBoxResult.Cancel)
                        {
                            return;
                        }

                        BusyIndicator.ShowBusyIndicator();
                    }

                    // Reached for opened projects and for projects just written by a template,
                    // never for a project LoadProject must create.
                    if (!isCreate)
                    {
                        Recover(projectFile);

                        projectVersion = ScadaServer.GetProjectVersion(projectFile);
                        // A project without a stored version gets five zero parts; CheckVersion
                        // returns 1 for fewer than six parts, so such a project is always treated
                        // as needing an upgrade.
                        if (projectVersion == string.Empty)
                        {
                            projectVersion = "0000.0000.0000.0000.0000";
                        }
                        else
                        {
                            string[] tmpVersions = projectVersion.Split('.');
                            // The seventh dot-separated part is the I/O version, kept so the
                            // rewritten version string carries it forward.
                            if (tmpVersions.Length >= 7)
                            {
                                IOVersion = tmpVersions[6];
                            }
                        }

                        //Version or Version of I/O Driver is lower than current application.
                        int result = CheckVersion(projectVersion);

                        // Covers both -1 (a component of the project is newer than this
                        // application) and -2 (fewer than four version parts); in either case the
                        // project is not opened.
                        if (result < 0)
                        {
                            BusyIndicator.CloseBusyIndicator();
                            MessageBox.Show(Application.Current.MainWindow, Resource.MessageBox_Version);
                            return;
                        }

                        if (result > 0)
                        {
                            // Template-made projects are upgraded straight away, without offering
                            // a backup.
                            if (convert)
                            {
                                upgraded = true;
                                UpdateHMIFiles(Path.GetDirectoryName(projectFile));
                                var projectVersions = projectVersion.Split('.');
                                // The fifth part is the web HMI version passed to the web upgrade;
                                // with fewer than five parts an empty string is passed.
                                var webHMIvResion = projectVersions.Length >= 5 ? projectVersions[4] : string.Empty;
                                // SetInitVersion derives a '#'-separated studio version from the
                                // old parts, or returns empty when none applies.
                                version = SetInitVersion(projectVersions);
                                WebHMIUpgradeHelper.UpdateProject(Path.GetDirectoryName(projectFile),
                                    webHMIvResion);
                            }
                            else
                            {
                                BusyIndicator.CloseBusyIndicator();
                                // The backup window is shown with the old version; only Yes with
                                // no backup error leads to the upgrade.
                                BackupWindow backupWindow = new BackupWindow(projectFile, projectVersion);
                                backupWindow.Owner = Application.Current.MainWindow;
                                backupWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                                backupWindow.ShowDialog();
                                if (backupWindow.WindowResult == MessageBoxResult.Yes)
                                {
                                    if (!string.IsNullOrEmpty(backupWindow.ErrorMseeage))
                                    {
                                        // A backup error stops the open, so no files are converted
                                        // without a backup.
                                        DIAViewMessageBoxHelper.ShowMessageBox(Resource.BackupAlarmMsg1);
                                        return;
                                    }

                                    upgraded = true;
                                    UpdateHMIFiles(Path.GetDirectoryName(projectFile));
                                    var projectVersions = projectVersion.Split('.');
                                    var webHMIvResion = projectVersions.Length >= 5 ? projectVersions[4] : string.Empty;
                                    version = SetInitVersion(projectVersions);
                                    WebHMIUpgradeHelper.UpdateProject(Path.GetDirectoryName(projectFile),
                                        webHMIvResion);
                                }
                                else
                                {
                                    // Any answer other than Yes leaves the project unopened and
                                    // unchanged.
                                    return;
                                }

                                BusyIndicator.ShowBusyIndicator();
                            }
                        }

                        // Report templates and the old-to-new I/O device conversion run for every
                        // existing project, upgraded or not.
                        UpgradeReportTemplate(pathDir);

                        ConvertOldToNewIoDevice(projectFile);
                    }

                    // isCreate tells LoadProject whether to build a new project; a null result
                    // ends the open without a message.
                    SCADA.RTDB.Framework.Project project = projectManager.LoadProject(projectFile, isCreate);
                    if (project == null)
                    {
                        return;
                    }

                    ScadaServer.SetActiveProjectPath(projectFile, false);

                    // Created projects and upgraded ones each fire their own notification; the
                    // upgrade notification gets the old version string.
                    if (isCreate)
                    {
                        ProjectCall.ProjectCreated();
                    }
                    else if (upgraded)
                    {
                        ProjectCall.ProjectUpgraded(projectVersion);
                    }

                    if (isWebVersion)
                    {
                        // Web builds also keep a Project.json listing the web pages, written after
                        // the project is loaded because InitWebProjectFile reads the current
                        // project's WebHMI applet.
                        CreateWebProjectFile(projectFile);
                    }

                    DevelopingIOManager.Init();
                    RegisterCommonInstance.Register();
                    InitProjectMultiLanguage();
                    // Seven dot-separated parts in fixed order: HMI, RTDB, IO, script engine, web
                    // HMI, studio and I/O version. The studio part keeps its '#' separators so it
                    // stays one part; for example with studio "3#8#0#0" it is split out again
                    // below as index 5 and shown as 3.8.0.0.
                    project.ProjectSetting.Version = (HmiVersion.CurrentHmiVersion + "." +
                        ScadaVersion.CurrentRtdbVersion + "." +
                        ScadaVersion.CurrentIOVersion + "." +
                        ScriptEngine.ScriptEngineVersion.CurrentScriptEngineVersion + "." +
                        WebHMIUpgradeHelper.CurrentWebHmiVersion + "." +
                        ScadaVersion.CurrentDVStudioVersion + "." +
                        IOVersion);
                    // Set on every open, so every project saved from here is marked encrypted.
                    project.ProjectSetting.IsEncrypted = true;
                    // Created and template-made projects, and any project carrying this fixed id,
                    // get a fresh GUID so two projects do not share an id; the User applet is
                    // saved afterwards.
                    if (isCreate || convert || project.ProjectSetting.ProjectId == "9ae3ee96-cedf-4af5-9131-1dfb21b8abc5")
                    {
                        project.ProjectSetting.ProjectId = Guid.NewGuid().ToString();
                        UserApplet userApplet = project.ServerApplets["User"] as UserApplet;
                        if (userApplet != null)
                        {
                            userApplet.OnSave();
                        }
                    }

                    // The History applet is optional, so its key is checked before the lookup.
                    if (project.ServerApplets.ContainsKey("History"))
                    {
                        HistoryApplet historyApplet = project.ServerApplets["History"] as HistoryApplet;
                        if (historyApplet != null)
                        {
                            DataAccessConfiguration dataAccessConfiguration =
                                historyApplet.AppletConfiguration as DataAccessConfiguration;
                            if (dataAccessConfiguration != null && dataAccessConfiguration.DataAccessConfig != null)
                            {
                                if (isCreate)
                                {
                                    // New projects get a host-specific database name: with host
                                    // name PC1, "HistoryDB" in the connection string becomes
                                    // "PC1_HistoryDB".
                                    dataAccessConfiguration.DataAccessConfig.
                                        ConnectionString = dataAccessConfiguration.DataAccessConfig.
                                            ConnectionString.Replace("HistoryDB", Dns.GetHostName() + "_HistoryDB");
                                }

                                // Set on every open, so the history database is used if it exists
                                // and created if not.
                                dataAccessConfiguration.DataAccessConfig.ChangeDataBaseMode =
                                    ChangeDataBaseMode.ExistOrNew;
                            }
                        }
                    }

                    // Saved after the version, encryption flag, id and history settings above have
                    // all been changed, so they are written together.
                    project.SaveProjectConfiguration();
                    StartPageObj.AlterCurrentVersion(ScadaVersion.CurrentDVStudioVersion);
                    UserScriptApplet userScriptApplet = project.ServerApplets["UserScript"] as UserScriptApplet;
                    // User scripts are saved again only after an upgrade.
                    if (userScriptApplet != null && upgraded)
                    {
                        userScriptApplet.OnSave();
                    }

                    SaveHMIRunConfig();
                    RibbonMenuModel.IsEnable = true;

                    if (!isCreate)
                    {
                        // Only a selected template item of type Window leads to resizing the pages
                        // in GraphicPages to the width and height chosen in the template dialog,
                        // and only when both folders exist.
                        TemplateItem item = templateViewModel.SelectItem;
                        if (item != null && item.Type == TemplateType.Window)
                        {
                            string graphicPagesPath = Path.Combine(pathDir, "GraphicPages");
                            if (Directory.Exists(pathDir) && Directory.Exists(graphicPagesPath))
                            {
                                TemplateManager.SetWindowSize(pathDir, graphicPagesPath, templateViewModel.WindowWidth, templateViewModel.WindowHeigth);
                            }
                        }
                    }

                    // The static variable-type list is cleared when each project is opened.
                    VariableType.VariableTypes = null;
                    HMIApplet hmiApplet = ProjectManager.CreateInstance().CurrentProject.ServerApplets["HMI"] as HMIApplet;
                    // Null-conditional, so a project whose HMI entry is not an HMIApplet skips the
                    // global style setup.
                    hmiApplet?.InitGlobalStyle();
                    // Updata ReportSqlConfigOptions
                    SetReportSqlConfigOptions(pathDir);
                    // Version and IOVersion for the start-page record are read back from the
                    // version string just written; index 5 exists there, so the record shows the
                    // project's studio version in dotted form.
                    string[] versions = project.ProjectSetting.Version.Split('.');
                    version = versions.Length >= 6 ? versions[5].Replace("#", ".") : ScadaVersion.CurrentDVStudioVersion.Replace("#", ".");
                    IOVersion = versions.Length >= 7 ? versions[6].Replace("#", ".") : IOVersion.Replace("#", ".");
                }
                catch (Exception exception)
                {
                    // Any failure in template, upgrade or load steps shows a desktop-level
                    // warning, is logged and ends the open before the UI is rebuilt.
                    BusyIndicator.CloseBusyIndicator();
                    MessageBox.Show(exception.Message, Resource.MessageBoxHeader, MessageBoxButton.OK,
                        MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                    CoreLogger.Warn(exception);
                    return;
                }

                // A new solution explorer with one project node replaces the previous one, and
                // double-clicks on its nodes are routed back to this view model.
                var solutionExplorerViewModel = new SolutionExplorerViewModel();
                solutionExplorerViewModel.Models.Add(new ProjectNode());
                SolutionExplorerViewObject = new SolutionExplorerView { DataContext = solutionExplorerViewModel };
                SolutionExplorerViewObject.TreeNodeDoubleClicked += this.SolutionExplorerViewObjectOnNodeDoubleClick;

                // add project record in start page
                ProjectRecordList.CurrentProjectRecordList.AddProjectRecord(projectFile, desc,
                    environmentVer, version, IOVersion);

                // The ribbon backstage is hidden if it is showing, so the opened project becomes
                // visible.
                if (_ribbonMenu.ribbon1.RibbonBackStage != null &&
                    _ribbonMenu.ribbon1.RibbonBackStage.IsVisible)
                {
                    _ribbonMenu.ribbon1.HideBackStage();
                }

                // Cross-reference data is switched to the new project after the cache was cleared
                // at the start.
                CrossRefMap.SwitchProject();

                // The script compiler is rebuilt so it knows the objects and commands of the new
                // project.
                RegisterComplier();
                if (autoSaveTimer != null)
                {
                    autoSaveTimer.Start();
                }

                // When no web gallery class info is loaded yet, the group-changed handler runs
                // once directly before the handlers are subscribed.
                if (String.IsNullOrEmpty(GalleryInfoHelper.GalleryClassJsonInfo))
                {
                    GalleryInfoHelper_GalleryGroupChanged();
                } 

                GalleryInfoHelper.GalleryXamlInfoChanged += GalleryInfoHelper_GalleryInfoChanged;
                GalleryInfoHelper.GalleryJsonInfoChanged += GalleryInfoHelper_GalleryWebInfoChanged;
                GalleryInfoHelper.GalleryGroupChanged += GalleryInfoHelper_GalleryGroupChanged;
                CoreLogger.Trace("### Open the New Project End");
            }
            catch (Exception exception)
            {
                // Errors outside the inner block, such as while closing the old project or
                // building the explorer, get the same warning and log entry.
                BusyIndicator.CloseBusyIndicator();
                MessageBox.Show(exception.Message, Resource.MessageBoxHeader, MessageBoxButton.OK,
                    MessageBoxImage.Warning, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                CoreLogger.Warn(exception);
            }
        }

        /// <summary>
        /// Returns a '#'-separated studio version for an old project, or empty. When a sixth part
        /// exists, it is returned as it stands if its first '#' field is below 4 (e.g. "3#6#0#0" is
        /// returned, "4#0#0#0" gives empty). Without it, a four- or five-part string is looked up
        /// in a fixed table of exact matches; any other string gives empty.
        /// </summary>
        private string SetInitVersion(string[] versions)
        {
            string version = string.Empty;
            string securityVersion = versions.Length >= 6 ? versions[5] : string.Empty;
            if (!string.IsNullOrEmpty(securityVersion))
            {
                var verStrArray = securityVersion.Split('#');
                if (verStrArray.Length > 0)
                {
                    int major = 0;
                    bool success = Int32.TryParse(verStrArray[0], out major);
                    // A first field that does not parse leaves major at 0, so it counts as below 4
                    // and the part is returned.
                    if (major < 4)
                    {
                        version = versions.Length >= 6 ? versions[5] : string.Empty;
                    }
                }
            }
            else if (versions.Length == 4)
            {
                // Each four-part combination is compared field by field, including leading zeros;
                // for example "0005.0007.0004.0004" gives "3#5#0#0".
                if (versions[0] == "0004" && versions[1] == "0005" && versions[2] == "0004" && versions[3] == "0004")
                {
                    version = "2#4#2#0";
                }
                else if (versions[0] == "0005" && versions[1] == "0006" && versions[2] == "0004" && versions[3] == "0003")
                {
                    version = "3#1#0#0";
                }
                else if (versions[0] == "0004" && versions[1] == "0006" && versions[2] == "0004" && versions[3] == "0003")
                {
                    version = "2#5#0#0";
                }
                else if (versions[0] == "0005" && versions[1] == "0007" && versions[2] == "0004" && versions[3] == "0003")
                {
                    version = "2#6#0#0";
                }
                else if (versions[0] == "0005" && versions[1] == "0007" && versions[2] == "0004" && versions[3] == "0004")
                {
                    version = "3#5#0#0";
                }
            }
            else if (versions.Length == 5)
            {
                // Five-part strings match only with a fifth field of "0001".
                if (versions[0] == "0005" && versions[1] == "0007" && versions[2] == "0004" && versions[3] == "0004" && versions[4] == "0001")
                {
                    version = "3#6#0#0";
                }
                else if (versions[0] == "0005" && versions[1] == "0008" && versions[2] == "0004" && versions[3] == "0004" && versions[4] == "0001")
                {
                    version = "3#8#0#0";
                }
            }

            return version;
        }

        private void SetReportSqlConfigOptions(string projectPath)
        {
            // Report SQL configuration is saved under the ReportTemplates folder of the project
            // being opened.
            SqlConfigOptions.Instance.SqlConfigSaveBasePath = Path.Combine(projectPath, "ReportTemplates");
        }

        /// <summary>
        /// 更新xaml文件中HMI控件的名称
        /// </summary>
        /// <param name="projectpath"></param>
        private void UpdateHMIFiles(string projectpath)
        {
            // Every .xaml file under GraphicPages and its subfolders is converted in place; a
            // missing GraphicPages folder makes GetFiles throw, and the caller's catch then stops
            // the open.
            var filepath = Path.Combine(projectpath, "GraphicPages");
            foreach (var file in Directory.GetFiles(filepath, "*.xaml", SearchOption.AllDirectories))
            {
                // ShortcutScript.xaml directly in GraphicPages is skipped; the folder comparison
                // ignores case, so a file of that name in a subfolder is still converted.
                if (file.EndsWith("ShortcutScript.xaml") && Path.GetDirectoryName(file).ToLower().Equals(filepath.ToLower()))
                {
                    continue;
                }
                else
                {
                    XmlDocument doc = new XmlDocument();
                    try
                    {
                        doc.Load(file);
                    }
                    catch (Exception)
                    {
                        // A page that cannot be read is left unchanged and reported as not
                        // converted.
                        CoreLogger.Error(file + Environment.NewLine + "Convert Failed!");
                        continue;
                    }

                    // Security areas are replaced first, then names become name paths; both
                    // changes live only in memory until the save.
                    UpdateXamlHelper.ReplaceSecurityAreas(doc.DocumentElement);
                    bool succeed = UpdateXamlHelper.ReplaceNametoNamePath(doc.DocumentElement, null);
                    if (succeed)
                    {
                        // The file is written only when the name conversion succeeds; otherwise it
                        // keeps its old content, including security areas, and an error is logged.
                        doc.Save(file);
                    }
                    else
                    {
                        CoreLogger.Error(file + Environment.NewLine + "Convert Failed!");
                    }
                }
            }
        }

        private void UpgradeReportTemplate(string projectPath)
        {
            // Only .stl files directly in ReportTemplates are upgraded; when the folder is missing
            // it is created and there is nothing to upgrade.
            var folder = Path.Combine(projectPath, "ReportTemplates");

            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
                return;
            }

            foreach (var file in Directory.GetFiles(folder, "*.stl", SearchOption.TopDirectoryOnly))
            {
                ReportTemplateSerializer.UpdatReportTemplateFile(file);
            }
        }

        private void UpdateWebHMIFiles(string projectpath)
        {
        }

        private void InitProjectMultiLanguage()
        {
            // The language follows the development culture of the project, and system-resource
            // change events are handled from then on.
            MultiLanguageHelper.CurrentLanguage = ProjectObjectManager.GetInstance<DIAView.Common.Interface.IResourceCommand>().GetDevCulture();
            //listening system resource changed event
            ProjectConfigManager.GetInstance<DIAView.Common.Interface.IResourceDevCommand>().OnNotifySysResourceChanged +=
                    MainViewModel_OnNotifySysResourceChanged;
            // The resource dictionary and font-style manager are refreshed so text of the new
            // project uses its resources.
            LanguageManager.GetInstance().RefreshSystemResourceDictionary();
            LanguageResourceFontStyleManager.GetInstance(true);
        }

        /// <summary>
        /// event handler of notify system resource file changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainViewModel_OnNotifySysResourceChanged(object sender, SysResChangedData e)
        {
            //update sysresource dictionary
            LanguageManager.GetInstance().LanguageManager_OnNotifySysResourceChanged(sender, e);

            //update opened windows multi-language
            foreach (HMIWindow window in GetOpenedWindow().Values)
            {
                // Each opened HMI window gets its texts re-applied after the system resource
                // dictionary has been updated.
                LanguageManager.GetInstance().ChangeWindowMultiLanguage(window);
            }
        }

        /// <summary>
        /// Check the version of the project on opening.
        /// </summary>
        /// <param name="version">the version of the project.</param>
        /// <returns>
        /// -2: One or more versions format are not correct.
        /// -1: Version of application is lower than the project's.
        /// 0:  Project does not need to upgrade.
        /// 1:  Version of application is upper than the project's. upgrade needed.
        /// </returns>
        private int CheckVersion(string version)
        {
            // Splits the stored version on '.'; fewer than four parts is treated as malformed and
            // gives -2.
            string[] versions = version.Split('.');
            if (versions.Length < 4)
            {
                CoreLogger.Info("versions.Length<4");
                return -2;
            }

            // Four or five parts (an older layout without a studio version) always need an
            // upgrade.
            if (versions.Length < 6)
            {
                return 1;
            }

            // Each Check call compares one part with the running component; here, as the caller
            // uses them, a positive result means the project part is older and negative means it
            // is newer.
            int studioVersion = ScadaVersion.CheckDVStudioVersion(versions[5]);
            int hmiVersion = HmiVersion.CheckHmiVersion(versions[0]);
            int rtdbVersion = ScadaVersion.CheckRtdbVersion(versions[1]);
            int ioVersion = ScadaVersion.CheckIOVersion(versions[2]);
            int scriptEngineVersion = ScriptEngine.ScriptEngineVersion.CheckScriptEngineVersion(versions[3]);
            int webHMIVersion = versions.Length >= 5 ? WebHMIUpgradeHelper.CheckHmiVersion(versions[4]) : 1;
            if (studioVersion == 0 && hmiVersion == 0 && rtdbVersion == 0 &&
                ioVersion == 0 && scriptEngineVersion == 0 && webHMIVersion == 0)
            {
                return 0;
            }

            // Any older part wins over any newer part, so a project older in one component and
            // newer in another still returns 1 and is upgraded.
            if (studioVersion > 0 || hmiVersion > 0 || rtdbVersion > 0
                || ioVersion > 0 || scriptEngineVersion > 0 || webHMIVersion > 0)
            {
                return 1;
            }

            if (studioVersion < 0 || hmiVersion < 0 || rtdbVersion < 0
                || ioVersion < 0 || scriptEngineVersion < 0 || webHMIVersion < 0)
            {
                return -1;
            }

            return -2;
        }

        public void CreateWebProjectFile(string projectPath)
        {
            // Project.json sits in WebGraphicPages beside the project file; the folder is created
            // when missing.
            string WebProjectPath = Path.Combine(Path.GetDirectoryName(projectPath), "WebGraphicPages");

            string projectJsonPath = Path.Combine(WebProjectPath, "Project.json");

            string jsonText = string.Empty;
            WebProjectJson webProjectJson = new WebProjectJson();

            if (!Directory.Exists(WebProjectPath))
            {
                Directory.CreateDirectory(WebProjectPath);
            }

            // A missing file is built from the current project's WebHMI configuration.
            if (!File.Exists(projectJsonPath))
            {
                webProjectJson = InitWebProjectFile(projectPath);
                jsonText = JsonConvert.SerializeObject(webProjectJson);
            }
            else
            {
                try
                {
                    string projectJsonText = File.ReadAllText(projectJsonPath);
                    // An existing file keeps its content with only UpdateTime refreshed; if
                    // reading or parsing throws, including a null result from empty JSON, the file
                    // is rebuilt from scratch with a new id.
                    webProjectJson = JsonConvert.DeserializeObject<WebProjectJson>(projectJsonText);
                    webProjectJson.UpdateTime = DateTime.Now.ToString();
                }
                catch (Exception)
                {
                    webProjectJson = InitWebProjectFile(projectPath);
                }
                finally
                {
                    // Serialisation runs in finally so either the updated or the rebuilt object is
                    // written.
                    jsonText = JsonConvert.SerializeObject(webProjectJson);
                }
            }

            if (!string.IsNullOrEmpty(jsonText))
            {
                File.WriteAllText(projectJsonPath, jsonText, Encoding.UTF8);
            }
        }

        /// <summary>
        /// Builds Project.json content from the WebHMI applet of the loaded project; CurrentProject
        /// must already be set.
        /// </summary>
        private WebProjectJson InitWebProjectFile(string projectPath)
        {
            WebProjectJson WebProject = new WebProjectJson();
            // A new GUID is used as the web project id, separate from the project's own id.
            WebProject.ProjectId = Guid.NewGuid().ToString();

            //projectRecord.ProjectName
            WebProject.ProjectName = Path.GetFileNameWithoutExtension(projectPath);

            //projectRecord.Creator
            WebProject.Creator = "admin";

            //projectRecord.CreateTime
            WebProject.CreateTime = DateTime.Now.ToString();

            WebProject.UpdateTime = string.Empty;

            WebProject.GraphicPages = new List<WebGraphicPages>();

            WebProject.StartPages = new List<string>();

            ProjectManager projectManager = ProjectManager.CreateInstance();
            // Without a WebHMI applet the page and start-page lists stay empty.
            if (projectManager.CurrentProject.ServerApplets.ContainsKey("WebHMI"))
            {
                WebHMIApplet webHMIApplet = projectManager.CurrentProject.ServerApplets["WebHMI"] as WebHMIApplet;
                foreach (WebHMIPage page in webHMIApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.ToList())
                {
                    // Each web page entry is its name plus its path with ".json" added; start
                    // pages are listed by name only.
                    WebProject.GraphicPages.Add(new WebGraphicPages(page.Name, page.Path + ".json"));
                }

                foreach (WebHMIPage page in webHMIApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.ToList())
                {
                    WebProject.StartPages.Add(page.Name);
                }
            }

            return WebProject;
        }
        #endregion CreateProject

        #region AutoSave
        /// <summary>
        /// Creates a fresh compiler and registers every object and command of the current project
        /// under its key, so scripts compiled afterwards resolve the new project's names.
        /// </summary>
        private void RegisterComplier()
        {
            _compiler = new Vbs2JsCompiler();
            IProject project = ProjectConfigManager.GetInstance("Project") as IProject;
            if (project != null)
            {
                //注册对象
                foreach (var kv in project.Objects)
                {
                    _compiler.RegisterHostObject(kv.Key, kv.Value);
                }
                //注册命令
                foreach (var kv in project.Commands)
                {
                    _compiler.RegisterHostObject(kv.Key, kv.Value);
                }
            }
        }

        /// <summary>
        /// vb脚本转js
        /// </summary>
        /// <param name="vbString"></param>
        /// <param name="isCompleteScript"></param>
        /// <returns></returns>
        private string Vbs2JsCompiler(string vbString, bool isCompleteScript, bool isCheck = true)
        {
            // Turns a VB script or expression into JavaScript; empty input gives an empty result
            // without compiling.
            if (string.IsNullOrEmpty(vbString))
            {
                return string.Empty;
            }

            if (isCompleteScript)
            {
                // Complete scripts and single expressions use different compile calls; isCheck is
                // passed to either one.
                _compiler.Compile(vbString, isCheck);
            }
            else
            {
                _compiler.CompileExpression(vbString, isCheck);
            }

            // On a compile error the description is shown and an empty string returned, so callers
            // cannot tell a failed compile from empty input by the result alone.
            if (_compiler.HasError)
            {
                MessageBox.Show(_compiler.ErrorDescription);
                return string.Empty;
            }

            return _compiler.Javascript;
        }

        private void AutoSave()
        {
            // Shows the auto-save settings; enabling with a non-empty address (re)starts the
            // timer, and anything else stops and discards it.
            SetAutoSaveParam setAutoSaveParam = new SetAutoSaveParam();
            setAutoSaveParam.Owner = Application.Current.MainWindow;
            setAutoSaveParam.ShowDialog();
            if (setAutoSaveParam.ViewModel.IsAutoSaved && !string.IsNullOrEmpty(setAutoSaveParam.ViewModel.AutoSaveAddress))
            {
                if (autoSaveTimer != null)
                {
                    autoSaveTimer.Stop();
                }
                else
                {
                    // The Tick handler is attached only when the timer is created, so it is never
                    // attached twice.
                    autoSaveTimer = new DispatcherTimer();
                    autoSaveTimer.Tick += this.autoSaveTimer_Tick;
                }

                //Case 1: Open a project, do the AutoSave configuration, wait for the AutoSaveTimer to take effect.
                //Case 2: Open a project, wait for the AutoSaveTimer to take effect, does the AutoSave configuration.
                //Both of these two requirements need to delete the automatically saved project.
                if (!string.Equals(this.autoSaveProjectDir, setAutoSaveParam.ViewModel.AutoSaveAddress)
                    && ProjectManager.CreateInstance().CurrentProject != null)
                {
                    //当运行了Case1之后，又执行Case2
                    if (Directory.Exists(this.autoSaveProjectDir))
                    {
                        this.DeleteDir(this.autoSaveProjectDir);
                    }
                }

                this.autoSaveProjectDir = setAutoSaveParam.ViewModel.AutoSaveAddress;

                // TimeInterval is taken as minutes: a value of 5 gives a tick every five minutes.
                autoSaveTimer.Interval = new TimeSpan(0, setAutoSaveParam.ViewModel.TimeInterval, 0);
                autoSaveTimer.Start();
                return;
            }

            if (autoSaveTimer != null)
            {
                autoSaveTimer.Stop();
                // Unhooked and set to null, so the opening code and the next AutoSave see no
                // timer.
                autoSaveTimer.Tick -= this.autoSaveTimer_Tick;
                autoSaveTimer = null;
            }
        }

        private void autoSaveTimer_Tick(object sender, EventArgs e)
        {
            // Does nothing when no project is open or no directory is set.
            if (ProjectManager.CreateInstance().CurrentProject != null && !string.IsNullOrEmpty(autoSaveProjectDir))
            {
                string projectPath = autoSaveProjectDir;
                if (!Directory.Exists(projectPath))
                {
                    Directory.CreateDirectory(projectPath);
                }

                // Each open page except the start page is tested against the three designer types
                // and saved under the matching subfolder of the auto-save directory, using only
                // its file name.
                var list = GetAllOpenPagesExceptStartPage();
                List<string> listPage = new List<string>();
                List<string> listFaceplatePage = new List<string>();
                List<string> listWebPage = new List<string>();
                int count = 0;
                foreach (ContentControl cc in list)
                {
                    HMIDesignControl hmiDesignControl = cc.Content as HMIDesignControl;
                    if (hmiDesignControl != null && hmiDesignControl.ViewModel != null)
                    {
                        if (!string.IsNullOrEmpty(hmiDesignControl.SaveXamlPath))
                        {
                            if (LantaDex.HMI.Designer.Xaml.SaveAsXaml.Save(
                                Path.Combine(projectPath, "GraphicPages",
                                    Path.GetFileName(hmiDesignControl.SaveXamlPath)), hmiDesignControl.Window))
                            {
                                // count sums successful saves of all three kinds and decides
                                // whether a record file is written.
                                count++;
                                listPage.Add(Path.Combine("GraphicPages", Path.GetFileName(hmiDesignControl.SaveXamlPath)));
                            }
                        }
                    }

                    HMIFaceplateDesignControl hmiFaceplateDesignControl = cc.Content as HMIFaceplateDesignControl;
                    if (hmiFaceplateDesignControl != null && hmiFaceplateDesignControl.ViewModel != null)
                    {
                        if (!string.IsNullOrEmpty(hmiFaceplateDesignControl.SaveXamlPath))
                        {
                            if (LantaDex.HMI.Designer.Xaml.SaveAsXaml.Save(
                                Path.Combine(projectPath,
                                SCADA.HMI.Windows.HMIFaceplate.Data.FaceplateData.SaveDirectory,
                                Path.GetFileName(hmiFaceplateDesignControl.SaveXamlPath)),
                                hmiFaceplateDesignControl.ViewModel.DesignedPanel))
                            {
                                count++;
                                // Recorded paths are relative to the auto-save directory, e.g.
                                // "GraphicPages\Main.xaml" for a page saved from Main.xaml.
                                listFaceplatePage.Add(Path.Combine(SCADA.HMI.Windows.HMIFaceplate.Data.FaceplateData.SaveDirectory, Path.GetFileName(hmiFaceplateDesignControl.SaveXamlPath)));
                            }
                        }
                    }

                    WEBHMIDesignControl webDesignControl = cc.Content as WEBHMIDesignControl;
                    if (webDesignControl != null)
                    {
                        if (webDesignControl.ViewModel != null)
                        {
                            if (!string.IsNullOrEmpty(webDesignControl.ViewModel.JsonFilePath))
                            {
                                var jsonFilePath = Path.Combine(projectPath,
                                    "WebGraphicPages",
                                    Path.GetFileName(webDesignControl.ViewModel.JsonFilePath));

                                if (webDesignControl.ViewModel.SaveFileWithPath(jsonFilePath))
                                {
                                    count++;
                                    listWebPage.Add(Path.Combine("WebGraphicPages", Path.GetFileName(webDesignControl.ViewModel.JsonFilePath)));
                                }
                            }
                        }
                    }
                }

                if (count > 0)
                {
                    // The record lists the time and relative paths of this tick's saved pages;
                    // FileMode.Create replaces the record of the previous tick, and
                    // Encoding.Unicode writes UTF-16.
                    using (FileStream fs = new FileStream(Path.Combine(projectPath, "AutoSaveRecord.xaml"), FileMode.Create))
                    {
                        using (StreamWriter sw = new StreamWriter(fs, Encoding.Unicode))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(AutoSaveRecord));
                            serializer.Serialize(sw, new AutoSaveRecord { AutoDateTime = DateTime.Now, GraphicPages = listPage, FaceplatePages = listFaceplatePage, WebGraphicPages = listWebPage });
                            sw.Flush();
                            sw.Close();
                        }
                        fs.Close();
                    }
                }
                else
                {
                    // When nothing was saved, an old record is deleted so it does not point at
                    // pages from an earlier tick.
                    if (File.Exists(Path.Combine(projectPath, "AutoSaveRecord.xaml")))
                    {
                        File.Delete(Path.Combine(projectPath, "AutoSaveRecord.xaml"));
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a directory tree; a null, empty or missing path does nothing.
        /// </summary>
        private void DeleteDir(string dirPath)
        {
            if (string.IsNullOrEmpty(dirPath) || !Directory.Exists(dirPath))
            {
                return;
            }

            DirectoryInfo dirInfo = new DirectoryInfo(dirPath);
            FileInfo[] fileInfos = dirInfo.GetFiles();
            if (fileInfos != null && fileInfos.Length > 0)
            {
                foreach (FileInfo fileInfo in fileInfos)
                {
                    // Files are removed first, then each subfolder recursively, before the
                    // directory itself.
                    File.Delete(fileInfo.FullName);
                }
            }

            DirectoryInfo[] dirInfos = dirInfo.GetDirectories();
            if (dirInfos != null && dirInfos.Length > 0)
            {
                foreach (DirectoryInfo directoryInfo in dirInfos)
                {
                    this.DeleteDir(directoryInfo.FullName);
                }
            }

            // Deleted with recursive set, so any entry that appeared during the walk is removed as
            // well.
            Directory.Delete(dirInfo.FullName, true);
        }
        #endregion AutoSave

    }
}
