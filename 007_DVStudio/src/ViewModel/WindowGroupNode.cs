/*
 * Shows a folder of HMI windows in the solution explorer tree and keeps the HMI applet's
 * GraphicPages and StartPages lists, the folders and .xaml files on disk, and the project
 * configuration in step with it. The root instance rebuilds the whole folder and window subtree
 * from GraphicPages. A folder created at run time inserts its own entry into GraphicPages at a
 * position found by walking the tree. New, template, imported and pasted windows all follow one
 * path: pick a unique name, add a WindowNode child, place the .xaml, then reload that file through
 * FixWindowName to set its name and id. Rename and delete rewrite or remove the matching list
 * entries, save the configuration and move or delete the directory; a separate routine converts
 * every WPF page into a JSON page under WebGraphicPages.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;
using System.Xml;
using Delta.Windows.ControlCommon;
using LantaDex.HMI.AnimationEditor.ViewModel.ShortcutProgram;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Designer.View;
using LantaDex.HMI.WebDesigner.WebHMI;
using LantaDex.HMI.WindowTemplate.View;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.Language.ViewModel;
using DIAView.Common.Helpers;
using DIAView.Common.Interface;
using DIAView.Common.Project;
using DVStudio.View;
using DVStudio.WindowSearchAndReplace.Implement;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.HMI.Windows.HMIFaceplate.Data;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HMI;
using SCADA.RTDB.Model.WebHMI;
using SCADA.RTDB.Storage.XML;
using Control = System.Windows.Controls.Control;
using ContextMenu = System.Windows.Controls.ContextMenu;
using Image = System.Windows.Controls.Image;
using MenuItem = System.Windows.Controls.MenuItem;
using Separator = System.Windows.Controls.Separator;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// A folder node whose NodePath is relative to the applet's ProjectDirectory; a folder created
    /// at run time is entered in GraphicPages with NodePath as both name and path.
    /// </summary>
    public class WindowGroupNode : NodeBase
    {
        /// <summary>
        /// The project's "HMI" applet, assigned once in the constructor; its configuration holds
        /// the page lists and the project directory that every disk path here is built on.
        /// </summary>
        private readonly HMIApplet _hmiApplet;

        /// <summary>
        /// isRootNode selects the fixed "GraphicPages" root over a named subfolder; isLoad false
        /// marks a folder created at run time, which must add itself to GraphicPages and save,
        /// while true means it is being rebuilt from entries that already exist.
        /// </summary>
        public WindowGroupNode(NodeBase parent, bool isRootNode, string name = "null", bool isLoad = true)
        {
            Parent = parent;

            _caption = name;
            Children = new ObservableCollection<ITreeNode>();

            // The order of these items matters: a subfolder later inserts Delete and Rename just
            // before whatever item is last at that point.
            ContextItems = new ObservableCollection<Control>
                               {
                                   new MenuItem
                                       {
                                           Header = Resources.Resource.TreeContextMenuNewWindow,
                                           Command = new DelegateCommand<object>(param => AddWindow()),
                                           Icon =
                                               new Image
                                                   {
                                                       Source =
                                                           new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Images/TreeItem/add.png", UriKind.RelativeOrAbsolute)),
                                                       Height = 16,
                                                       Width = 16
                                                   }
                                       },

                                   new MenuItem
                                       {
                                           Header = LantaDex.HMI.WindowTemplate.Resources.Resource.HMI_WindowTemplate_CreateWindow,
                                           Command = new DelegateCommand<object>(param => AddTemplateWindow()),
                                           Icon =
                                               new Image
                                                   {
                                                       Source =
                                                           new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Images/TreeItem/add.png", UriKind.RelativeOrAbsolute)),
                                                       Height = 16,
                                                       Width = 16
                                                   }
                                       },

                                   new MenuItem
                                       {
                                           Header = Resources.Resource.TreeContextMenuNewWindowGroup,
                                           Command = new DelegateCommand<object>(param => AddWindowGroup()),
                                           Icon =
                                               new Image
                                                   {
                                                       Source =
                                                           new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Images/TreeItem/AddFolder.png", UriKind.RelativeOrAbsolute)),
                                                       Height = 16,
                                                       Width = 16
                                                   }
                                       },

                                   new MenuItem
                                       {
                                           Header = Resources.Resource.WindowExport,
                                           Command = new DelegateCommand<object>(param => ExportWindows()),
                                           Icon =
                                               new Image
                                                   {
                                                       Source =
                                                           new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Images/TreeItem/Export.png", UriKind.RelativeOrAbsolute)),
                                                       Height = 16,
                                                       Width = 16
                                                   }
                                       },

                                   new MenuItem
                                       {
                                           Header = Resources.Resource.WindowImport,
                                           Command = new DelegateCommand<object>(param => ImportWindow()),
                                           Icon =
                                               new Image
                                                   {
                                                       Source =
                                                           new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Images/TreeItem/Import.png", UriKind.RelativeOrAbsolute)),
                                                       Height = 16,
                                                       Width = 16
                                                   }
                                       },

                                   new MenuItem
                                       {
                                           Header = Resources.Resource.TreeContextMenuPaste,
                                           Command = ApplicationCommands.Paste,
                                           Icon = new Image
                                           {
                                               Source = new System.Windows.Media.Imaging.BitmapImage(new Uri("pack://application:,,,/Images/RibbonMenu/pastebig.png", UriKind.RelativeOrAbsolute)),
                                               Width = 16,
                                               Height = 16
                                           }
                                       },

                                   new MenuItem()
                                       {
                                           Header = Resources.Resource.TreeContextMenuExtractMultiLanguage,
                                           Command = new DelegateCommand<object>(param =>
                                                                                    {
                                                                                        // Runs the extraction for the windows directly
                                                                                        // inside this folder, after a confirmation prompt.
                                                                                        ExtractMultiLanguage();
                                                                                    }),
                                           Icon =
                                               new Image()
                                                   {
                                                       Source =
                                                           BitmapToBitmapImage(Resources.Resource.Extract),
                                                       Width = 16,
                                                       Height = 16,
                                                   },
                                       },
                               };




            // Only a folder whose parent is the project node gets the template manager and global
            // shortcut entries, so these two items come after the shared ones.
            if (parent is ProjectNode)
            {
                ContextItems.Add(new MenuItem()
                {
                    Header = LantaDex.HMI.WindowTemplate.Resources.Resource.HMI_WindowTemplate_Manage,
                    Command = new DelegateCommand<object>(param =>
                    {
                        //打开窗口模板管理窗口
                        ShowWindowTemplate();
                    }),
                    Icon =
                        new Image()
                        {
                            Source = BitmapToBitmapImage(Resources.Resource.WindowGroup),//WindowGroup
                            Height = 16,
                            Width = 16,
                        },
                });
                ContextItems.Add(new Separator());

                ContextItems.Add(new MenuItem()
                {
                    Header = DVStudio.Resources.Resource.NodeName_GlobalShortcut,
                    Command = new DelegateCommand<object>(param =>
                    {
                        // Opens the global shortcut script editor over a new XmlRepository, with
                        // the main window as owner.
                        new GlobalShortcutScriptDesignModel(new XmlRepository()).OpenEditer(System.Windows.Application.Current.MainWindow);
                    }),
                    Icon =
                        new Image()
                        {
                            Source = BitmapToBitmapImage(Resources.Resource.UserScript),
                            Width = 16,
                            Height = 16,
                        },
                });
            }

            ContextItemsVisibility = true;

            // A readonly field is still null at this point in the constructor, so this block runs
            // for every instance: it adds the "HMI" applet to the current project if it is missing
            // and then reads it back.
            if (_hmiApplet == null)
            {
                var manager = ProjectManager.CreateInstance();

                if (!manager.CurrentProject.ServerApplets.ContainsKey("HMI"))
                {
                    // Adding the applet first means the indexer on the next line finds the "HMI"
                    // key instead of throwing.
                    manager.CurrentProject.AddApplet("HMI", string.Empty, false, false, false);
                }

                // The "as" cast yields null if the applet is of another type, which is why the
                // disk and list work below checks for null.
                _hmiApplet = manager.CurrentProject.ServerApplets["HMI"] as HMIApplet;
            }




            // The root uses the fixed path "GraphicPages", which is also the first segment of
            // every page path that CreateChildrenWindowNode splits; only the root builds the
            // subtree, because nested folders it creates pass isRootNode false.
            if (isRootNode)
            {
                Image = BitmapToBitmapImage(Resources.Resource.WindowGroup);
                IsEditable = false;
                _caption = Resources.Resource.WindowGroupNodeCaption;
                NodePath = ("GraphicPages");

                CreateChildrenWindowNode();
            }
            else
            {
                // Inserting at Count - 1 puts Delete just before the current last item; the Rename
                // insert below uses the same index, so the final order is ..., Delete, Rename,
                // last item.
                ContextItems.Insert(ContextItems.Count - 1, new MenuItem

                {
                    Header = Resources.Resource.TreeContextMenuDelete,
                    Command = ApplicationCommands.Delete,
                    Icon = new Image
                    {
                        Source = BitmapToBitmapImage(Resources.Resource.Delete),
                        Height = 16,
                        Width = 16
                    }
                });

                ContextItems.Insert(ContextItems.Count - 1, new MenuItem()
                {

                    Header = Resources.Resource.TreeContextMenuRename,
                    Command = new DelegateCommand<object>(param => { Rename(); }),
                    Icon = new Image
                    {
                        Source = BitmapToBitmapImage(Resources.Resource.rename),
                        Height = 16,
                        Width = 16
                    }
                });

                // The child path is the parent's path plus the name, for example "GraphicPages"
                // and "Group0" give "GraphicPages\Group0".
                NodePath = (Path.Combine(Parent.NodePath, name));


                IsEditable = true;
                Image = BitmapToBitmapImage(Resources.Resource.Folder);
            }

            if (_hmiApplet != null)
            {
                // Makes sure the folder exists under the project directory, for the root as well,
                // for example <project>\GraphicPages.
                CreateDirectory(Path.Combine(_hmiApplet.HmiAppletConfiguration.ProjectDirectory, NodePath));
                // A folder created at run time has no GraphicPages entry yet, so one is inserted
                // where a depth-first walk of the tree places it.
                if (!isLoad)
                {
                    //不是从splasher的数据表里面加载的话，要先把上级节点的HMIPageCollection
                    ObservableCollection<ITreeNode> nodes = ((Application.Current.MainWindow.DataContext as MainViewModel).SolutionExplorerViewObject.MyTreeView.DataContext as SolutionExplorerViewModel).Models;
                    // index ends up as the number of tree nodes up to and including the parent
                    // folder and all its current children; the new folder is not yet in the
                    // parent's Children, because callers add it only after construction.
                    int index = 0;

                    bool shouldReturn = false;
                    // Each window folder under each project node is walked with NodeIndes, and the
                    // counts are summed.
                    foreach (ITreeNode model in nodes)
                    {
                        if (model is ProjectNode)
                        {
                            foreach (ITreeNode models in (model as ProjectNode).Children)
                            {
                                if (models is WindowGroupNode)
                                {
                                    index += NodeIndes(models, parent, out shouldReturn);
                                }
                            }
                        }
                    }

                    // Example: root holds folder A with windows W1 and W2, then window W3; a new
                    // folder inside A gives index 3, so its entry lands right after A, W1 and W2
                    // if the list follows depth-first tree order.
                    if (index <= _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Count)
                    {
                        _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Insert(index, NodePath, NodePath);
                    }
                    else
                    {
                        // An index past the end of the list cannot be passed to Insert, so the
                        // entry is appended instead.
                        _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Add(NodePath, NodePath);
                    }

                    // The applet's page data is refreshed from the changed list before the project
                    // configuration is written out.
                    _hmiApplet.UpdateGraphicPages();
                    var owningProject = ProjectConfigManager.GetInstance<IProject>();
                    if (owningProject != null)
                    {
                        owningProject.SaveProjectConfiguration();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a window from a chosen template in a modal dialog; a blank template result
        /// creates nothing and raises no node-added event.
        /// </summary>
        private void AddTemplateWindow()
        {
            var window = new CreateTemplateWindowView
            {
                Owner = Application.Current.MainWindow
            };
            // The context menu is turned off on the template dialog before it is shown.
            window.DisableContextMenu();
            if (window.ShowDialog() == true)
            {
                var node = NewWindow(window.ViewModel.Result.WinowContent);
                if (node == null)
                {
                    return;
                }
                // Reports that the template brings with it are created next to this folder only
                // when there is at least one path.
                if (window.ViewModel.Result.NewReportPaths?.Count > 0)
                {
                    WindowsInOut.NewReportNode(window.ViewModel.Result.NewReportPaths, this);
                }
                // The node-added notice is raised only after the window file and any report nodes
                // are in place.
                OnNodeAdded(node);
            }
        }

        /// <summary>
        /// Opens the template manager as a modal dialog centred on the screen, with the main window
        /// as owner.
        /// </summary>
        private void ShowWindowTemplate()
        {
            var window = new WindowTemplateManageView()
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
            };
            window.ShowDialog();
        }

        /// <summary>
        /// Drops the first backslash-separated segment of nodePath and runs the converter on
        /// "Project\MainWindow" plus the rest; for example "GraphicPages\A\W" becomes
        /// "Project\MainWindow\A\W".
        /// </summary>
        [Obsolete("用下面方法，性能好")]
        private void ExtractMutiLanguage(string nodePath)
        {
            if (string.IsNullOrEmpty(nodePath))
            {
                return;
            }


            //提取
            string[] parameterArry = nodePath.Split('\\');
            string targetPath = string.Empty;
            int i = 0;
            foreach (string dataStr in parameterArry)
            {
                // Segment 0 is skipped; each later segment is appended with Path.Combine, which
                // starts from the empty string.
                if (i >= 1)
                {
                    targetPath = Path.Combine(targetPath, dataStr);
                }
                i++;
            }
            ConvertToResourceForWindow.WindowToRessourceConverter(Path.Combine("Project", "MainWindow", targetPath));


        }

        /// <summary>
        /// Asks for confirmation first, then runs the per-window extraction on direct WindowNode
        /// children only; windows in subfolders are not visited by this loop.
        /// </summary>
        public void ExtractMultiLanguage()
        {
            if (MessageBoxShow.OkCancelResult(Resources.Resource.WinExtractMultiLanguage) == MessageBoxResult.Cancel)
            {
                return;
            }

            foreach (var windowNode in Children.OfType<WindowNode>())
            {
                windowNode.InternalExtractMultiLanguage();
            }

            // The success message follows the loop, so it appears once after all direct windows
            // are processed.
            MessageBox.Show(LantaDex.RTDB.Config.Resources.Resource.ExtractSuccess);
        }

        /// <summary>
        /// The export dialog collects windows and folders, and they are serialized only when the
        /// dialog returns true.
        /// </summary>
        private void ExportWindows()
        {
            var dlg = new WindowExport { Owner = Application.Current.MainWindow };
            var result = dlg.ShowDialog();
            if (result == true)
            {
                WindowsInOut.SerializeWindows(dlg.UIDict, dlg.FolderDictionary);
            }
        }

        /// <summary>
        /// Each selected .export file is read into window content and then passed with its file
        /// name to the import overload of NewWindow, which reads the window name from that same
        /// file.
        /// </summary>
        private void ImportWindow()
        {
            var dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Window Export File(*.export)|*.export";
            dlg.Title = Resources.Resource.WindowImport;
            dlg.Multiselect = true;
            // ShowDialog returns a nullable bool; Value reads it directly as the accept/cancel
            // result.
            if (dlg.ShowDialog().Value)
            {
                foreach (var file in dlg.FileNames)
                {
                    var content = WindowsInOut.DeserializeWindows(file, this);
                    NewWindow(content, file);
                }
            }
        }

        /// <summary>
        /// 粘贴窗口或者窗口模板时用到
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private WindowNode NewWindow(string content)
        {
            // Blank content returns null, and no node or file is made.
            if (string.IsNullOrWhiteSpace(content))
            {
                return null;
            }
            // The default name is unique across all graphic page keys in the project, not just
            // this folder.
            var name = GenerateDefaultUniqueName();
            var node = new WindowNode(_hmiApplet, this, name, false);
            // The node is added to the tree before its .xaml is written; FixWindowName then only
            // edits a file that exists at the node's NodePath plus ".xaml" under the project
            // directory.
            Children.Add(node);

            // File.WriteAllText replaces any existing file of the same name, so the xaml at the
            // new name is always the content given here.
            File.WriteAllText(Path.Combine(_hmiApplet.HmiAppletConfiguration.ProjectDirectory, NodePath, name + ".xaml"), content);
            FixWindowName(node, name);
            return node;
        }

        /// <summary>
        /// 检查窗口中使用的 FPT 是否都是存在的
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private bool CanImportWindow(string content)
        {
            // LoadXml throws on content that is not well-formed XML, so a bad import fails before
            // any node is created.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(content);
            // Every HMIFaceplateControl element anywhere in the document is selected; the
            // namespace manager supplies the "wpf" prefix used in the XPath.
            XmlNodeList xmlNodes=doc.SelectNodes("//wpf:HMIFaceplateControl", FaceplateSearch.GetNamespaceManager(doc.NameTable));
            List<string> errorFpts = new List<string>();
            var faceplateData = FaceplateData.TryGet();
            foreach (XmlElement xmlNode in xmlNodes.OfType<XmlElement>())
            {
                var fptId = xmlNode.GetAttribute("FaceplateId");
                var fptName = xmlNode.GetAttribute("FaceplateName");
                // A control lacking either the id or the name attribute is not checked at all.
                if (!string.IsNullOrEmpty(fptId)&&!string.IsNullOrEmpty(fptName))
                {
                    // A faceplate counts as present if a top-level faceplate matches its id, or
                    // failing that its name; only Root.Children is searched, not deeper levels.
                    var isExitIdFpt= faceplateData.Root.Children.FirstOrDefault(it=>it.Id == fptId);
                    if (isExitIdFpt==null)
                    {
                        var isExitNameFpt= faceplateData.Root.Children.FirstOrDefault(it=>it.Name == fptName);
                        if (isExitNameFpt == null)
                        {
                            errorFpts.Add(fptName);
                        }
        
                    }
                    
                }
            }
            // Example: two controls naming faceplates P1 and P2 that match neither by id nor by
            // name give one warning listing "P1,P2", and the import is refused.
            if (errorFpts.Count>0)
            {
                MessageBoxShow.Warning(string.Format(Resources.Resource.Fpt_NotExistOnImport,string.Join(",",errorFpts)));
                return false;
            }
            return true;
        }

        /// <summary>
        /// 导入窗口时用到
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        private WindowNode NewWindow(string content, string fileName)
        {
            // Checks run in order: blank content, then unresolved faceplates, then the window
            // name; each failure returns null with no node or file created.
            if (string.IsNullOrWhiteSpace(content))
            {
                return null;
            }
            if (!CanImportWindow(content))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            // The window name comes from the first WindowName element in the export file itself,
            // not from the deserialized content.
            var windowName = doc.SelectSingleNode("//WindowName").InnerText;
            // The name becomes a file name under this folder, so names with path or invalid
            // characters, or "." and "..", are refused.
            if (!IsPlainFileName(windowName))
            {
                return null;
            }
            // An existing name gets a numeric suffix instead of replacing the existing window.
            var name = GenerateImportUniqueName(windowName);
            var node = new WindowNode(_hmiApplet, this, name, false);
            Children.Add(node);

            File.WriteAllText(Path.Combine(_hmiApplet.HmiAppletConfiguration.ProjectDirectory, NodePath, name + ".xaml"), content);
            // The callback runs on the reloaded window before it is saved, so faceplate ids fixed
            // by name are written into the xaml.
            FixWindowName(node, name, win => TryFixFaceplateId(win));
            return node;
        }

        /// <summary>
        /// For example "Main" passes, while "", "a/b", "." and ".." fail; '/' is among the
        /// characters Path.GetInvalidFileNameChars returns.
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !string.IsNullOrWhiteSpace(name)
                   && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                   && name != "."
                   && name != "..";
        }

        /// <summary>
        /// Compares case-insensitively against every graphic page key; example: if "Main" and
        /// "main_1" are taken, the loop stops at 2 and the result is "Main_2".
        /// </summary>
        private string GenerateImportUniqueName(string windowName)
        {
            if (_hmiApplet.GetGraphicPages().Keys.All(s => s.ToUpperInvariant() != windowName.ToUpperInvariant()))
            {
                return windowName;
            }

            var i = 1;
            for (; ; i++)
            {
                var newWindowName = windowName + string.Format("_{0}", i);
                if (_hmiApplet.GetGraphicPages().Keys.All(s => s.ToUpperInvariant() != newWindowName.ToUpperInvariant()))
                {
                    break;
                }
            }

            windowName += string.Format("_{0}", i);
            return windowName;
        }

        /// <summary>
        /// 修改窗口名称
        /// </summary>
        /// <param name="node"></param>
        /// <param name="name"></param>
        /// <param name="onFixWindow">修正窗口数据回调</param>
        private void FixWindowName(WindowNode node, string name, Action<HMIWindow> onFixWindow = null)
        {
            // The project directory comes from the project configuration, and the file is found at
            // the node's own NodePath plus ".xaml".
            var projectPath = ProjectConfigManager.GetInstance<IProject>().GetProjectDirectory();

            var filePath = Path.Combine(projectPath, node.NodePath + ".xaml");
            // A missing file or a failed load leaves everything unchanged, and the load message is
            // discarded.
            if (File.Exists(filePath))
            {
                var outputMsg = string.Empty;

                var parser = new HMIDesignControl();

                // The xaml is loaded into a separate design control, edited there and saved back,
                // so the node's own designer is not used as the editor.
                if (parser.LoadWindow(projectPath, filePath, out outputMsg))
                {
                    //window名称
                    parser.Name = name;
                    //WindowId
                    parser.Window.Id = node.DesignControl.Window.Id;

                    if (onFixWindow != null)
                    {
                        onFixWindow(parser.Window);
                    }

                    // SaveXaml comes after the callback so its edits are written too; Close then
                    // releases the parser.
                    parser.SaveXaml();
                    parser.Close();
                    parser = null;
                }
            }
        }

        /// <summary>
        /// 如果窗口含有的FPT，在当前工程中没有同ID的FPT，则从FPT组中寻找同名的FPT，并替换ID
        /// </summary>
        private void TryFixFaceplateId(HMIPanel parent)
        {
            // Walks the panel tree depth-first: faceplate controls are fixed and not entered,
            // while nested panels are searched recursively.
            foreach (var child in parent.Children)
            {
                var fpt = child as HMIFaceplateControl;
                if (fpt != null)
                {
                    TryReplaceFptId(fpt);
                    continue;
                }
                var panel = child as HMIPanel;
                if (panel != null)
                {
                    TryFixFaceplateId(panel);
                }
            }
        }

        /// <summary>
        /// A faceplate whose id matches a top-level faceplate is left alone; otherwise the first
        /// top-level faceplate with the same name supplies the new id; with no match by either, the
        /// control keeps its id.
        /// </summary>
        private void TryReplaceFptId(HMIFaceplateControl fpt)
        {
            var faceplateData = FaceplateData.TryGet();
            var matchId = faceplateData.Root.Children.FirstOrDefault(it => it.Id == fpt.FaceplateId);
            if (matchId != null)
            {
                return;
            }
            //根据名字查找
            var matchFpt = faceplateData.Root.Children.FirstOrDefault(it => it.Name == fpt.FaceplateName);
            if (matchFpt == null)
            {
                return;
            }
            fpt.ReplaceFaceplateId(matchFpt.Id);
        }


        /// <summary>
        /// 创建含有子窗口的窗口节点
        /// </summary>
        private void CreateChildrenWindowNode()
        {
            // Without an applet there is no page list to build from, so the root stays empty.
            if (_hmiApplet == null)
            {
                return;
            }



            //递归创建树型
            foreach (HMIPage page in _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.ToList())
            {
                // For each page, the walk restarts at this root, using only its folder children as
                // candidates.
                var parentNode = this;
                var childrenNodeList = parentNode.Children.OfType<WindowGroupNode>().Cast<ITreeNode>().ToList();

                // Segment 0 is the root "GraphicPages" and is skipped, so i starts at 1.
                string[] pathStrBuffer = page.Path.Split('\\');
                for (var i = 1; i < pathStrBuffer.Length; i++)
                {
                    // Example: for "GraphicPages\A\B\W.xaml", an existing folder A is entered and
                    // the candidate list moves to A's folder children; caption matching is
                    // case-sensitive.
                    if (childrenNodeList.Any(node => node.Caption == pathStrBuffer[i]))
                    {
                        if (childrenNodeList.First(node => node.Caption == pathStrBuffer[i]) is
                            WindowGroupNode)
                        {
                            parentNode =
                                childrenNodeList.First(node => node.Caption == pathStrBuffer[i]) as
                                WindowGroupNode;
                            childrenNodeList = parentNode.Children.OfType<WindowGroupNode>().Cast<ITreeNode>().ToList();
                            continue;
                        }
                    }


                    // A segment without ".xaml" is a folder that is not in the tree yet; it is
                    // created with isLoad left true, so it does not write itself into GraphicPages
                    // again.
                    if (!pathStrBuffer[i].EndsWith(".xaml"))
                    {
                        var windowGroupNode = new WindowGroupNode(parentNode, false, pathStrBuffer[i]);
                        parentNode.Children.Add(windowGroupNode);
                        parentNode = windowGroupNode;
                    }
                    else
                    {
                        // A ".xaml" segment ends the walk with a window named by the page's Name;
                        // later segments, if any, are ignored.
                        parentNode.Children.Add(new WindowNode(_hmiApplet, parentNode, page.Name));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the directory only when it does not exist.
        /// </summary>
        private void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        /// <summary>
        /// Only a copied window is pasted; for any other copied node, only the folder expansion
        /// below takes place.
        /// </summary>
        public override void Paste()
        {
            if (CopiedNode is WindowNode)
            {
                string nodePath = CopiedNode.NodePath + ".xaml";
                // The source xaml must exist under the applet's project directory; otherwise an
                // error naming the copied node is shown and nothing is created.
                if (!File.Exists(Path.Combine(_hmiApplet.HmiAppletConfiguration.ProjectDirectory, nodePath)))
                {
                    DIAViewMessageBoxHelper.ShowErrorMessageBox("\"" + CopiedNode.Caption + "\"" + Resources.Resource.MainWindowMessage1, null);
                    return;
                }

                // The pasted window always gets a new project-wide default name rather than the
                // source name.
                var name = GenerateDefaultUniqueName();
                var node = new WindowNode(_hmiApplet, this, name, false);
                Children.Add(node);

                // OnNodePasted gets the source and target paths before FixWindowName, which only
                // edits a file already present at the new node's path.
                OnNodePasted(CopiedNode.NodePath, node.NodePath, node);
                FixWindowName(node, name);
            }

            IsExpanded = true;
        }

        /// <summary>
        /// Collects every descendant in depth-first preorder, parent before its children; each
        /// Children list is copied first with ToList.
        /// </summary>
        private void GetChildren(ITreeNode parent, ref List<ITreeNode> nodes)
        {
            foreach (var childNode in parent.Children.ToList())
            {
                nodes.Add(childNode);
                GetChildren(childNode, ref nodes);
            }
        }

        /// <summary>
        /// Does nothing unless the base deletion returns true; after that it always returns true,
        /// even if deleting the directory fails.
        /// </summary>
        public override bool Delete()
        {
            if (base.Delete())
            {
                var nodes = new List<ITreeNode>();
                // The flattened list holds all folders and windows at any depth below this one.
                GetChildren(this, ref nodes);
                if (nodes.Count > 0)
                {
                    foreach (var node in nodes)
                    {
                        // Removal is tried by Caption and by NodePath, covering window entries
                        // added under their page names and folder entries added with NodePath as
                        // their name.
                        _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Remove(node.Caption);
                        _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Remove(node.Caption);
                        _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Remove(node.NodePath);
                        _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Remove(node.NodePath);
                    }
                }
                // The folder's own entry is removed by its NodePath, the name used when it was
                // added.
                _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Remove(NodePath);
                _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Remove(NodePath);
                _hmiApplet.UpdateGraphicPages();

                var owningProject = ProjectConfigManager.GetInstance<IProject>();
                if (owningProject != null)
                {
                    owningProject.SaveProjectConfiguration();
                }
                try
                {
                    // The folder and everything in it are deleted recursively; any failure is
                    // shown as the full exception text, and the configuration changes above stay
                    // in place.
                    Directory.Delete(Path.Combine(_hmiApplet.HmiAppletConfiguration.ProjectDirectory, NodePath), true);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }


                return true;
            }

            return false;
        }

        /// <summary>
        /// The base name check runs first; then the name is compared with the captions of all
        /// folder siblings, this folder included.
        /// </summary>
        protected override bool IsValidName(string name)
        {

            if (!InValidCondition(name))
            {
                return false;
            }

            //判断同级是否存在相同的文件夹名字（忽略文件夹大小写）
            var siblingNodes = Parent.Children.OfType<WindowGroupNode>().Cast<ITreeNode>().ToList();
            bool sameNameFlag = false;
            foreach (var node in siblingNodes)
            {


                // Only this folder itself has the same NodePath; it is skipped when the new name
                // differs from its caption by even one character's case.
                if ((string.Compare(NodePath, node.NodePath) == 0))
                {
                    if ((string.Compare(name, node.Caption) != 0))
                        continue;
                }
                // Example: with siblings "Group0" and "Group1", renaming Group1 to "group0" is
                // refused, "GROUP1" is allowed because only its own entry matches and that was
                // skipped, and "Group1" itself is refused.
                if (string.Compare(name, node.Caption, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    sameNameFlag = true;
                    break;
                }
            }

            if (sameNameFlag)
            {
                MessageBox.Show(Resources.Resource.MessageBoxContent12, Resources.Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds a window with a project-wide unique default name directly to this folder and
        /// expands it.
        /// </summary>
        private void AddWindow()
        {
            var name = GenerateDefaultUniqueName();
            string path = Path.Combine(NodePath, name);
            // A GraphicPages entry whose Path equals the new combined path exactly (ordinal) is
            // removed from both lists and the configuration saved, so the new window does not meet
            // a leftover entry.
            foreach (HMIPage hmiPage in _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages)
            {
                if (string.Equals(hmiPage.Path, path))
                {
                    _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Remove(path);
                    _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Remove(path);
                    _hmiApplet.UpdateGraphicPages();
                    var owningProject = ProjectConfigManager.GetInstance<IProject>();
                    if (owningProject != null)
                    {
                        owningProject.SaveProjectConfiguration();
                    }
                }
            }
            // The window node is created with isLoad false and only then added to Children, before
            // the node-added notice.
            var node = new WindowNode(_hmiApplet, this, name, false);
            Children.Add(node);

            OnNodeAdded(node);
            IsExpanded = true;
        }

        /// <summary>
        /// Adds a subfolder whose name only has to be unique among this folder's direct subfolders.
        /// </summary>
        private void AddWindowGroup()
        {
            var name = GetWindowGroupName();
            string path = Path.Combine(NodePath, name);
            // Same clean-up as in AddWindow: any entry at exactly the new folder path is dropped
            // from both lists and the configuration saved.
            foreach (HMIPage hmiPage in _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages)
            {
                if (string.Equals(hmiPage.Path, path))
                {
                    _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Remove(path);
                    _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.Remove(path);
                    _hmiApplet.UpdateGraphicPages();
                    var owningProject = ProjectConfigManager.GetInstance<IProject>();
                    if (owningProject != null)
                    {
                        owningProject.SaveProjectConfiguration();
                    }
                }
            }
            // The new folder registers itself in GraphicPages while it is constructed, which
            // happens before it is added here, so the index walk does not see it.
            Children.Add(new WindowGroupNode(this, false, name, false));
            IsExpanded = true;
        }

        /// <summary>
        /// Counts nodes under nodes in depth-first order, one per folder or window, adding the
        /// whole count of a folder's contents right after the folder itself.
        /// </summary>
        private int NodeIndes(ITreeNode nodes, NodeBase parent, out bool shouldReturn)
        {
            int index = 0;
            shouldReturn = false;
            foreach (var model in nodes.Children)
            {
                if (model is WindowGroupNode)
                {
                    // An empty folder counts as one; a non-empty one counts as one plus everything
                    // below it.
                    if (model.Children.Count > 0)
                    {
                        index++;
                        // A match found deeper sets shouldReturn through the out argument, so the
                        // check below also stops this level's loop.
                        index += NodeIndes(model, parent, out shouldReturn);
                    }
                    else
                    {
                        index++;
                    }

                    // When the target folder is reached, its own contents have already been
                    // counted, so the returned index points just past its subtree.
                    if (model as NodeBase == parent)
                    {
                        shouldReturn = true;
                    }
                }
                else if (model is WindowNode)
                {
                    index++;
                }

                // Returning here stops the count at the target folder; if the target is never met,
                // every node under nodes is counted.
                if (shouldReturn)
                {
                    return index;
                }
            }

            return index;
        }

        /// <summary>
        /// Tries the base folder name plus 0, 1, 2 … until no direct subfolder caption matches it,
        /// ignoring case.
        /// </summary>
        private string GetWindowGroupName()
        {
            var siblingNodes = Children.OfType<WindowGroupNode>().Cast<ITreeNode>().ToList();
            var count = 0;
            while (true)
            {
                var baseName = Resources.Resource.WindowGroupNodeBaseName + count.ToString();
                // Example: with base name B and subfolders "B0" and "b1", counts 0 and 1 are taken
                // and "B2" is returned.
                if (siblingNodes.All(treeNode => treeNode.Caption.ToUpperInvariant() != baseName.ToUpperInvariant()))
                {
                    return baseName;
                }
                count++;
            }
        }

        /// <summary>
        /// Tries the base window name plus 0, 1, 2 … against every graphic page key in the project,
        /// ignoring case, and returns the first free one.
        /// </summary>
        private string GenerateDefaultUniqueName()
        {
            var baseName = Resources.Resource.WindowNodeBaseName;
            var count = 0;
            while (true)
            {
                var uniqueName = baseName + count.ToString();
                if (_hmiApplet.GetGraphicPages().Keys.All(s => s.ToUpperInvariant() != uniqueName.ToUpperInvariant()))
                {
                    break;
                }
                count++;
            }
            // count holds the first free number when the loop breaks, so appending it repeats the
            // name that passed the check.
            baseName += count.ToString();

            return baseName;
        }



        /// <summary>
        /// A folder has no document view, so null is returned.
        /// </summary>
        public override object CreateView()
        {
            return null;
        }

        /// <summary>
        /// Save does the disk and configuration work; when it returns false, ReCaption is called,
        /// and base.AfterRename runs in both cases.
        /// </summary>
        protected override void AfterRename()
        {
            if (!Save())
            {
                ReCaption();
            }

            base.AfterRename();
        }

        /// <summary>
        /// Returns false when the old directory is missing or anything throws, since every
        /// exception is caught here.
        /// </summary>
        private bool Save()
        {
            try
            {
                // OldNodePath is the path before the rename; the new path is rebuilt from the
                // parent's path and the new caption.
                var oldMonitorPath = Path.Combine(_hmiApplet.HmiAppletConfiguration.ProjectDirectory, OldNodePath);
                var newNodePath = Path.Combine(Parent.NodePath, Caption);
                var newMonitorPath = Path.Combine(_hmiApplet.HmiAppletConfiguration.ProjectDirectory, newNodePath);
                if (Directory.Exists(oldMonitorPath))
                {
                    var mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
                    // A rename that changes only letter case skips the move, because on a
                    // case-insensitive file system both paths name the same directory.
                    if (string.Compare(oldMonitorPath, newMonitorPath, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        Directory.Move(oldMonitorPath, newMonitorPath);
                    }
                    // Open designer pages are repointed only after the list entries were updated
                    // and saved; the method returns true whether or not that save succeeded.
                    if (SaveReNameNodesToApplet(OldNodePath, newNodePath))
                    {
                        foreach (var windowDesign in mainViewModel.GetAllOpenPagesExceptStartPage())
                        {
                            var hmiDesignControl = windowDesign.Content as HMIDesignControl;
                            // Every open page, except the start page, whose save path contains the
                            // old folder path gets that text replaced, so it saves into the moved
                            // folder.
                            if (hmiDesignControl != null && hmiDesignControl.SaveXamlPath.Contains(OldNodePath))
                            {
                                hmiDesignControl.SaveXamlPath = hmiDesignControl.SaveXamlPath.Replace(OldNodePath, newNodePath);
                            }
                        }
                        return true;
                    }
                    return true;
                }
                return false;
            }
            catch
            {

            }

            return false;
        }

        /// <summary>
        /// Rewrites matching entries in GraphicPages and StartPages by the same rule, refreshes the
        /// applet and saves; it returns true only when a project exists and the save does not
        /// throw, and the in-memory edits stay either way.
        /// </summary>
        public bool SaveReNameNodesToApplet(string oldNodePath, string newNodePath)
        {
            bool flag = false;
            foreach (HMIPage collection in _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages)
            {
                // Folder entries (no ".xaml") of this folder or one under it get the old path
                // replaced in Name, and Path is copied from it. Window entries are rewritten only
                // when what follows the old path starts with a separator, so renaming
                // "GraphicPages\A" leaves "GraphicPages\AB" and "GraphicPages\AB\W.xaml" alone.
                // Example: with new path "GraphicPages\B", "GraphicPages\A\W.xaml" becomes
                // "GraphicPages\B\W.xaml". Window names are not changed here.
                if (collection.Path.StartsWith(oldNodePath))
                {
                    // behindStr is what follows the old prefix, for example "\W.xaml" or "" for
                    // the folder's own entry.
                    var behindStr = collection.Path.Substring(oldNodePath.Length);
                    if (!behindStr.EndsWith(".xaml") && (behindStr.Length == 0 || behindStr.StartsWith(@"\") || behindStr.StartsWith(@"/")))
                    {
                        // String.Replace changes every occurrence of the old path in the name, and
                        // Path is then set equal to the new name.
                        collection.Name = collection.Name.Replace(oldNodePath, newNodePath);
                        collection.Path = collection.Name;
                    }
                    else if (behindStr.StartsWith(@"\") || behindStr.StartsWith(@"/"))
                    {
                        // Only the prefix is swapped, so the window file name and the page name
                        // stay the same.
                        collection.Path = newNodePath + behindStr;
                    }
                }
            }
            // Start page entries follow the same rule, so a start page inside the renamed folder
            // keeps pointing at its moved file.
            foreach (HMIPage collection in _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages)
            {
                if (collection.Path.StartsWith(oldNodePath))
                {
                    var behindStr = collection.Path.Substring(oldNodePath.Length);
                    if (!behindStr.EndsWith(".xaml") && (behindStr.Length == 0 || behindStr.StartsWith(@"\") || behindStr.StartsWith(@"/")))
                    {
                        collection.Name = collection.Name.Replace(oldNodePath, newNodePath);
                        collection.Path = collection.Name;
                    }
                    else if (behindStr.StartsWith(@"\") || behindStr.StartsWith(@"/"))
                    {
                        collection.Path = newNodePath + behindStr;
                    }
                }
            }
            // The page data is refreshed before saving so the saved configuration reflects the
            // rewritten entries.
            _hmiApplet.UpdateGraphicPages();

            var owningProject = ProjectConfigManager.GetInstance<IProject>();
            if (owningProject != null)
            {
                try
                {
                    //保存
                    owningProject.SaveProjectConfiguration();
                    flag = true;
                }
                catch
                {
                    flag = false;
                }
            }


            return flag;
        }

        /// <summary>
        /// Converts only when the HMI applet has pages; if the web applet already has pages, a
        /// yes/no question must be answered Yes first, and with no HMI pages an information message
        /// is shown instead.
        /// </summary>
        private void ConvertWebProjectFiles()
        {
            var currentProject = DIAView.Common.Project.ProjectConfigManager.GetInstance<IProject>();
            if (currentProject != null)
            {
                // The "HMI" and "WebHMI" applets are assumed to be present here, since both casts
                // are used directly.
                var pages = ((currentProject.GetServerApplet("HMI") as HMIApplet).GetHmiAppletConfiguration as HMIAppletConfigurationElement).GraphicPages;
                if (pages.Count > 0)
                {
                    var webPages = ((currentProject.GetServerApplet("WebHMI") as WebHMIApplet).GetWebHmiAppletConfiguration as WebHMIAppletConfigurationElement).GraphicPages;
                    if (webPages.Count > 0)
                    {
                        if (MessageBoxResult.Yes == MessageBoxShow.QuestionResult(@"转换时会替换当前Web工程中同名的窗口文件，是否继续？"))
                        {
                            HandleConvertWindow(pages, currentProject);
                        }
                    }
                    else
                    {
                        HandleConvertWindow(pages, currentProject);
                    }
                }
                else
                {
                    MessageBoxShow.Information(@"当前工程暂不包括WPF窗口文件，转换失败。");
                }
            }
        }

        /// <summary>
        /// Clears all web page and web start page entries, converts every window page to JSON,
        /// re-adds every page under a web path, rebuilds the web project file, saves and reopens
        /// the project.
        /// </summary>
        private void HandleConvertWindow(HMIPageCollection windowPages, IProject pro)
        {
            var manager = ProjectManager.CreateInstance();

            // The "WebHMI" applet is added to the current project first if it is missing.
            if (!manager.CurrentProject.ServerApplets.ContainsKey("WebHMI"))
            {
                manager.CurrentProject.AddApplet("WebHMI", string.Empty, false, false, false);
            }

            var webHmiApplet = manager.CurrentProject.ServerApplets["WebHMI"] as WebHMIApplet;
            // Entries are removed by the keys of the collection GetWebGraphicPages returns, rather
            // than while walking the configuration list itself.
            var hmiPageConfigCopys = webHmiApplet.GetWebGraphicPages();
            foreach (var hmiPageConfigCopy in hmiPageConfigCopys)
            {
                webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Remove(hmiPageConfigCopy.Key);
            }

            var startPageCopys = webHmiApplet.GetStartPages();
            foreach (var startPageCopy in startPageCopys)
            {
                webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Remove(startPageCopy.Key);
            }

            foreach (HMIPage page in windowPages)
            {
                // Only window pages have a file to convert; folder entries are only added to the
                // web list.
                if (page.Path.Contains(".xaml"))
                {
                    TransferProjectFile(page);
                }

                // Each page keeps its name, and its path is mapped, for example
                // "GraphicPages\A\W.xaml" to "WebGraphicPages\A\W.json".
                webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Add(page.Name, page.Path.Replace(".xaml", ".json").Replace("GraphicPages", "WebGraphicPages"));
            }
            // An existing WebGraphicPages\Project.json is deleted so that CreateWebProjectFile
            // writes a fresh one.
            var projectFilePath = Path.Combine(DIAView.Common.Project.ProjectConfigManager.GetInstance<IProject>().GetProjectDirectory(), "WebGraphicPages", "Project.json");
            if (File.Exists(projectFilePath))
            {
                File.Delete(projectFilePath);
            }
            var mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;

            mainViewModel.CreateWebProjectFile(manager.ProjectPath);

            // The configuration is saved before the project is closed and reopened, so the
            // reopened project loads the new web entries.
            pro.SaveProjectConfiguration();

            mainViewModel.CloseOldAndOpenNew(pro.GetProjectFile(), false, string.Empty, 0);

            MessageBoxShow.Information("WPF工程转换Web工程完毕！");
        }

        /// <summary>
        /// Reads one window's xaml, maps it to a web window and writes it as indented JSON at the
        /// matching path under WebGraphicPages.
        /// </summary>
        public void TransferProjectFile(HMIPage page)
        {
            string projectPath = _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.ProjectDirectory;

            // Paths are joined with a backslash onto the applet's project directory, and the page
            // path is used as stored.
            string pageStrNotCompatible = XamlCompatible.CompatibleXaml(projectPath + "\\" + page.Path, projectPath + "\\GraphicPages");
            // The xaml text is encoded as UTF-16 so XamlReader can read it from a memory stream.
            byte[] bytes = Encoding.Unicode.GetBytes(pageStrNotCompatible);

            try
            {
                //src 文件
                using (MemoryStream stream = new MemoryStream(bytes))
                {
                    System.Windows.Markup.XamlReader xamlReader = new System.Windows.Markup.XamlReader();

                    // The loaded root object is cast to HMIWindow and passed to the mapper that
                    // builds the web window.
                    WebHMIWindow testWindow = WebHMIWindow.CreateMapperInstance(xamlReader.LoadAsync(stream) as HMIWindow);

                    // The custom contract resolver picks what is serialized, and default and null
                    // values are left out of the JSON.
                    var setting = new JsonSerializerSettings
                    {
                        ContractResolver = new CustomerContractResolver(),

                        DefaultValueHandling = DefaultValueHandling.Ignore,
                        NullValueHandling = NullValueHandling.Ignore,
                    };
                    var jsonData = JsonConvert.SerializeObject(testWindow, Newtonsoft.Json.Formatting.Indented, setting);

                    // Example: "GraphicPages\A\W.xaml" is written to
                    // <project>\WebGraphicPages\A\W.json.
                    string destPath = projectPath + "\\" + page.Path.Replace("GraphicPages", "WebGraphicPages").Replace(".xaml", ".json");

                    if (!Directory.Exists(Path.GetDirectoryName(destPath)))
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(destPath));
                    }
                    // FileMode.Truncate throws if the file does not exist, so an empty file is
                    // created and closed first.
                    File.Create(destPath).Close();
                    //Dest 文件
                    using (FileStream destStream = new FileStream(destPath, FileMode.Truncate))
                    {
                        var json = jsonData;
                        // The JSON is written as UTF-8 bytes, without a byte order mark, since
                        // GetBytes adds none.
                        var target = Encoding.UTF8.GetBytes(json);

                        destStream.Write(target, 0, target.Length);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure while loading, mapping or writing is rethrown to the caller.
                throw ex;
            }
        }
    }
}
