/*
 * Handles the main window's project commands: renaming faceplates and graphic pages, saving and
 * resetting the docking layout, opening and closing projects, saving changed documents, and
 * getting a project ready to run. A name change in the property grid reaches
 * GlobalStyleCalendarAndTimeParameters_ValueChanged. For a faceplate it goes to RenameFaceplate.
 * For a window it is handled inline and then passed to SaveNameToProjectApplet. Running a project
 * calls SetStartPages, SaveHMIRunConfig and StartSCADAServer, which share tsPrevious and
 * _ribbonMenuViewModel.CanRunProject to throttle Run clicks. LoadXmlConfig sets m_strStoragePath,
 * and the "SaveLayoutWindow" branch later writes to that same path.
 */
using DIAView.Common;
using DIAView.Common.BusyWindow;
using DIAView.Common.BusyWindow.Enum;
using DIAView.Common.Helpers;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using DIAView.Extensions.Security.FunctionPermission;
using DIAView.IO.ProjectConverter;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Core.HMI.Core.CustomType;
using LantaDex.HMI.Core.Resources;
using LantaDex.HMI.Designer;
using LantaDex.HMI.Designer.View;
using LantaDex.HMI.Designer.ViewModel;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel;
using LantaDex.HMI.ShapeLib.Helper;
using LantaDex.HMI.WebDesigner;
using DiaView.HMIBrowseControl;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel.Interface;
using LantaDex.RTDB.Config.ProjectConfig.View;
using LantaDex.RTDB.Config.ProjectConfig.ViewModel;
using LantaDex.RTDB.Config.RTDBCrossRef;
using LantaDex.RTDB.Config.StartPage.View;
using DVStudio.Resources;
using DVStudio.View;
using Delta.Windows.ControlCommon;
using Delta.Windows.Tools.Controls;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.HMI.Windows.HMIGroups;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model;
using SCADA.RTDB.Model.HMI;
using SCADA.RTDB.Model.WebHMI;
using SCADA.SafeLock;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Xml;
using Microsoft.Win32;
using Ribbon = System.Windows.Controls.Ribbon.Ribbon;
using TextBox = System.Windows.Controls.TextBox;
using LantaDex.HMI.ClientService.Helper;
using Resource = DVStudio.Resources.Resource;
using LantaDex.HMI.WebDesigner.Helpers;

namespace DVStudio.ViewModel
{
    public partial class MainViewModel : NotificationObject
    {
        /// <summary>
        /// Builds a node path relative to the faceplate save folder from xamlPath, then updates the
        /// solution tree, the file on disk and the open designer. Symbolically,
        /// "&lt;root&gt;\&lt;SaveDirectory&gt;\G\Old&lt;ext&gt;" becomes savePath
        /// "&lt;root&gt;\&lt;SaveDirectory&gt;\G\Old", xaml "&lt;SaveDirectory&gt;\G\Old",
        /// directory "&lt;SaveDirectory&gt;\G", and node paths "&lt;SaveDirectory&gt;\G\Old" and
        /// "&lt;SaveDirectory&gt;\G\New". xamlPath must contain both FaceplateExtension and
        /// SaveDirectory, and the remainder must hold a backslash. Otherwise IndexOf returns -1 and
        /// Substring throws ArgumentOutOfRangeException.
        /// </summary>
        internal void RenameFaceplate(string xamlPath, string oldName, string newName, HMIElementDesigner designControl)
        {
            string savePath = xamlPath.Substring(0, xamlPath.LastIndexOf(HMIFaceplateManager.FaceplateExtension, StringComparison.Ordinal));
            string xaml = savePath.Substring(savePath.IndexOf(HMIFaceplateManager.SaveDirectory, StringComparison.Ordinal));
            string directory = xaml.Substring(0, xaml.LastIndexOf('\\'));
            string oldNodePath = Path.Combine(directory, oldName);
            string newNodePath = Path.Combine(directory, newName);
            //1.更改相关的界面显示
            NodeBaseOnNodePathChanged(oldNodePath, newNodePath, null, true, false);
            if (_solutionExplorerView.DataContext is SolutionExplorerViewModel svm)
            {
                // First throws InvalidOperationException if the first root model has no
                // FaceplateGroupNode child, so a faceplate root group must exist.
                ITreeNode group =
                    svm.Models[0].Children.First(it => it is FaceplateGroupNode);
                // Segment 0 is the save folder itself, which the root group already represents, so
                // the walk starts at 1. For "<SaveDirectory>\G\Old", i=1 finds group G and steps
                // into it. At i=2, leaf "Old" gets the new path and caption.
                string[] nameArray = oldNodePath.Split('\\');
                for (int i = 1; i < nameArray.Length; i++)
                {
                    {
                        if (group.Children != null)
                        {
                            // Find returns the first child whose caption matches exactly. If a
                            // segment has no match, the walk stays on the current group and tries
                            // the next segment there.
                            var windowNode = group.Children.ToList().Find(o => o.Caption == nameArray[i]);
                            if (windowNode != null)
                            {
                                if (windowNode is FaceplateGroupNode)
                                {
                                    group = windowNode;
                                }
                                else
                                {
                                    var faceplateNode = windowNode as FaceplateNode;
                                    // NodePath is set on any non-group node. The caption changes
                                    // only when the node really is a FaceplateNode.
                                    windowNode.NodePath = newNodePath;
                                    faceplateNode?.SetCaption(newName);
                                }
                            }
                        }
                    }
                }
            }

            //2.重命名对应的文件名
            var oldFileFullPath = Path.Combine(Path.GetDirectoryName(designControl.SaveXamlPath),
                oldName + HMIFaceplateManager.FaceplateExtension);
            //目前打开的设计界面对应的文件信息，新的文件名
            var newFileFullPath = Path.Combine(Path.GetDirectoryName(designControl.SaveXamlPath),
                newName + HMIFaceplateManager.FaceplateExtension);
            // The two-argument string.Compare is case-sensitive, so a rename that only changes
            // letter case still counts as a change and moves the file.
            if (string.Compare(newFileFullPath, oldFileFullPath) != 0 && File.Exists(oldFileFullPath))
            {
                // On a case-insensitive file system a case-only rename makes
                // File.Exists(newFileFullPath) see the source file itself. The case-insensitive
                // comparison keeps that file from being deleted. In any other case an existing
                // target is removed so File.Move does not throw IOException.
                if (File.Exists(newFileFullPath) && string.Compare(newFileFullPath, oldFileFullPath, true) != 0)
                    File.Delete(newFileFullPath);
                File.Move(oldFileFullPath, newFileFullPath);
                // The designer's name and path are switched only after the move succeeds, so
                // SaveXaml writes the current content to the new file.
                designControl.Name = newName;
                designControl.SaveXamlPath = newFileFullPath;
                //更改了串口2的文件信息后要保存在设计界面打开的文件中，否则文件信息不同步
                designControl.SaveXaml();
            }
        }

        /// <summary>
        /// The layout file path is the base directory, "\DVStudio.", and the first three characters
        /// of m_storageFormat's name. Substring throws if that name is shorter than three
        /// characters. The path is kept in m_strStoragePath for the later save in
        /// RibbonMenuObjOnWindowSelectChanged.
        /// </summary>
        public void LoadXmlConfig()
        {
            this.m_strStoragePath = string.Format("{0}\\DVStudio.", AppDomain.CurrentDomain.BaseDirectory);
            IFormatter binaryFormatter = new BinaryFormatter();
            this._dockingManager.LoadDockState(binaryFormatter, this.m_storageFormat, this.m_strStoragePath + this.m_storageFormat.ToString().Substring(0, 3));
        }

        /// <summary>
        /// Removes DVStudio.xml from the application folder. Any exception, such as a locked file,
        /// is swallowed, so resetting the layout never fails because of this step.
        /// </summary>
        public void TryDeleteDvStudioXml()
        {
            try
            {
                var DvStudioXml = $"{AppDomain.CurrentDomain.BaseDirectory}\\DVStudio.xml";
                if (File.Exists(DvStudioXml))
                    File.Delete(DvStudioXml);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Dispatches a ribbon window-menu choice by its name. The four fixed names run their
        /// commands. Any other name is passed to the docking manager as the name of a window to
        /// activate.
        /// </summary>
        private void RibbonMenuObjOnWindowSelectChanged(string name)
        {
            if (name == "LayoutWindowRecover")
            {
                // The docking manager is reset first, then the stored layout file is removed.
                _dockingManager.ResetState();
                TryDeleteDvStudioXml();
            }
            else if (name == "SaveLayoutWindow")
            {
                IFormatter binaryFormatter = new BinaryFormatter();
                // Uses the same format and path that LoadXmlConfig loads from, so m_strStoragePath
                // must already have been set by LoadXmlConfig.
                this._dockingManager.SaveDockState(binaryFormatter, this.m_storageFormat, this.m_strStoragePath + this.m_storageFormat.ToString().Substring(0, 3));
            }
            else if (name == "Download")
            {
                string menu = string.Empty;
                // Maps the configured UI language to the culture code inserted into the download
                // URL. "zh-CN" stays as is, "en" becomes "en-US", "zh-CHT" becomes "zh-TW", and
                // anything else falls back to "en-US". If the DefaultLanguage key is missing,
                // ToString on null throws NullReferenceException.
                switch (ConfigurationManager.AppSettings["DefaultLanguage"].ToString())
                {
                    case "zh-CN":
                        menu = "zh-CN";
                        break;
                    case "en":
                        menu = "en-US";
                        break;
                    case "zh-CHT":
                        menu = "zh-TW";
                        break;
                    default:
                        menu = "en-US";
                        break;
                }

                // TemplateDownLoadUrl is a format string whose {0} receives the culture code. With
                // "en", for example, the {0} in the setting becomes "en-US". A missing key throws
                // here, as above.
                var helpUrl = string.Format(ConfigurationManager.AppSettings["TemplateDownLoadUrl"].ToString(), menu);

                if (!string.IsNullOrEmpty(helpUrl))
                {
                    // Process.Start with a URL string asks the Windows shell to open it with the
                    // default handler.
                    System.Diagnostics.Process.Start(helpUrl);
                }

            }
            else if (name == "Import")
            {
                this.ImportProjectTemplate();
            }
            else
            {
                _dockingManager.ActivateWindow(name);
            }
        }

        /// <summary>
        /// Whenever the designed panel's children change, the HMI browser is rebuilt from the
        /// current designer. Nothing happens if either the designer or the browser is missing.
        /// </summary>
        private void ChildrenOnChanged(object sender, EventArgs eventArgs)
        {
            if (this.DesignControl != null && this.HmiBrowserObject != null)
            {
                this.HmiBrowserObject.Initial(this.DesignControl.ViewModel.DesignedPanel, this.DesignControl);
            }
        }
        /// <summary>
        /// 打开工程
        /// </summary>
        private void OpenProject()
        {
            // Only files with the .project extension are offered. The project loads only if the
            // dialog returns true and a file name was chosen.
            OpenFileDialog open = new OpenFileDialog();
            open.Filter = Resource.MainViewModelFilter + "(*.Project)|*.project";
            open.Title = Resource.RibbonOpenProjectBtnLabel;
            bool? isShowDialog = open.ShowDialog();
            if (isShowDialog == true && !string.IsNullOrEmpty(open.FileName))
            {
                // CloseOldAndOpenNew runs inside the busy indicator, so the loading message stays
                // up while the old project is closed and the new one is opened.
                BusyIndicator.BusyIndicatorWindow(() =>
                {
                    this.CloseOldAndOpenNew(open.FileName, false, string.Empty, 0);
                }, DIAView.Common.Resources.Resource.ProjectLoading);
            }
        }
        /// <summary>
        /// 转换老工程的IO
        /// </summary>
        /// <param name="projectPath"></param>
        public void ConvertOldToNewIoDevice(string projectPath)
        {
            // The converter works on the folder that holds the project file, not on the file
            // itself.
            string projectRoot = Path.GetDirectoryName(projectPath);

            OldIOinProjectToNewProject converter = new OldIOinProjectToNewProject(projectRoot);
            converter.Convert();
        }

        /// <summary>
        /// Does nothing when no project is open. The backstage is hidden only when
        /// CloseProjectProcess returns true. The tool panels are disabled and the gallery handlers
        /// are unsubscribed whether it returns true or false.
        /// </summary>
        private void CloseProject()
        {
            if (ProjectManager.CreateInstance().CurrentProject == null)
            {
                return;
            }
            if (this.CloseProjectProcess(MessageBoxResult.None))
            {
                this._ribbonMenu.ribbon1.HideBackStage();
            }
            ToolBoxControlObj.GroupBarObj.IsEnabled = false;
            RibbonMenuModel.IsEnable = false;
            ShapeLibObject.GroupBarObj.IsEnabled = false;
            // Detaching these three static events stops gallery changes from reaching this view
            // model after the project is closed.
            GalleryInfoHelper.GalleryXamlInfoChanged -= GalleryInfoHelper_GalleryInfoChanged;
            GalleryInfoHelper.GalleryJsonInfoChanged -= GalleryInfoHelper_GalleryWebInfoChanged;
            GalleryInfoHelper.GalleryGroupChanged -= GalleryInfoHelper_GalleryGroupChanged;
        }

        private void UpgradeDongleKey()
        {
            //弹出升级界面
            Window win = new DongleKeyUpgrade();
            // Owning the window to the main window and centring it there keeps the modal upgrade
            // dialog on top of the studio.
            win.Owner = Application.Current.MainWindow;
            win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            win.ShowDialog();
        }

        private void ShowHistoryRevision()
        {
            // The PDF is looked up in a subfolder named after DefaultLanguage. With "en", for
            // example, the path is "<base>\en\DIAView Revision History.pdf". If the file is
            // missing, a message shows the full path that was tried.
            string pdfPath = AppDomain.CurrentDomain.BaseDirectory +
                                string.Format(@"\{0}\DIAView Revision History.pdf",
                                            ConfigurationManager.AppSettings["DefaultLanguage"].ToString());
            if (File.Exists(pdfPath))
            {
                System.Diagnostics.Process.Start(pdfPath);
            }
            else
            {
                System.Windows.MessageBox.Show(Resource.MainWindowMessage1 + "\r\n" + pdfPath);
            }
        }

        private void Permit()
        {
            if (functionPermissionHelper != null)
            {
                // Starts, or brings to the front, the executable that the permission helper
                // returns for function "F0000001". Nothing happens when no helper exists.
                ProcessHelper.StartProcessIfAlreadyRunBackToFront(functionPermissionHelper.GetExtentedFunctionExeFullPath("F0000001"), string.Empty, string.Empty);
            }
        }

        /// <summary>
        /// The command is enabled only when a permission helper exists and reports permission for
        /// "F0000001". The out value it returns is discarded.
        /// </summary>
        private bool PermitCanExecute()
        {
            var result = false;
            if (functionPermissionHelper != null)
            {
                if (functionPermissionHelper.HasPermission("F0000001", out _))
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Renames a page in both the graphic page list and the start page list of the HMI applet,
        /// keeping its position and folder. For each list it finds the old name's index, inserts
        /// the new entry there, then removes the old one. For example, with [A, B, C] and B renamed
        /// to D, pos=1, the insert gives [A, D, B, C] and the removal gives [A, D, C].
        /// </summary>
        private void SaveNameToProjectApplet(string oldName, string newName)
        {
            string path = string.Empty;
            string pageName;
            // Assumes a project is open and that its "HMI" applet is an HMIApplet. Otherwise
            // CurrentProject or project is null and the loop below throws.
            var project = SCADA.RTDB.Framework.ProjectManager.CreateInstance().CurrentProject.ServerApplets["HMI"] as SCADA.RTDB.Model.HMI.HMIApplet;
            var pos = 0;
            foreach (HMIPage page in project.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages)
            {
                if (page.Name == oldName)
                {
                    pageName = newName;
                    // The new entry keeps the old page's folder and takes the new name. ".xaml" is
                    // added when the entry is inserted.
                    path = Path.Combine(Path.GetDirectoryName(page.Path), pageName);
                    break;
                }
                pos++;
            }

            // The list changes only if a page with the old name exists. The insert comes before
            // the remove so the new entry takes the old entry's index.
            if (project.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.GetHMIPage(oldName) != null)
            {
                project.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Insert(pos, newName, path + ".xaml");
                project.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Remove(oldName);
            }

            // pos is reset because the start page list is indexed on its own. path is recomputed
            // from the matching start page.
            pos = 0;
            foreach (HMIPage page in project.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages)
            {
                if (page.Name == oldName)
                {
                    var Name = newName;
                    path = Path.Combine(Path.GetDirectoryName(page.Path), Name);
                    break;
                }
                pos++;
            }

            if (project.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.GetHMIPage(oldName) != null)
            {
                project.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Insert(pos, newName, path + ".xaml");
                project.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Remove(oldName);
            }

            // The project configuration is written only if an IProject is registered with
            // ProjectConfigManager.
            var ipro = ProjectConfigManager.GetInstance<IProject>();
            ipro?.SaveProjectConfiguration();
        }

        /// <summary>
        /// Saves every open document except the start page that CheckIfChanged reports as changed
        /// and that has a save delegate. The start page's modify time is updated once, and only if
        /// at least one document was saved. An exception in one save is logged and stops the
        /// remaining saves.
        /// </summary>
        public void SaveAll()
        {
            try
            {
                CoreLogger.Trace($"### Save all Documents Start");
                List<ContentControl> allOpenPage = GetAllOpenPagesExceptStartPage();
                bool isValid = false;
                foreach (var widget in allOpenPage)
                {
                    if (CheckIfChanged(widget, out var saveFunc, out var _))
                    {
                        if (saveFunc != null)
                        {
                            saveFunc.Invoke();
                            isValid = true;
                        }
                    }
                }
                if (isValid)
                {
                    StartPageObj.AlterModifyTime();
                }
                CoreLogger.Trace("### Save all Documents End");
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex);
            }
        }

        /// <summary>
        /// Run is available whenever a project is loaded. Start pages and the dongle are checked
        /// later, when Run executes.
        /// </summary>
        private bool OnRunCanExecute()
        {
            return ProjectManager.CreateInstance().CurrentProject != null;
        }

        /// <summary>
        /// Makes sure the runtime about to be used has at least one start page, and returns whether
        /// it does. When WebHMI is installed, IsStartWebServer chooses between the web and desktop
        /// start page lists. If exactly one page of a kind exists, it becomes the only start page.
        /// If none is configured afterwards, the project configuration dialog opens and the lists
        /// are checked again.
        /// </summary>
        private bool SetStartPages()
        {
            var pm = ProjectManager.CreateInstance();
            if (pm.CurrentProject == null) return false;

            var hmiApplet = pm.CurrentProject.ServerApplets["HMI"] as SCADA.RTDB.Model.HMI.HMIApplet;
            var webHmiApplet = pm.CurrentProject.ServerApplets["WebHMI"] as WebHMIApplet;

            if (hmiApplet == null && webHmiApplet == null) return false;

            var webHmiInstall = WebHMIHelper.WebHmiInstalled;
            var startWebServer = false;
            if (webHmiApplet != null)
            {
                // Any exception while reading IsStartWebServer leaves startWebServer false, so the
                // desktop HMI start pages decide the result.
                try
                {
                    startWebServer = webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.IsStartWebServer;
                }
                catch
                {
                }
            }

            var sure = false;
            if (webHmiInstall)
            {
                // Counts desktop pages whose path ends in ".xaml" (case-sensitive) and remembers
                // the first one. With [Main.xaml] the start page becomes Main. With [Main.xaml,
                // Alarm.xaml] the count is 2 and the existing start pages are left as they are.
                var hmiCount = 0;
                var hmiName = String.Empty;
                var hmiPath = String.Empty;
                foreach (var page in hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.ToList())
                {
                    if (page.Path.EndsWith(".xaml"))
                    {
                        hmiCount++;
                        if (hmiCount == 1)
                        {
                            hmiName = page.Name;
                            hmiPath = page.Path;
                        }
                    }
                }

                // Only a single-page project gets its start page chosen automatically. Any earlier
                // start pages are replaced, and the configuration is saved at once.
                if (hmiCount == 1)
                {
                    hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Clear();
                    hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Add(hmiName, hmiPath);
                    pm.CurrentProject.SaveProjectConfiguration();
                }

                // Same counting for web pages, here matching a ".json" path ending. The loop is
                // skipped when the project has no WebHMI applet.
                var webHmiCount = 0;
                var webHmiName = String.Empty;
                var webHmiPath = String.Empty;
                if (webHmiApplet != null)
                foreach (var page in webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.ToList())
                {
                    if (page.Path.EndsWith(".json"))
                    {
                        webHmiCount++;
                        if (webHmiCount == 1)
                        {
                            webHmiName = page.Name;
                            webHmiPath = page.Path;
                        }
                    }
                }

                if (webHmiCount == 1)
                {
                    webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Clear();
                    webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Add(webHmiName,
                        webHmiPath);
                    pm.CurrentProject.SaveProjectConfiguration();
                    // WebGraphicPages\Project.json keeps its own list of start page names. It is
                    // rewritten to match the applet's list, but only if the file already exists.
                    // Encoding.UTF8 writes the text with a byte order mark.
                    string filePath = Path.Combine(pm.CurrentProject.GetProjectDirectory(), "WebGraphicPages", "Project.json");
                    if (File.Exists(filePath))
                    {
                        WebProjectJson webProject = JsonConvert.DeserializeObject<WebProjectJson>(File.ReadAllText(filePath));
                        webProject.StartPages.Clear();
                        foreach (var page in webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.ToList())
                        {
                            webProject.StartPages.Add(page.Name);
                        }

                        var serializeObject = JsonConvert.SerializeObject(webProject);
                        File.WriteAllText(filePath, serializeObject, Encoding.UTF8);
                    }
                }

                // The list that decides whether the dialog is needed depends on the web server
                // flag. When it is set, only the web start pages count.
                if (startWebServer)
                {
                    sure = webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Count > 0;
                }
                else
                {
                    sure = hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Count > 0;
                }
            }
            else
            {
                // Without WebHMI installed, only desktop .xaml pages are examined. Web pages and
                // their Project.json are not changed.
                var hmiCount = 0;
                var hmiName = String.Empty;
                var hmiPath = String.Empty;
                foreach (var page in hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.ToList())
                {
                    if (page.Path.EndsWith(".xaml"))
                    {
                        hmiCount++;
                        if (hmiCount == 1)
                        {
                            hmiName = page.Name;
                            hmiPath = page.Path;
                        }
                    }
                }

                if (hmiCount == 1)
                {
                    hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Clear();
                    hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Add(hmiName, hmiPath);
                    pm.CurrentProject.SaveProjectConfiguration();
                }

                sure = hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Count > 0;
            }

            if (!sure)
            {
                // The dialog opens on the web or the desktop start page tab, following
                // startWebServer. webHmiInstall tells the dialog whether WebHMI is installed.
                var configPage = startWebServer
                    ? ProjectConfigPage.WebHMIStartPageConfig
                    : ProjectConfigPage.HMIStartPageConfig;
                Window win = new ProjectConfigView(new ProjectConfigViewModel(), configPage, webHmiInstall);
                win.Owner = Application.Current.MainWindow;
                win.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                win.ShowDialog();
            }

            // The lists are read again because the user may have chosen a start page in the
            // dialog. The same rule as before decides which list counts.
            var result = false;
            if (webHmiInstall)
            {
                result = startWebServer
                    ? webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Count > 0
                    : hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Count > 0;
            }
            else
            {
                result = hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Count > 0;
            }

            if (!result)
            {
                // The warning is shown and false is returned if the chosen runtime still has no
                // start page.
                MessageBox.Show(Resource.MessageBoxContent8);
            }
            return result;
        }

        /// <summary>
        /// Applies a property change from the global style editor to the selected element. If the
        /// change is to the name of a window or faceplate, the page is also renamed on disk, in the
        /// solution tree and in the project. The handler returns early for null args, when
        /// BeforeRedoProcessResult is false, or when old and new values are the same.
        /// </summary>
        private void GlobalStyleCalendarAndTimeParameters_ValueChanged(DIAView.Common.GlobalStyleParameters.ValueChangedEventArgs args)
        {
            if (args == null)
            {
                return;
            }
            if (!this.BeforeRedoProcessResult())
            {
                return;
            }
            // Both values are typed as object, so == compares references. Two separately boxed
            // equal values therefore still pass this check.
            if (args.NewValue == args.OldValue)
            {
                return;
            }
            object newValue = args.NewValue;
            object oldValue = args.OldValue;
            // The new value's runtime type and its simple name are passed as the property
            // identity. NewValue must be non-null here, or GetType throws.
            Type type = newValue.GetType();
            string name = newValue.GetType().Name;
            // If the selection is not an HMIElement, hmiElement is null, and none of the type
            // branches below match.
            HMIElement hmiElement = this.DesignControl.SelectedObject as HMIElement;
            this.DesignControl.ViewModel.HMIElementPropertyChanged(hmiElement, oldValue, newValue, name, type);

            if (this.DesignControl != null && this.HmiBrowserObject != null)
            {
                this.HmiBrowserObject.Initial(this.DesignControl.ViewModel.DesignedPanel, this.DesignControl);
            }

            // A window rename is recognised when the changed value has the same runtime type as
            // the window's NameValue.
            if (hmiElement is HMIWindow)
            {
                if (type == ((HMIWindow)hmiElement).NameValue.GetType())
                {
                    HMIName hmiNameOld = oldValue as HMIName;
                    HMIName hmiName = newValue as HMIName;

                    // Nothing else happens unless both values are HMIName instances with different
                    // names.
                    if (hmiNameOld == null || hmiName == null || (hmiNameOld.Name == hmiName.Name))
                        return;
                    //界面画面的所在路径名
                    string savePath = this.DesignControl.SaveXamlPath.Substring(0, this.DesignControl.SaveXamlPath.LastIndexOf(".xaml", StringComparison.Ordinal));
                    string xaml = savePath.Substring(savePath.IndexOf("GraphicPages", StringComparison.Ordinal));
                    string directory = xaml.Substring(0, xaml.LastIndexOf('\\'));
                    //界面画面旧的文件名
                    string oldNodePath = Path.Combine(directory, hmiNameOld.Name);
                    //界面画面的新的文件名
                    string newNodePath = Path.Combine(directory, hmiName.Name);

                    //1.更改相关的界面显示
                    NodeBaseOnNodePathChanged(oldNodePath, newNodePath, null, true, false);
                    if (_solutionExplorerView.DataContext is SolutionExplorerViewModel svm)
                    {
                        // First throws if the first root model has no WindowGroupNode child.
                        ITreeNode group =
                            svm.Models[0].Children.First(it => it is WindowGroupNode);

                        // For "GraphicPages\Area1\Pump", i=1 moves into the Area1 group and i=2
                        // updates the Pump window node. Segment 0 is represented by the root
                        // group.
                        string[] nameArray = oldNodePath.Split('\\');
                        for (int i = 1; i < nameArray.Length; i++)
                        {
                            {
                                if (group.Children != null)
                                {
                                    var windowNode = group.Children.ToList().Find(o => o.Caption == nameArray[i]);
                                    if (windowNode != null)
                                    {
                                        if (windowNode is WindowGroupNode)
                                        {
                                            group = windowNode;
                                        }
                                        else
                                        {
                                            var windowNodeTemp = windowNode as WindowNode;
                                            windowNode.NodePath = newNodePath;
                                            windowNodeTemp?.SetCaption(hmiName.Name);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    //2.重命名对应的文件名
                    var oldFileFullPath = Path.Combine(Path.GetDirectoryName(this.DesignControl.SaveXamlPath),
                        hmiNameOld.Name + ".xaml");
                    //目前打开的设计界面对应的文件信息，新的文件名
                    var newFileFullPath = Path.Combine(Path.GetDirectoryName(this.DesignControl.SaveXamlPath),
                        hmiName.Name + ".xaml");
                    // The same case-only rename handling as in RenameFaceplate applies. Here the
                    // designer's internal name references are replaced, and the page entries in
                    // the HMI applet are renamed and saved through SaveNameToProjectApplet.
                    if (string.Compare(newFileFullPath, oldFileFullPath) != 0 && File.Exists(oldFileFullPath))
                    {
                        if (File.Exists(newFileFullPath) && string.Compare(newFileFullPath, oldFileFullPath, true) != 0)
                            File.Delete(newFileFullPath);
                        File.Move(oldFileFullPath, newFileFullPath);
                        _designControl.Name = hmiName.Name;
                        _designControl.SaveXamlPath = newFileFullPath;
                        _designControl.ReplaceNamePath(hmiNameOld.Name, hmiName.Name);
                        SaveNameToProjectApplet(hmiNameOld.Name, hmiName.Name);
                    }
                }
            }
            else if (hmiElement is HMIFaceplateTemplate faceplateTemplate)
            {
                // A faceplate rename is recognised the same way, by the NameValue type, and the
                // rest of the work is passed to RenameFaceplate.
                if (type == faceplateTemplate.NameValue.GetType())
                {
                    HMIName hmiNameOld = oldValue as HMIName;
                    HMIName hmiName = newValue as HMIName;

                    if (hmiNameOld == null || hmiName == null || (hmiNameOld.Name == hmiName.Name))
                        return;

                    this.RenameFaceplate(this.DesignControl.SaveXamlPath, hmiNameOld.Name, hmiName.Name, this.DesignControl);
                }
            }
            //只有组合控件属性出现更改后，需要重新设置组合控件对应的属性编辑器
            else if (hmiElement is HMIGroup)
            {
                // Reassigning the selected object makes the extended property editor rebuild
                // itself for the changed group.
                this.ExtendPropertyEditorObject.SelectedObject = hmiElement;
            }
        }

        /// <summary>
        /// 修改HMIRun.exe.config里面IsRemoteClient对应的值
        /// </summary>
        private void SaveHMIRunConfig()
        {
            // Nothing happens without an open project, or if HMIRun.exe.config is not in the
            // application folder.
            var pm = ProjectManager.CreateInstance();
            if (pm.CurrentProject == null) return;
            var hmiRunPath = AppDomain.CurrentDomain.BaseDirectory + @"HMIRun.exe.config";
            if (!File.Exists(hmiRunPath)) return;

            var document = new XmlDocument();
            document.Load(hmiRunPath);
            // Reads the project's network settings. Only the remote-client flag is used, and the
            // other two outputs are discarded.
            ProjectObjectManager.ReadNetworkAttribute(out bool? isRemoteClient, out _, out _, pm.ProjectPath);
            var nodes = document.SelectNodes("configuration/appSettings/add");
            if (nodes != null)
                foreach (var node in nodes)
                {
                    var item = node as XmlNode;
                    // Only the first appSettings entry whose key is "IsRemoteClient" is updated.
                    // Every "add" node must have a key attribute, or Attributes["key"] is null and
                    // the loop throws.
                    if (item != null && item.Attributes["key"].Value.ToString() == "IsRemoteClient")
                    {
                        // A null or false flag is written as "False", and true as "True",
                        // following bool.ToString.
                        item.Attributes["value"].Value = (isRemoteClient == true).ToString();
                        break;
                    }
                }

            // The document is saved back even if no IsRemoteClient entry was found, in which case
            // its content is unchanged.
            document.Save(hmiRunPath);
        }
        /// <summary>
        /// 启动服务器线程
        /// </summary>
        private void StartSCADAServer(string projectFile)
        {
            //防止对按钮重复点击Run命令
            TimeSpan now = new System.TimeSpan(System.DateTime.Now.Ticks);
            // tsPrevious is updated on every call, including calls that are then ignored. Clicks
            // at 0.0 s, 0.8 s and 1.5 s therefore run only the first one. Each later click is
            // within one second of the click before it.
            TimeSpan diff = now.Subtract(tsPrevious).Duration();
            tsPrevious = now;
            // isStart is shared by both background delegates. The server thread clears it when an
            // existing server is restarted, and the wait task then skips its extra 5-second pause.
            bool isStart = true;
            if (diff.TotalSeconds <= 1)
            {
                return;
            }
            if (File.Exists(projectFile) == false)
            {
                return;
            }
            if (ProjectManager.CreateInstance().CurrentProject == null)
            {
                return;
            }
            try
            {
                // Run is disabled before the dongle check. Every exit path below sets it back to
                // true: the cancel branch, the outer catch, and the finally block of the wait
                // task.
                _ribbonMenuViewModel.CanRunProject = false;
                // Loops while the dongle check fails. Retry checks again, Ignore continues without
                // a passing check, and any other dialog result re-enables Run and cancels the
                // start.
                while (VerifySafeLock.CheckSafeLock() != VerifyResult.Pass)
                {
                    var view = new DongleKeyTipWindow();
                    view.Owner = Application.Current.MainWindow;
                    view.ShowDialog();
                    if (view.DialogResult == global::System.Windows.Forms.DialogResult.Retry)
                    {
                        continue;
                    }
                    else if (view.DialogResult == global::System.Windows.Forms.DialogResult.Ignore)
                    {
                        break;
                    }
                    else
                    {
                        _ribbonMenuViewModel.CanRunProject = true;
                        return;
                    }
                }
                // The timestamp is refreshed after the dongle dialog, so time spent in the dialog
                // does not count toward the one-second window.
                tsPrevious = new System.TimeSpan(System.DateTime.Now.Ticks);
                // Starting or restarting the server runs on its own background thread at highest
                // priority, so the UI thread is not blocked. Exceptions there are only logged.
                var strThread = new System.Threading.ThreadStart(() =>
                {
                    try
                    {
                        // The OPC UA server is closed and the active project path is set before
                        // the server process is started or restarted.
                        ScadaServerHelper.CloseOPCUAServer();
                        ScadaServer.SetActiveProjectPath(projectFile);
                        if (ScadaServerHelper.IsServerExist())
                        {
                            isStart = false;
                            ScadaServerHelper.ReStartUpServer();
                        }
                        else
                        {
                            Thread.Sleep(100);
                            ScadaServerHelper.StartUpServer();
                        }
                    }
                    catch (Exception ex)
                    {
                        CoreLogger.Error(ex);
                    }
                });
                var newThread = new System.Threading.Thread(strThread);
                newThread.IsBackground = true;
                newThread.Priority = System.Threading.ThreadPriority.Highest;
                newThread.Start();
                CoreLogger.Info("Start DIAViewServer Process....");
                var helper = new BusyLoading();
                // close is the delegate that removes the busy indicator. It is invoked through the
                // dispatcher because the waiting task runs off the UI thread.
                var close = helper.OpenBusyIndicator(Resource.StartRun, Application.Current.MainWindow, spinner: AnimationTypes.Snake3Circles);
                Task.Run(() =>
                {
                    try
                    {
                        // The second wait runs only when the first reports that a DIAViewServer
                        // process exists. After a fresh start it is preceded by a 5-second pause.
                        var exist = ScadaServerHelper.WaitProcessesByName(70, 1000, "DIAViewServer");
                        if (exist)
                        {
                            if (isStart)
                            {
                                Thread.Sleep(5000);
                            }
                            ScadaServerHelper.WaitProcessesByName(30, 1000, "DIAViewServer", false);
                        }
                    }
                    catch (Exception ex)
                    {
                        CoreLogger.Error(ex);
                    }
                    finally
                    {
                        // The finally block closes the indicator and re-enables Run even if
                        // waiting throws.
                        Application.Current.Dispatcher.Invoke(close);
                        _ribbonMenuViewModel.CanRunProject = true;
                    }
                });
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex);
                _ribbonMenuViewModel.CanRunProject = true;
            }
        }

        /// <summary>
        /// Each pass kills the first HMIRun process and the first WebHMI.RunTime process found,
        /// then sleeps 2 seconds. The loop repeats only while processes of both names remain.
        /// Exceptions are logged at Info level and end the loop.
        /// </summary>
        private void CloseClientProcess()
        {
            try
            {
                //如果客户端已经开启，则关闭客户端。
                do
                {
                    var arr = Process.GetProcessesByName("HMIRun");
                    if (arr != null && arr.Length > 0)
                    {
                        arr[0].Kill();
                    }

                    var arrWeb = Process.GetProcessesByName("WebHMI.RunTime");
                    if (arrWeb != null && arrWeb.Length > 0)
                    {
                        arrWeb[0].Kill();
                    }
                    Thread.Sleep(2000);
                }
                while (Process.GetProcessesByName("HMIRun").Length > 0 && Process.GetProcessesByName("WebHMI.RunTime").Length > 0);
            }
            catch (Exception ex)
            {
                CoreLogger.Info(ex);
            }
        }

        /// <summary>
        /// Fills the error list with variable reference errors and returns true when the reference
        /// check reports any entries. It returns true even if every entry's RefInfoString is empty
        /// and no rows are added. The output window is activated only when errors exist.
        /// </summary>
        private bool CheckIfErrorExist()
        {
            _errorListViewModel.Errors.Clear();
            GetOpenedWindow();

            VariableRefView variableRefView = new VariableRefView();
            Dictionary<string, List<ErrorReferenceInfo>> errorLists = variableRefView.GetErrorReferenceList();
            if (errorLists.Count > 0)
            {
                this._dockingManager.ActivateWindow("Output");
                foreach (KeyValuePair<string, List<ErrorReferenceInfo>> errorListItem in errorLists)
                {
                    foreach (ErrorReferenceInfo errorInfo in errorListItem.Value)
                    {
                        if (!string.IsNullOrEmpty(errorInfo.RefInfoString))
                        {
                            ErrorMessage error = new ErrorMessage();
                            error.Name = errorListItem.Key;
                            error.RefInfo = errorInfo.RefInfo;
                            // A "+++" marker separates the position from an error code. For
                            // example, "Pump1.Text+++E01" gives Position = MainViewModelPos +
                            // "Pump1.Text" and Code = "E01". Contains ensures Split returns at
                            // least two parts. Without the marker, the whole string becomes the
                            // position and no code is set.
                            if (errorInfo.RefInfoString.Contains("+++"))
                            {
                                string[] Content = errorInfo.RefInfoString.Split(new string[] { "+++" }, StringSplitOptions.None);
                                if (Content.Length > 1)
                                {
                                    error.Position = Resource.MainViewModelPos + Content[0];
                                    error.Code = Content[1];
                                }
                            }
                            else
                            {
                                error.Position = Resource.MainViewModelPos + errorInfo.RefInfoString;
                            }
                            _errorListViewModel.Errors.Add(error);
                        }
                    }
                }
                return true;
            }
            return false;
        }

    }
}
