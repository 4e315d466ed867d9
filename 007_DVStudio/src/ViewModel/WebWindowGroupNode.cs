/*
 * Tree node for a folder of web windows in the studio's solution explorer, tied to the project's
 * "WebHMI" applet. The root node (NodePath "WebGraphicPages") rebuilds the whole subtree at load
 * by splitting each GraphicPages entry's Path into group and window segments. Each group keeps a
 * directory under the applet's ProjectDirectory. Its context menu creates windows and groups,
 * imports, exports, pastes, deletes and renames them. These actions keep three stores in step: the
 * applet's GraphicPages and StartPages lists (persisted through SaveProjectConfiguration), the
 * "WebGraphicPages\Project.json" file, and the folders on disk. Web pages can also be converted
 * into WPF XAML pages under the "HMI" applet.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Delta.Windows.ControlCommon;
using DiaView.MainFrame.Interface;
using LantaDex.HMI.Core.Common;
using SCADA.RTDB.Framework.Configuration;
using LantaDex.HMI.WebDesigner.View;
using DVStudio.View;
using LantaDex.HMI.WebDesigner.WebHMI;
using SCADA.RTDB.Model.WebHMI;
using DIAView.Common.Project;
using DIAView.Common.Interface;
using Microsoft.Win32;
using SCADA.RTDB.Model.HMI;
using SCADA.RTDB.Framework;
using LantaDex.HMI.WebDesigner;
using SCADA.HMI.Windows.HMIWindows;
using LantaDex.HMI.Designer;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Designer.Xaml;

namespace DVStudio.ViewModel
{
    /// <summary>
    /// WEB组节点
    /// </summary>
    public class WebWindowGroupNode : NodeBase
    {
        /// <summary>
        /// Applet whose configuration holds the GraphicPages and StartPages lists this node edits;
        /// it is assigned once, in the constructor, and every method below reads it.
        /// </summary>
        private readonly SCADA.RTDB.Model.WebHMI.WebHMIApplet _webHmiApplet;

        /// <summary>
        /// Group path relative to the web applet's own page list. It is empty for the root, and
        /// each child group appends its name to its parent's value, so it lacks the
        /// "WebGraphicPages" prefix that NodePath carries. Example: group "G" under the root has
        /// NodePath "WebGraphicPages\G" and "G" here. SaveReNameNodesToWebApplet overwrites it
        /// after a successful rename.
        /// </summary>
        private string _webAppletNodePath;

        /// <summary>
        /// Read-only view of _webAppletNodePath; child groups read it from their parent in Save to
        /// build their old and new applet paths.
        /// </summary>
        public string WebAppletNdoePath
        {
            get
            {
                return _webAppletNodePath;
            }
        }

        /// <summary>
		/// 构造函数,构造一个WEB窗口组树节点
		/// </summary>
		/// <param name="parent">父节点</param>
		/// <param name="isRootNode">是否为根节点</param>
		/// <param name="name">节点名</param>
		/// <param name="isLoad">是否是加载组节点,false表示主动创建组节点,true表示加载已有的组</param>
		public WebWindowGroupNode(NodeBase parent, bool isRootNode, string name = "null", bool isLoad = true)
        {
            // Parent and Children are set before anything else because the menu commands and the
            // path building further down read them.
            Parent = parent;
            Children = new ObservableCollection<ITreeNode>();

            // Menu items shared by root and non-root groups; Delete and Rename are appended later
            // only for non-root nodes. Paste is bound to the WPF ApplicationCommands.Paste routed
            // command rather than to a delegate.
            ContextItems = new ObservableCollection<Control>
            {
                new MenuItem
                {
                    Header = DVStudio.Resources.Resource.TreeContextMenuNewWebWindow,
                    Command = new DelegateCommand<object>(o =>
                    {
                        // The command parameter is ignored; the new window is always created
                        // inside this group.
                        AddWebWindow();
                    }),
                    Icon = new Image
                    {
                        Source =BitmapToBitmapImage(DVStudio.Resources.Resource.add),
                        Width=16,
                        Height=16
                    }
                },
                new MenuItem
                {
                    Header = DVStudio.Resources.Resource.TreeContextMenuNewWebWindowGroup,
                    Command = new DelegateCommand<object>(o =>
                    {
                        AddWebWindowGroup();
                    }),
                    Icon = new Image
                    {
                        Source =BitmapToBitmapImage(DVStudio.Resources.Resource.AddFolder),
                        Width=16,
                        Height=16
                    }
                },
                new MenuItem
                {
                    Header = DVStudio.Resources.Resource.WebWindowExport,
                    Command = new DelegateCommand<object>(param =>
                    {
                        ExportWindows();
                    }),
                    Icon = new Image
                    {
                        Source = new BitmapImage(new Uri(@"pack://application:,,,/Images/TreeItem/Export.png", UriKind.RelativeOrAbsolute)),
                        Height = 16, Width = 16
                    }
                },
                new MenuItem
                {
                    Header = DVStudio.Resources.Resource.WebWindowImport,
                    Command = new DelegateCommand<object>(param =>
                    {
                        ImportWindow();
                    }),
                    Icon = new Image
                    {
                        Source = new BitmapImage(new Uri(@"pack://application:,,,/Images/TreeItem/Import.png", UriKind.RelativeOrAbsolute)),
                        Height = 16, Width = 16
                    }
                },
                new MenuItem
                {
                    Header = DVStudio.Resources.Resource.TreeContextMenuPaste,
                    Command =  ApplicationCommands.Paste,
                    Icon = new Image
                    {
                        Source = new BitmapImage(new Uri(@"pack://application:,,,/Images/RibbonMenu/pastebig.png", UriKind.RelativeOrAbsolute)),
                        Width=16,
                        Height=16
                    }
                }
            };
            // The readonly field is still unset at this point in the constructor, so every node
            // looks up the applet stored under "WebHMI" and creates that entry first if the
            // project lacks it.
            if (_webHmiApplet == null)
            {
                ProjectManager pm = ProjectManager.CreateInstance();
                if (!pm.CurrentProject.ServerApplets.ContainsKey("WebHMI"))
                {
                    pm.CurrentProject.AddApplet("WebHMI", "", false, false, false);
                }
                // The "as" cast yields null when the stored applet is not a WebHMIApplet; the
                // block guarded by the null check below then skips the directory and configuration
                // work.
                _webHmiApplet = pm.CurrentProject.ServerApplets["WebHMI"] as WebHMIApplet;
            }

            if (isRootNode)
            {
                // The root's NodePath is the fixed folder name "WebGraphicPages". Child groups
                // combine their names onto it, so every group's NodePath is relative to the
                // applet's ProjectDirectory.
                NodePath = "WebGraphicPages";
                _webAppletNodePath = string.Empty;
                _caption = DVStudio.Resources.Resource.WebWindowRootNodeCaption;
                Image = BitmapToBitmapImage(DVStudio.Resources.Resource.WindowGroup);
                // Only the root reads the configuration. The nested groups it creates there pass
                // isLoad true, and the root's loop adds their children itself.
                CreateChildrenWebWindowNode();
            }
            else
            {
                // Delete and Rename are offered only on non-root groups, so the root can never be
                // removed or renamed from the menu.
                ContextItems.Add(new MenuItem
                {
                    Header = DVStudio.Resources.Resource.TreeContextMenuDelete,
                    Command = new DelegateCommand<object>(o =>
                    {
                        Delete();
                    }),
                    Icon = new Image
                    {
                        Source = BitmapToBitmapImage(DVStudio.Resources.Resource.Delete),
                        Width = 16,
                        Height = 16
                    }
                });
                ContextItems.Add(new MenuItem
                {
                    Header = DVStudio.Resources.Resource.TreeContextMenuRename,
                    Command = new DelegateCommand<object>(o =>
                    {
                        Rename();
                    }),
                    Icon = new Image
                    {
                        Source = BitmapToBitmapImage(DVStudio.Resources.Resource.rename),
                        Width = 16,
                        Height = 16
                    }
                });
                NodePath = Path.Combine(parent.NodePath, name);
                // The cast requires a non-root group's parent to be a WebWindowGroupNode; any
                // other parent type makes it null and the field access throws.
                _webAppletNodePath = Path.Combine((parent as WebWindowGroupNode)._webAppletNodePath, name);
                _caption = name;
                Image = BitmapToBitmapImage(DVStudio.Resources.Resource.Folder);
            }

            if (_webHmiApplet != null)
            {
                var projectDirectory = _webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory;
                var fullPath = Path.Combine(projectDirectory, NodePath);
                // The folder is created on every construction, loads included, so a group listed
                // in the configuration gets its directory back even if the directory was removed
                // from disk.
                CreateDirectory(fullPath);
                //处理WEB窗口组在WEB窗口发生变化时的不同步问题。
                //做法是对DVStudio界面中的树形图进行遍历，找到对应WEB窗口的索引，
                //然后与配置文件中的WEB窗口项做替换，如果配置文件中的WEB窗口项没有超过索引值，则添加。
                //注意，这样做是有前提的，那就是DVStudio界面中的树形图中所有节点顺序与配置文件中的WEB窗口项保持一致。
                if (isLoad == false)
                {
                    // Reaches the solution explorer's view model through the main window. This
                    // works only when the main window and its tree already exist, which is why
                    // only newly created groups (isLoad false) come through here.
                    var nodes = (Application.Current.MainWindow.DataContext as MainViewModel).SolutionExplorerViewObject.MyTreeView.DataContext as SolutionExplorerViewModel;
                    var models = nodes.Models;
                    int nodeIndex = 0;
                    bool shouldReturn = false;
                    // Sums, over each top-level WebWindowGroupNode under each ProjectNode, the
                    // number of tree entries that come before the new group's slot. The total
                    // becomes the insert position in GraphicPages, which relies on the tree order
                    // matching the configuration order, as the comment above notes.
                    foreach (var item in models)
                    {
                        if (item is ProjectNode)
                        {
                            var childFiles = (item as ProjectNode).Children;
                            foreach (var node in childFiles)
                            {
                                if (node is WebWindowGroupNode)
                                {
                                    // Example: the root holds group A (windows w1, w2) and window
                                    // w3, and a new group is added to A. NodeIndes counts A as 1,
                                    // adds 2 for A's windows, meets A as the parent and returns 3.
                                    // The entry is then inserted after A, w1 and w2.
                                    nodeIndex = nodeIndex + NodeIndes(node, parent, out shouldReturn);
                                }
                            }
                        }
                    }
                    // An index equal to Count still goes through Insert and lands at the end. Only
                    // an index beyond Count, meaning the tree has more entries than the
                    // configuration, falls back to Add.
                    if (nodeIndex <= _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Count)
                    {
                        // The new group's NodePath is passed as both arguments, so the group
                        // itself is stored as a page entry without a ".json" tail.
                        _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Insert(nodeIndex, NodePath, NodePath);
                    }
                    else
                    {
                        _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Add(NodePath, NodePath);
                    }
                    // Persists the new entry at once; nothing is saved when no IProject instance
                    // is registered.
                    var project = ProjectConfigManager.GetInstance<IProject>();
                    if (project != null)
                    {
                        project.SaveProjectConfiguration();
                    }
                }
            }
            ContextItemsVisibility = true;
        }

        /// <summary>
        /// Counts the windows and groups that precede the end of the parent group's subtree in
        /// depth-first order. Each window counts 1, and each group counts 1 plus, if it has
        /// children, its whole subtree. Counting stops at the group equal to parent. The new group
        /// is not yet in the parent's Children when this runs, so the count ends right after the
        /// parent's existing contents.
        /// </summary>
        private int NodeIndes(ITreeNode nodes, NodeBase parent, out bool shouldReturn)
        {
            int nodeIndex = 0;
            shouldReturn = false;
            foreach (var node in nodes.Children)
            {
                if (node is WebWindowGroupNode)
                {
                    //如果当前节点是WEB组节点，如果它具有子节点，将从下一层的WEB窗口开始计数，如果没有子节点，将直接从它的下一个WEB窗口开始计数。
                    if (node.Children.Count > 0)
                    {
                        nodeIndex++;
                        // The recursive call writes into the same out flag, so a match found deep
                        // in the subtree also stops every enclosing loop when the check below
                        // runs.
                        nodeIndex = nodeIndex + NodeIndes(node, parent, out shouldReturn);
                    }
                    else
                    {
                        nodeIndex++;
                    }

                    // When parent is the root itself it never appears as a child, so the whole
                    // tree is counted and, if counts agree, the entry goes at the end.
                    if (node as NodeBase == parent)
                    {
                        shouldReturn = true;
                    }
                }
                else if(node is WebWindowNode)
                {
                    nodeIndex++;
                }
                if (shouldReturn)
                {
                    return nodeIndex;
                }
            }
            return nodeIndex;
        }
		/// <summary>
		/// 窗口导出
		/// </summary>
		private void ExportWindows()
        {
            // Modal export dialog owned by the main window; the windows and folders the user
            // picked come back in its UIDict and FolderDictionary.
            var webWindowExport = new WebWindowExport
            {
                Owner = Application.Current.MainWindow
            };
            var showDialog = webWindowExport.ShowDialog();
            // ShowDialog returns a nullable bool; both null and false skip the export.
            if (showDialog != null && (bool)showDialog)
            {
                WindowsInOut.SerializeWebWindows(webWindowExport.UIDict, webWindowExport.FolderDictionary);
            }
        }

        /// <summary>
        /// 窗口导入
        /// </summary>
        private void ImportWindow()
        {
            // Starts on the desktop and shows only ".webExport" files.
            var fileDlg = new OpenFileDialog
            {
                Filter = "Window Export File(*.webExport)|*.webExport",
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Title = DVStudio.Resources.Resource.WindowImport
            };
            if (fileDlg.ShowDialog().Value)
            {
                // DeserializeWebWindows takes the chosen file and this node and returns the window
                // JSON that is written out below.
                string jsonWebWindow = WindowsInOut.DeserializeWebWindows(fileDlg.FileName,this);
                // A name unique across the whole applet page list is picked before the node is
                // built, and the node is created with isLoad false as a new window.
                string WindowName = GetWebWindowName();
                WebWindowNode webWindow = new WebWindowNode(_webHmiApplet, this, WindowName, false);
                Children.Add(webWindow);
                // Writes the imported JSON to ProjectDirectory\NodePath\<name>.json, overwriting
                // any file already at that path.
                File.WriteAllText
                    (Path.Combine(_webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory, NodePath, WindowName + ".json"), jsonWebWindow);
                // The stored "Name" is then rewritten so it matches the tree caption rather than
                // the name carried in the imported JSON.
                FixWindowName(webWindow, WindowName);
            }
        }
        /// <summary>
        /// Rewrites the "Name" key of a window's JSON file to the node's caption. The file is
        /// located from the project's directory plus the node path, and a missing file is left
        /// alone.
        /// </summary>
        private void FixWindowName(WebWindowNode webWindow,string name)
        {
            var project = ProjectConfigManager.GetInstance<IProject>();
            var webProjectFile = Path.Combine(project.GetProjectDirectory(), webWindow.NodePath + ".json");
            if (File.Exists(webProjectFile))
            {
                var json = File.ReadAllText(webProjectFile);

                // Round-trips the file through Dictionary<string, object>: other top-level keys
                // are kept, nested values are re-serialized by Json.NET, and invalid JSON throws
                // to the caller.
                var obj = JsonConvert.DeserializeObject<Dictionary<string, object>>(json);
                obj["Name"] = webWindow.Caption;
                json = JsonConvert.SerializeObject(obj);
                if (!string.IsNullOrEmpty(json))
                {
                    File.WriteAllText(webProjectFile, json, Encoding.UTF8);
                }
            }
        }
        /// <summary>
        /// 加载应用窗口信息
        /// </summary>
        private void CreateChildrenWebWindowNode()
        {
            if (_webHmiApplet == null)
            {
                return;
            }
            // Works on a copy of the page entries, which it walks one at a time starting from the
            // root.
            var webWindows = _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.ToList();

            foreach (var webWindow in webWindows)
            {
                var tempNode = this;
                // Only group children are candidates for matching path segments; windows are never
                // descended into.
                var treeNodes = tempNode.Children.OfType<WebWindowGroupNode>().Cast<ITreeNode>().ToList();

                // Segment 0 is the "WebGraphicPages" root and is skipped. Example:
                // "WebGraphicPages\G\Page0.json" finds or creates group "G" at j = 1, then adds a
                // window at j = 2 and stops.
                string[] pathStrBuffer = webWindow.Path.Split('\\');
                //遍历所有节点
                for (int j = 1; j < pathStrBuffer.Length; j++)
                {
                    //如果可以找到当前项
                    if (treeNodes.Any(node => node.Caption == pathStrBuffer[j]))
                        //寻找匹配的树节点
                    {
                        var foundNode = treeNodes.First(node => node.Caption == pathStrBuffer[j]) as WebWindowGroupNode;
                        //如果找到的节点不为空
                        if (foundNode != null)
                        {
                            //更改临时节点ID与列表信息
                            tempNode = foundNode;
                            treeNodes = tempNode.Children.OfType<WebWindowGroupNode>().Cast<ITreeNode>().ToList();
                            continue;
                        }
                    }
                    // Any segment without a ".json" tail becomes a group created with isLoad true,
                    // so loading never inserts configuration entries. An entry that names a group
                    // alone only builds the group chain.
                    if (!pathStrBuffer[j].EndsWith(".json"))
                    {
                        var node = new WebWindowGroupNode(tempNode, false, pathStrBuffer[j], true);
                        tempNode.Children.Add(node);
                        tempNode = node;
                    }
                    else
                    {
                        // The window node takes the entry's Name rather than the file segment, and
                        // the break ends the walk at the first ".json" segment.
                        tempNode.Children.Add(new WebWindowNode(_webHmiApplet, tempNode, webWindow.Name, true));
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 创建文件夹路径
        /// </summary>
        /// <param name="path">文件夹路径名</param>
        private void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public override void Paste()
        {
            // Only copied web windows are pasted here; for any other copied node the group is just
            // expanded.
            if (CopiedNode is WebWindowNode)
            {
                string webWindow = CopiedNode.NodePath;
                string jsonFile = webWindow + ".json";
                // The source window's JSON file must exist under the applet's ProjectDirectory.
                // Otherwise an error naming the copied caption is shown and nothing is added.
                if (!File.Exists(Path.Combine(_webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory, jsonFile)))
                {
                    DIAView.Common.Helpers.DIAViewMessageBoxHelper.ShowErrorMessageBox("\"" + CopiedNode.Caption + "\"" + DVStudio.Resources.Resource.MainWindowMessage1);
                    return;
                }
                // The pasted window gets a fresh unique name, and OnNodePasted receives the source
                // path, the new path and the new node.
                string WindowName = GetWebWindowName();
                WebWindowNode newWebWindow = new WebWindowNode(_webHmiApplet, this, WindowName, false);
                Children.Add(newWebWindow);
                OnNodePasted(CopiedNode.NodePath, newWebWindow.NodePath, newWebWindow);
                // Afterwards the pasted file's "Name" key is set to the new caption so it does not
                // keep the source window's name.
                FixWindowName(newWebWindow, WindowName);                
            }
            IsExpanded = true;
        }

        /// <summary>
        /// 添加WEB窗口组
        /// </summary>
        private void AddWebWindowGroup()
        {
            // The name is unique only among this group's direct child groups.
            var groupName = GetWebWindowGroupName();
            var path = Path.Combine(NodePath, groupName);
            // Any stale entry whose Path equals the new group's path is removed from both page
            // lists and saved first. The new group's constructor, run with isLoad false, then
            // inserts a fresh entry at its computed index.
            foreach (var child in _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages)
            {
                if (string.Equals(child.Path, path))
                {
                    _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Remove(path);
                    _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Remove(path);

                    var project = ProjectConfigManager.GetInstance<IProject>();
                    //存储配置文件
                    if (project != null)
                    {
                        project.SaveProjectConfiguration();
                    }
                }
            }

            Children.Add(new WebWindowGroupNode(this, false, groupName, false));
            IsExpanded = true;
        }

        /// <summary>
        /// 添加WEB窗口
        /// </summary>
        private void AddWebWindow()
        {
            // The name is unique across every entry in the applet page list, not just this group.
            String name = GetWebWindowName();
            var path = Path.Combine(NodePath, name);

            // The path compared here has no ".json" tail, so only an entry stored under exactly
            // NodePath\name is cleared from both lists before the new window is added.
            foreach (var child in _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages)
            {
                if (string.Equals(child.Path, path))
                {
                    _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Remove(path);
                    _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Remove(path);

                    var project = ProjectConfigManager.GetInstance<IProject>();
                    //存储配置文件
                    if (project != null)
                    {
                        project.SaveProjectConfiguration();
                    }
                }
            }
            WebWindowNode newNode = new WebWindowNode(_webHmiApplet, this, name, false);
            Children.Add(newNode);
            // OnNodeAdded is told about the new window, which is then shown by expanding this
            // group.
            OnNodeAdded(newNode);
            IsExpanded = true;
        }

        /// <summary>
        /// 递归得到树节点所有子树节点
        /// </summary>
        /// <param name="parent">父节点</param>
        /// <param name="nodes">子树节点</param>
        private void GetChildren(ITreeNode parent, ref List<ITreeNode> nodes)
        {
            foreach (var child in parent.Children.ToList())
            {
                nodes.Add(child);
                this.GetChildren(child, ref nodes);
            }
        }

		public override bool Delete()
		{
            // All cleanup runs only when the base Delete reports success; a false result leaves
            // configuration, JSON and folders untouched.
            if(base.Delete())
            {
				List<ITreeNode> nodes = new List<ITreeNode>();
				this.GetChildren(this, ref nodes);

				if (nodes.Count > 0)
				{
					// Each descendant is removed from both page lists twice, once keyed by its
					// caption and once by its NodePath.
					foreach (var node in nodes)
					{
						_webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Remove(node.Caption);
						_webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Remove(node.Caption);
						 
						_webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Remove(node.NodePath);
						_webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Remove(node.NodePath);
					}
				}
				// The group's own entry is removed last, and the configuration is saved once for
				// the whole subtree.
				_webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Remove(this.NodePath);
				_webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Remove(this.NodePath);

                var project = ProjectConfigManager.GetInstance<IProject>();
                //存储配置文件
                if (project != null)
                {
                    project.SaveProjectConfiguration();
                }
                var path = Path.Combine(ProjectConfigManager.GetInstance<IProject>().GetProjectDirectory(), "WebGraphicPages", "Project.json");
                if (File.Exists(path))
                {
                    var webProject = JsonConvert.DeserializeObject<WebProjectJson>(File.ReadAllText(path));
                    // With descendants, only their captions are removed from the JSON lists; a
                    // group with no descendants removes its own caption instead. A caption with no
                    // match makes Find return null, and removing null leaves the list unchanged
                    // unless it holds a null item.
                    if (nodes.Count > 0)
                    {
                        foreach (var file in nodes)
                        {
                            webProject.GraphicPages.Remove(webProject.GraphicPages.Find(o => o.Name == file.Caption));
                            webProject.StartPages.Remove(webProject.StartPages.Find(o => o == file.Caption));
                        }
                        var json = JsonConvert.SerializeObject(webProject);
                        if (!string.IsNullOrEmpty(json))
                        {
                            File.WriteAllText(path, json, Encoding.UTF8);
                        }
                    }
                    else
                    {
                        webProject.GraphicPages.Remove(webProject.GraphicPages.Find(o => o.Name == this.Caption));
                        webProject.StartPages.Remove(webProject.StartPages.Find(o => o == this.Caption));

                        var json = JsonConvert.SerializeObject(webProject);
                        if (!string.IsNullOrEmpty(json))
                        {
                            File.WriteAllText(path, json, Encoding.UTF8);
                        }
                    }
                }

                // The group's folder is deleted recursively. Any failure is only reported in a
                // message box, and Delete still returns true because the node and its
                // configuration are already gone.
                try
                {
                    Directory.Delete(Path.Combine(_webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory,NodePath),true);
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
        /// 获得WEB组名
        /// </summary>
        /// <returns>WEB组名</returns>
        private string GetWebWindowGroupName()
        {
            // Tries the localized group caption followed by 0, 1, 2, and so on, and returns the
            // first one that no child group uses, ignoring case. Example: with children named
            // prefix+"0" and PREFIX+"1", the loop returns prefix+"2". It always ends because the
            // list is finite.
            var webWindowGroupNodes = Children.OfType<WebWindowGroupNode>().Cast<ITreeNode>().ToList();
            int count = 0;
            while (true)
            {
                var nodeName = DVStudio.Resources.Resource.WebWindowGroupNodeCaption + count;
                if (webWindowGroupNodes.All(treeNode => treeNode.Caption.ToUpperInvariant() != nodeName.ToUpperInvariant()))
                {
                    return nodeName;
                }
                count++;
            }

        }

        /// <summary>
        /// 获得WEB窗口名
        /// </summary>
        /// <returns>WEB窗口名</returns>
        private string GetWebWindowName()
        {
            // Collects every entry's Name in the applet page list, so the suffix search below
            // checks against all windows and groups, whatever folder they sit in.
            var webWindows = this._webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages;
            var webWindowNames = new List<string>();

            foreach (var item in webWindows.ToList())
            {
                webWindowNames.Add(item.Name);
            }
            var nodeName = DVStudio.Resources.Resource.WebWindowNodeCaption;
            int count = 0;
            while (true)
            {
                var name = nodeName + count;
                // The comparison ignores case through ToUpperInvariant on both sides, just as
                // GetWebWindowGroupName does.
                if (webWindowNames.All(o => o.ToUpperInvariant() != name.ToUpperInvariant()))
                {
                    return name;
                }
                count++;
            }
        }

        protected override bool IsValidName(string name)
        {
            // The base-class character rules checked by InValidCondition must pass before the
            // sibling check runs.
            if (!InValidCondition(name))
            {
                return false;
            }
            // Only sibling groups are compared; sibling windows with the same name do not block a
            // rename.
            var nodes = Parent.Children.OfType<WebWindowGroupNode>().Cast<ITreeNode>().ToList();
            bool isSameNode = false;
            foreach (ITreeNode node in nodes)
            {
                // For another sibling, any case-insensitive match is rejected. For this node
                // itself (same NodePath), only an exact case-sensitive match is rejected. Renaming
                // "Group0" to "group0" is therefore allowed, while keeping "Group0" unchanged is
                // refused with a warning.
                if (string.Compare(NodePath, node.NodePath) != 0)
                {
                    if (string.Compare(name, node.Caption, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        isSameNode = true;
                        break;
                    }
                }
                else
                {
                    if (string.Compare(name,node.Caption) == 0)
                    {
                        isSameNode = true;
                        break;
                    }
                }
            }
            if (isSameNode)
            {
                MessageBox.Show(DVStudio.Resources.Resource.MessageBoxContent12,
                    DVStudio.Resources.Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Warning);
                return false;
            }
			return true;
        }

        public override object CreateView()
        {
            // Groups have no editor view, so opening one shows nothing.
            return null;
        }

        protected override void AfterRename()
        {
            // A failed Save restores the previous caption in the tree; base.AfterRename runs in
            // both cases.
            if (!Save())
            {
                //如果保存失败,将树视图名称,重新改回到原来的名称
                ReCaption();
            }
            base.AfterRename();
        }

        /// <summary>
        /// 文件节点重命名之后的文件保存操作
        /// 1.保存重命名之后的文件
        /// 2.修改配置文件
        /// </summary>
        private bool Save()
        {
            try
            {
                var oldPath = Path.Combine(_webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory, this.OldNodePath);
                var oldToModelPath = Path.Combine(Parent.NodePath, this.OldCaption);
                var newToModelPath = Path.Combine(Parent.NodePath, this.Caption);
                var newPath = Path.Combine(_webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory, newToModelPath);

                // For a group directly under the root, the parent's applet path is empty, so
                // Path.Combine yields just the caption.
                var oldWebAppletNodePath = Path.Combine((Parent as WebWindowGroupNode).WebAppletNdoePath, this.OldCaption);
                var newWebAppletNodePath = Path.Combine((Parent as WebWindowGroupNode).WebAppletNdoePath, this.Caption);
                //保存当前项目
                if (Directory.Exists(oldPath))
                {
                    var mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
                    //重命名文件
                    if (string.Compare(oldPath, newPath, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        Directory.Move(oldPath, newPath);
                    }
                    // The && means Project.json is not touched when the configuration update
                    // fails.
                    if (SaveReNameNodesToApplet(oldToModelPath, newToModelPath)
                        && SaveReNameNodesToWebApplet(oldWebAppletNodePath, newWebAppletNodePath))
                    {
                        //如果窗口是打开状态,重新更改打开窗口的文件位置
                        foreach (ContentControl item in mainViewModel.GetAllOpenPagesExceptStartPage())
                        {
                            WEBHMIDesignControl childrenViewModel = item.Content as WEBHMIDesignControl;

                            if (childrenViewModel != null)
                            {
                                // Every open web designer whose JSON path contains the old group
                                // path has each occurrence of that substring replaced, so the open
                                // tabs keep saving to the moved files.
                                if (childrenViewModel.ViewModel.JsonFilePath.Contains(oldToModelPath))
                                {
                                    childrenViewModel.ViewModel.JsonFilePath = childrenViewModel.ViewModel.JsonFilePath.Replace(oldToModelPath, newToModelPath);
                                }
                            }
                        }
                        return true;
                    }
                    // Otherwise the configuration and the folder are put back under the old name.
                    SaveReNameNodesToApplet(newToModelPath, oldToModelPath);
                    // Uses the same case-insensitive test as the forward move, so a case-only
                    // rename moves nothing back.
                    if (string.Compare(oldPath, newPath, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        Directory.Move(newPath, oldPath);
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 重命名组节点之后,保存到配置文件
        /// </summary>
        /// <param name="oldNodePath"></param>
        /// <param name="newNodePath"></param>
        public bool SaveReNameNodesToApplet(string oldNodePath, string newNodePath)
        {
            // The result becomes true only when a project is registered and its save does not
            // throw; the in-memory entries are rewritten in either case.
            bool result = false;
            foreach (var item in _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages)
            {
                // Group entries (no ".json" tail) whose remainder is empty or starts with a
                // separator get their Name rewritten and Path set equal to Name. Window entries
                // are rewritten only when the remainder starts with a
                // separator. For old "WebGraphicPages\G" and new "WebGraphicPages\H",
                // "WebGraphicPages\G\Page0.json" becomes "WebGraphicPages\H\Page0.json", while
                // "WebGraphicPages\G2\Page0.json" is left alone.
                if (item.Path.StartsWith(oldNodePath))
                {
                    // The remainder after the old prefix decides how the entry is rewritten; the
                    // StartsWith test alone would also match a sibling such as "G2" when renaming
                    // "G".
                    var path = item.Path.Substring(oldNodePath.Length);
                    if (!path.EndsWith(".json") && (path.Length == 0 || path.StartsWith(@"\") || path.StartsWith("/")))
                    {
                        // Replace rewrites every occurrence of the old path inside Name, and Path
                        // is then copied from Name, so the two end up equal for group entries.
                        item.Name = item.Name.Replace(oldNodePath, newNodePath);
                        item.Path = item.Name;
                    }
                    else if (path.StartsWith(@"\") || path.StartsWith("/"))
                    {
                        item.Path = newNodePath + path;
                    }
                }
            }
            // Start pages follow exactly the same rewrite rule as the page list above.
            foreach (var item in _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages)
            {
                if (item.Path.StartsWith(oldNodePath))
                {
                    var path = item.Path.Substring(oldNodePath.Length);
                    if (!path.EndsWith(".json") && (path.Length == 0 || path.StartsWith(@"\") || path.StartsWith("/")))
                    {
                        item.Name = item.Name.Replace(oldNodePath, newNodePath);
                        item.Path = item.Name;
                    }
                    else if (path.StartsWith(@"\") || path.StartsWith("/"))
                    {
                        item.Path = newNodePath + path;
                    }
                }
            }
            var project = ProjectConfigManager.GetInstance<IProject>();
            //存储配置文件
            if (project != null)
            {
                try
                {
                    project.SaveProjectConfiguration();
                    result = true;
                }
                catch
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Rewrites in Project.json the applet-relative paths that lie under the old group. Only
        /// entries whose remainder starts with a separator are changed. Example: old "G", new "H":
        /// "G\Page0.json" becomes "H\Page0.json", while "G2\Page0.json" and an entry equal to "G"
        /// itself stay as they are.
        /// </summary>
        public bool SaveReNameNodesToWebApplet(string oldAppletNodePath, string newAppletNodePath)
        {
            var webProjectFile = Path.Combine(ProjectConfigManager.GetInstance<IProject>().GetProjectDirectory(), "WebGraphicPages", "Project.json");
            bool result = false;
            // A missing Project.json leaves the result false, which makes Save undo the folder
            // move and the configuration change.
            if (File.Exists(webProjectFile))
            {
                var webProject = JsonConvert.DeserializeObject<WebProjectJson>(File.ReadAllText(webProjectFile));
                foreach (var item in webProject.GraphicPages)
                {
                    if (item.Path.StartsWith(oldAppletNodePath))
                    {
                        var path = item.Path.Substring(oldAppletNodePath.Length);
                        if (path.StartsWith(@"\") || path.StartsWith("/"))
                        {
                            item.Path = newAppletNodePath + path;
                        }
                    }
                }
                var serialize = JsonConvert.SerializeObject(webProject);
                if (!string.IsNullOrEmpty(serialize))
                {
                    try
                    {
                        File.WriteAllText(webProjectFile, serialize, System.Text.Encoding.UTF8);
                        // This node's applet path follows the rename only after the file write
                        // succeeds.
                        this._webAppletNodePath = newAppletNodePath;
                        result = true;
                    }
                    catch
                    {
                        result = false;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Converts web pages into WPF pages. Confirmation is asked only when the "HMI" applet
        /// already has pages that may be overwritten, and an information message is shown instead
        /// when there are no web pages at all.
        /// </summary>
        private void ConvertWpfProjectFiles()
        {
            var project = ProjectConfigManager.GetInstance<IProject>();
            if (project != null)
            {
                WebHMIApplet webHmiApp = (WebHMIApplet)project.GetServerApplet("WebHMI");
                Dictionary<string, string> webDictionaryInfo = webHmiApp.GetWebGraphicPages();
                Dictionary<string, string> startPages = webHmiApp.GetStartPages();
                
                if(webDictionaryInfo.Count > 0)
                {
                    var hmiAppDictionaryInfo = ((HMIApplet)project.GetServerApplet("HMI")).GetHmiAppletConfiguration.GraphicPages;
                    if(hmiAppDictionaryInfo.Count > 0)
                    {
                        if(MessageBoxResult.Yes == MessageBoxShow.QuestionResult("转换时会替换当前Wpf工程中同名的窗口文件，是否继续？"))
                        {
                            HandleConvertWindow(webDictionaryInfo, startPages, project);
                        }
                    }
                    else
                    {
                        HandleConvertWindow(webDictionaryInfo, startPages, project);
                    }
                }
                else
                {
                    MessageBoxShow.Information("当前工程暂不包括Web窗口文件，转换失败。");
                }
            }
        }

        /// <summary>
        /// 窗口转换
        /// </summary>
        /// <param name="windowPages"></param>
        /// <param name="startPages"></param>
        /// <param name="pro"></param>
        private void HandleConvertWindow(Dictionary <string,string> windowPages, Dictionary<string, string> startPages,IProject pro)
        {
            // Ensures an "HMI" applet exists, empties its page and start-page lists, then refills
            // them from the web lists.
            ProjectManager pm = ProjectManager.CreateInstance();
            if (!pm.CurrentProject.ServerApplets.ContainsKey("HMI"))
            {
                pm.CurrentProject.AddApplet("HMI", "", false, false, false);
            }
            HMIApplet m_hmiApplet = pm.CurrentProject.ServerApplets["HMI"] as HMIApplet;//HMI或HmiServerApplet
            //先清空配置文件里的数据，再重新加载Web文件夹下的数据   
            var windowDicInfo = m_hmiApplet.GetGraphicPages();
            foreach(var winDicItem in windowDicInfo)
            {
                m_hmiApplet.GetHmiAppletConfiguration.GraphicPages.Remove(winDicItem.Key);
            }
            var hmiStartDicInfo = m_hmiApplet.GetStartPages();
            foreach (var startDicItem in hmiStartDicInfo)
            {
                m_hmiApplet.GetHmiAppletConfiguration.StartPages.Remove(startDicItem.Key);
            }
            foreach(var WinDicItem in windowPages)
            {
                //将Web窗口转换为WPF窗口
                if(WinDicItem.Value.EndsWith(".json"))
                {
                    // Any exception from the conversion propagates out of this loop, so later
                    // pages are neither converted nor registered.
                    TransferProjectFile(WinDicItem.Key, WinDicItem.Value);
                    m_hmiApplet.GetHmiAppletConfiguration.GraphicPages.Add(WinDicItem.Key, WinDicItem.Value.Replace(".json", ".xaml").Replace("WebGraphicPages", "GraphicPages"));
                }
            }
            foreach(var startItem in startPages)
            {
                // Start pages are mapped the same way but without the ".json" filter.
                m_hmiApplet.GetHmiAppletConfiguration.StartPages.Add(startItem.Key, startItem.Value.Replace(".json", ".xaml").Replace("WebGraphicPages", "GraphicPages"));
            }
            MainViewModel mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
            // After the lists are rebuilt, a web project file is created for the project path, the
            // configuration is saved, and the project is closed and reopened from its project
            // file.
            mainViewModel.CreateWebProjectFile(pm.ProjectPath);
            pro.SaveProjectConfiguration();
            mainViewModel.CloseOldAndOpenNew(pro.GetProjectFile(), false, string.Empty, 0);
            MessageBoxShow.Information("Web工程转换WPF工程完毕！");
        }
        /// <summary>
		/// 导入项目
		/// </summary>
		/// <param name="pageName"></param>
		/// <param name="pagePath"></param>
		public void TransferProjectFile(string pageName, string pagePath)
        {
            try
            {
                // Reads the web window JSON, converts it with ConvertToHMIElement, and saves it as
                // XAML at the path mapped the same way HandleConvertWindow maps configuration
                // values.
                string json = File.ReadAllText(pagePath);
                WebHMIWindow webHMIWindow = JsonConvert.DeserializeObject<WebHMIWindow>(json);
                HMIWindow window = webHMIWindow.ConvertToHMIElement();
                pagePath = pagePath.Replace(".json", ".xaml").Replace("WebGraphicPages", "GraphicPages");
                SaveProject(pagePath, window);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

		/// <summary>
		/// window保存为Xaml文件
		/// </summary>
		/// <param name="SaveXamlPath">保存路径</param>
		/// <param name="window">要保存的DVWindow</param>
		public bool SaveProject(string SaveXamlPath, HMIWindow window)
		{
			bool result = false;
			string bakPath = "";
			try
			{
				//如果窗口文件夹不存在，则新建文件夹
				bool exists = Directory.Exists(Path.GetDirectoryName(SaveXamlPath));
				if (!exists)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(SaveXamlPath));
				}

				//如果窗口文件已经存在，则生成备份文件
				if (File.Exists(SaveXamlPath))
				{
					//将原有的xaml生成bak系统备份文件(与原文件同目录下）
					var fileName = SaveXamlPath;
					bakPath = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileName(fileName) + "BAK.BAK");
					// An existing backup file is not overwritten, so it keeps whatever an earlier
					// save left there.
					if (!File.Exists(bakPath))
					{
						File.Copy(SaveXamlPath, bakPath, true);
					}
				}
				// Directory name, GUID, window name and extension are concatenated without a
				// separator. Example: for a target in "C:\p\GraphicPages\G", the temp file is
				// "C:\p\GraphicPages\G<guid><name>.xaml", one level above the target folder.
				string tempPath = Path.GetDirectoryName(SaveXamlPath) + Guid.NewGuid().ToString() + window.Name + Path.GetExtension(SaveXamlPath);
				result = SaveAsXaml.Save(tempPath, window);

				//如果保存成功
				if (result)
				{
					// When BackupPath has moved the temp file, the File.Delete that follows finds
					// nothing; File.Delete does not throw for a missing file.
					BackupPath(tempPath, SaveXamlPath);
					//删除临时文件
					File.Delete(tempPath);
				}
				else
				{
					//删除临时文件
					File.Delete(tempPath);
					// After a failed save, the backup is copied back only if the target file no
					// longer exists.
					if (!File.Exists(SaveXamlPath))
					{
						File.Copy(bakPath, SaveXamlPath);
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions are logged and not rethrown, so the caller just sees false; the
				// target is restored from the backup only if it is missing and a backup was made.
				CoreLogger.Error(ex.Message + "\r\n" + ex.Source + "\r\n" + ex.StackTrace);
				if (!File.Exists(SaveXamlPath))
				{
					if (File.Exists(bakPath))
					{
						File.Copy(bakPath, SaveXamlPath, true);
					}
				}
			}
			finally
			{
				// Runs on every path out of the method, so a successful save leaves no backup
				// behind.
				if (File.Exists(bakPath))
				{
					File.Delete(bakPath);
				}
			}
			return result;
		}
		/// <summary>
		/// after save the file a temp,copy temp file to destPath
		/// </summary>
		/// <param name="tempPath"></param>
		/// <param name="copyPath"></param>
		private void BackupPath(string tempPath, string copyPath)
		{
			// Overwrites an existing target by copying, or moves the temp file when there is no
			// target yet. Errors are only logged, so SaveProject still reports the result of
			// SaveAsXaml.
			try
			{
                if (File.Exists(copyPath))
                {
                    File.Copy(tempPath, copyPath, true);
                }
                else
                {
                    File.Move(tempPath,copyPath);
                }
            }
			catch (Exception ex)
			{
				CoreLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
			}
		}
	}
}
