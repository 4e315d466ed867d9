/*
 * Represents one web HMI window in the solution tree and keeps three stores in step: the window's
 * .json file under the applet's ProjectDirectory, the applet's GraphicPages and StartPages
 * configuration, and WebGraphicPages/Project.json in the project directory. When the node is
 * created rather than loaded, the constructor creates the window file and inserts both list
 * entries at a position taken from the tree order. CreateView loads the file into a
 * WEBHMIDesignControl and wires its ribbon commands. A rename runs AfterRename, then Save, which
 * moves the file and updates both lists, undoing earlier steps when a later one fails. Delete
 * removes the file and both entries.
 */
namespace DVStudio.ViewModel
{
    using LantaDex.HMI.WebDesigner.View;
    using DiaView.MainFrame.Interface;
    using DIAView.Common.Interface;
    using DIAView.Common.Project;
    using DVStudio.Resources;
    using DVStudio.View;
    using Newtonsoft.Json;
    using SCADA.RTDB.Framework.Configuration;
    using SCADA.RTDB.Model;
    using SCADA.RTDB.Model.WebHMI;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;
    using System.Text;
    using SCADA.HMI.Windows.HMIWindows;
    using System.Windows;
    using LantaDex.HMI.Core.Common;
    using LantaDex.HMI.WebDesigner.ViewModel;
    using Delta.Windows.ControlCommon;
    using Control = System.Windows.Controls.Control;
    using MenuItem = System.Windows.Controls.MenuItem;

    /// <summary>
    /// The web window node.
    /// </summary>
    public class WebWindowNode : NodeBase
    {
        #region Attributions

        /// <summary>
        /// The web hmi applet.
        /// </summary>
        private readonly WebHMIApplet _webHmiApplet;

        /// <summary>
        /// Web design control.
        /// </summary>
        private WEBHMIDesignControl _webDesignControl;

        /// <summary>
        /// Web applet node path.
        /// </summary>
        private string _webAppletNodePath;

        #endregion

        #region Construction & Destruction

        /// <summary>
        /// Path of this window inside the web applet: the parent group's WebAppletNdoePath plus the
        /// window name. Project.json entries use this path, while the file on disk and GraphicPages
        /// use NodePath.
        /// </summary>
        public string WebAppletNdoePath
        {
            get { return _webAppletNodePath; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="WebWindowNode"/> class.
        /// </summary>
        public WebWindowNode(WebHMIApplet applet, NodeBase parent, string name, bool isLoad)
        {
            // The parent is expected to be a WebWindowGroupNode, because its WebAppletNdoePath is
            // read through an 'as' cast two lines below.
            _webHmiApplet = applet;
            Parent = parent;
            NodePath = Path.Combine(parent.NodePath, name);
            _webAppletNodePath = Path.Combine((parent as WebWindowGroupNode).WebAppletNdoePath, name);        
            _caption = name;
            Image = Image = BitmapToBitmapImage(Resource.Window);
            // Copy and Delete use the WPF routed application commands, so the handlers that bind
            // those commands decide what happens. Rename calls this node's Rename directly.
            this.ContextItems = new System.Collections.ObjectModel.ObservableCollection<Control>
                                    {
                                        new MenuItem
                                        {
                                            Header = Resource.TreeContextMenuCopy,
                                            Command = System.Windows.Input.ApplicationCommands.Copy,
                                            Icon = new System.Windows.Controls.Image
                                            {
                                                Source = BitmapToBitmapImage(Resource.copybig),
                                                Width = 16,
                                                Height = 16
                                            }
                                        },
                                         new MenuItem
                                        {
                                            Header = Resource.TreeContextMenuDelete,
                                            Command = System.Windows.Input.ApplicationCommands.Delete,
                                            Icon = new System.Windows.Controls.Image
                                            {
                                                Source = BitmapToBitmapImage(Resource.Delete),
                                                Width = 16,
                                                Height = 16
                                            }
                                        },
                                         new MenuItem
                                        {
                                            Header = Resource.TreeContextMenuRename,
                                            Command = new DelegateCommand<object>(o =>
                                                {
                                                    this.Rename();
                                                }),
                                            Icon = new System.Windows.Controls.Image
                                            {
                                                Source = BitmapToBitmapImage(Resource.rename),
                                                Width = 16,
                                                Height = 16
                                            }
                                        },
                                    };

            ContextItemsVisibility = true;
            // The applet's ProjectDirectory is the base folder for the window files. CreateWindow
            // and LoadWindow both receive it.
            string projectName =  _webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory;
            // isLoad is true when the node is rebuilt from an existing project; in that case no
            // file is created and no list entry is added. The design control is then created
            // later, by CreateView or Save.
            if (!isLoad)
            {
                this._webDesignControl = new WEBHMIDesignControl();
                this._webDesignControl.CreateWindow(projectName, NodePath, Caption);
                // Reaches the tree models through the main window's MainViewModel and the solution
                // explorer's DataContext. It expects both to be present and of these types.
                ObservableCollection<ITreeNode> model = ((Application.Current.MainWindow.DataContext as MainViewModel).SolutionExplorerViewObject.MyTreeView.DataContext as SolutionExplorerViewModel).Models;
                int i = 0;
                bool shouldReturn = false;
                // For each project root, the counts of its top-level web window groups are added
                // together to get the index for the new page in GraphicPages.
                foreach (var root in model)
                {
                    if (root is ProjectNode)
                    {
                        foreach (var itm in root.Children)
                        {
                            if (itm is WebWindowGroupNode)
                            {
                                i += NodeIndes(itm, parent, out shouldReturn);
                            }
                        }
                    }
                }
                // A count beyond the list length falls back to appending. Example: a count of 3
                // with 5 pages inserts at index 3, while a count of 7 with 5 pages appends.
                if (i <= _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Count)
                {
                    _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Insert(i, Caption, NodePath + ".json");
                }
                else
                {
                    _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Add(Caption, NodePath + ".json");
                }
                // Saving the project configuration persists the GraphicPages change just made.
                IProject _iProject = ProjectConfigManager.GetInstance<IProject>();
                if (_iProject != null) { _iProject.SaveProjectConfiguration(); }

                // Project.json sits in the WebGraphicPages folder of the project directory. It
                // holds the web applet's own list of pages and start pages.
                string jsonProjectPath = Path.Combine(_iProject.GetProjectDirectory(), "WebGraphicPages", "Project.json");
                if (File.Exists(jsonProjectPath))
                {
                    WebProjectJson json = JsonConvert.DeserializeObject<WebProjectJson>(File.ReadAllText(jsonProjectPath));
                    int type = 0;
                    // The Project.json index is the number of GraphicPages entries ending in
                    // ".json" that come before the entry named Caption, which was inserted just
                    // above. Names are matched exactly. Example: with [A.json, B.htm, C.json,
                    // New.json], the index is 2.
                    foreach (WebHMIPage p in _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.ToList())
                    {
                        if (p.Path.EndsWith(".json"))
                        {
                            if (string.Equals(p.Name, Caption))
                            {
                                break;
                            }
                            else
                            { 
                                type++;
                            }
                        }
                    }
                    // The entry stores the applet-relative path (_webAppletNodePath), not
                    // NodePath.
                    json.GraphicPages.Insert(type, new WebGraphicPages(Caption, this._webAppletNodePath + ".json"));
                    string listlog = JsonConvert.SerializeObject(json);
                    // The file is rewritten only when serialization produced text.
                    if (!string.IsNullOrEmpty(listlog)) { File.WriteAllText(jsonProjectPath, listlog, Encoding.UTF8); }
                }
            }
        }

        /// <summary>
        /// Gets node indes.
        /// </summary>
        /// <param name="nodes">the nodes. </param>
        /// <param name="parent">the parent node.</param>
        /// <param name="shouldReturn">the should return value</param>
        /// <returns>returns a integer</returns>
        private int NodeIndes(ITreeNode nodes, NodeBase parent,out bool shouldReturn)
        {
            // Counts the tree items in nodes.Children up to and including the group given as
            // parent. Each child group counts 1 plus, when it has children, the recursive count of
            // those children. Each WebWindowNode counts 1. The count stops as soon as parent is
            // met, here or in a recursive call. Example: children [W1, SubA{W3, W4}, W2] with
            // parent SubA gives W1 = 1, SubA = 1 + 2, and returns 4 before W2.
            int itemIndex = 0;
            shouldReturn = false;
            foreach (var webitm in nodes.Children)
            {
                var itm = webitm as WebWindowGroupNode;
                if (itm != null && webitm is WebWindowGroupNode)
                {
                    if (webitm.Children.Count > 0)
                    {
                        itemIndex += 1;
                        // The recursive call overwrites shouldReturn, so a parent found deeper
                        // down ends this loop as well at the check below.
                        itemIndex += NodeIndes(itm, parent, out shouldReturn);
                    }
                    else
                    {
                        itemIndex += 1;
                    }
                    // The parent group is counted before the loop stops, so the result includes
                    // the parent and everything under it.
                    if (itm == parent)
                    {
                        shouldReturn = true;
                    }
                }
                else if (webitm is WebWindowNode)
                {
                    itemIndex += 1;
                }
                if (shouldReturn)
                {
                    return itemIndex;
                }
            }
            return itemIndex;
        }

        /// <summary>
        /// The create view.
        /// </summary>
        /// <returns>
        /// The <see cref="object"/>.
        /// </returns>
        public override object CreateView()
        {
            string tip = string.Empty;
            // A control created in the constructor or in Save is reused. Otherwise a new one is
            // made here.
            if (_webDesignControl == null)
            {
                this._webDesignControl = new WEBHMIDesignControl();
            }

            MainViewModel viewModel = Application.Current.MainWindow.DataContext as MainViewModel;
            string projectName = _webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory;
            string path1 = Path.Combine(projectName, NodePath + ".json");
            // A missing file or a failed load marks the node with the red-cross icon and shows a
            // message. The method then returns null instead of a view. A successful load restores
            // the normal window icon.
            if (!File.Exists(path1))
            {
                // window not exist
                tip = Resource.MessageBoxContent5;
                Image = BitmapToBitmapImage(Resource.WindowRedCross);
            }
            else
            {
                // open window base edit mode
                // open window json file
                if (!this._webDesignControl.LoadWindow(projectName, path1))
                {
                    // open file fail
                    tip = Resource.MessageBoxContent8;
                    Image = BitmapToBitmapImage(Resource.WindowRedCross);
                }
                else
                {
                    Image = BitmapToBitmapImage(Resource.Window);
                }
            }

            if (tip != string.Empty)
            {
                MessageBox.Show(tip, Resource.MessageBoxHeader2, MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }
            // The design control is given the current path and name every time, so it matches the
            // node after renames.
            _webDesignControl.NodePath = NodePath;
            _webDesignControl.Name = Caption;
            // The command binding is stored in the control's Tag, and InitCommand registers the
            // control's command bindings and selects the ribbon's web tab.
            WebWindowsCommandBinding WindowsBinding = new WebWindowsCommandBinding(viewModel, _webDesignControl);
            this._webDesignControl.Tag = WindowsBinding;
            WindowsBinding.InitCommand(_webDesignControl);
            return _webDesignControl;
        }

        /// <summary>
        /// Check if node name is vaild.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        protected override bool IsValidName(string name)
        {
            // is empty
            if (!InValidCondition(name)) { return false; }
            // name repeat
            bool isRepeat = false;
            // This node's own entry, found by the path NodePath + ".json", counts as a clash only
            // when the new name matches it exactly, as in a rename to the same name. Any other
            // entry clashes when the names match ignoring case. Example: renaming "Main" to "main"
            // passes its own entry and is refused only if another page is named "main" in any
            // case.
            for (int i = 0; i < _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Count; i++)
            {
                var graphicPage = this._webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.GetHMIPage(i);
                if (0 == String.Compare(NodePath + ".json",graphicPage.Path))
                {
                    if (0 == String.Compare(name, graphicPage.Name))
                    {
                        isRepeat = true;
                        break;
                    }
                    else
                        continue;
                }
                if (String.Compare(name, graphicPage.Name, StringComparison.OrdinalIgnoreCase) == 0) // Window names must not be equal ignoring case.
                {
                    isRepeat = true;
                    break;
                }
            }
            // keyword
            if (!IsContainKeyword(name) && !isRepeat && name != "window" && !ReNameHelper.GlobalScriptModule().Exists(m => string.Compare(m, name, StringComparison.OrdinalIgnoreCase) == 0))
            {
                try
                {
                    List<string> nameList = new List<string>();
                    foreach (KeyValuePair<string, HMIWindow> keyValuePair in (Application.Current.MainWindow.DataContext as MainViewModel).GetOpenedWindow())
                    {
                        nameList.Add(keyValuePair.Value.Name);
                    }
                }
                catch (Exception e)
                {
                    CoreLogger.Error(e);
                }
            }
            else
            {
                MessageBox.Show(Resource.MessageBoxContent1, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Rename node.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        public void SetCaption(string name)
        {
            // Sets the displayed caption and notifies bindings. It does not go through the rename
            // path, so no file or configuration is changed.
            _caption = name;
            RaisePropertyChanged("Caption");
        }

        /// <summary>
        /// Changes after the rename.
        /// </summary>
        protected override void AfterRename()
        {
            // A failed Save calls ReCaption before the base rename handling runs.
            if (!Save())
            {
                ReCaption();
            }
            base.AfterRename();
            // Open documents in the docking manager are matched by name. That name is NodePath
            // with backslashes replaced by underscores, for example "Web\\Main" becomes
            // "Web_Main". Only an open window is told its new name, and this is done on the
            // control's dispatcher.
            if (((Application.Current.MainWindow.DataContext as MainViewModel).DockingManager.Children).Cast<System.Windows.Controls.ContentControl>().ToList().Where(element => element.Name == NodePath.Replace('\\', '_')).Any())
            {
                if (_webDesignControl != null)
                {
                    _webDesignControl.Dispatcher.Invoke(new Action(() =>
                    {
                        this._webDesignControl.ViewModel.CommandProxy.ChangeWindowName(this.Caption);
                    }));
                }
            }
        }

        /// <summary>
        /// The save.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool Save()
        {
            try
            {
                // Old paths come from OldNodePath and OldCaption, new paths from the parent's
                // NodePath and the current Caption. The file paths add ProjectDirectory and
                // ".json".
                string oldPath = Path.Combine(_webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory, OldNodePath);          // Window old path.
                string oldAppletPath = Path.Combine(this.Parent.NodePath, OldCaption);                                          // Window old name applet.      
                string newAppletPath = Path.Combine(this.Parent.NodePath, Caption);                                             // Window new name applet.
                string newPath = Path.Combine(_webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory, newAppletPath);        // Window new path;
                string oldPath1 = oldPath + ".json";
                string newPath1 = newPath + ".json";
                string oldName = OldNodePath.Replace('\\', '_');
                // flag tells whether the window is open as a document. If it is not, the file is
                // loaded into a fresh design control so ReplaceName can edit its contents, and a
                // load failure stops the rename before any file is touched.
                bool flag = ((Application.Current.MainWindow.DataContext as MainViewModel).DockingManager.Children).Cast<System.Windows.Controls.ContentControl>().ToList().Where(element => element.Name == oldName).Any();
                if (!flag)
                {
                    _webDesignControl = new WEBHMIDesignControl();
                    if (!_webDesignControl.LoadWindow(_webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory, oldPath1))
                    {
                        _webDesignControl.Close();
                        _webDesignControl = null;
                        MessageBox.Show(Resource.MessageBoxContent7);
                        return false;
                    }
                }
                #region rename task

                // An existing file at the new path is deleted first so that File.Move can succeed.
                // A case-only rename, such as Main to MAIN, gives paths that are equal ignoring
                // case, so nothing is deleted and the move only changes the case.
                if (File.Exists(newPath1) && 0 != string.Compare(newPath1, oldPath1, StringComparison.OrdinalIgnoreCase))
                {
                    File.Delete(newPath1);
                }
                File.Move(oldPath1, newPath1);
                if (_webDesignControl != null)
                {
                    _webDesignControl.Name = Caption;
                    _webDesignControl.FilePath = newPath1;
                    _webDesignControl.NodePath = newAppletPath;
                    // When ReplaceName fails, the file is moved back to the old path and Save
                    // returns false. The control keeps the new name, file path and node path it
                    // was just given.
                    if (!_webDesignControl.ReplaceName(OldCaption, Caption))
                    {
                        if (File.Exists(oldPath1) && 0 != string.Compare(oldPath1, newPath1, StringComparison.OrdinalIgnoreCase))
                        {
                            File.Delete(oldPath1);
                        }
                        File.Move(newPath1, oldPath1);
                        return false;
                    }
                }
                // When the configuration update fails, the file move and the control's names are
                // undone. For a window that is not open, the moved file is first reloaded into a
                // new control. A failed reload returns false at once, leaving the file at the new
                // path.
                if (!SaveReNameNodesToApplet(oldAppletPath, newAppletPath))
                {
                    if (!flag)
                    {
                        _webDesignControl = new WEBHMIDesignControl();
                        if (!_webDesignControl.LoadWindow(_webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory, newPath1))
                        {
                            _webDesignControl.Close();
                            _webDesignControl = null;
                            return false;
                        }
                    }
                    if (File.Exists(oldPath1) && 0 != string.Compare(oldPath1, newPath1, StringComparison.OrdinalIgnoreCase))
                    {
                        File.Delete(oldPath1);
                    }
                    File.Move(newPath1, oldPath1);
                    if (_webDesignControl != null)
                    {
                        _webDesignControl.Name = this.OldCaption;
                        _webDesignControl.FilePath = oldPath1;
                        _webDesignControl.NodePath = oldAppletPath;
                        _webDesignControl.ReplaceName(this.Caption, this.OldCaption);
                    }

                    return false;
                }

                // Project.json paths are built from the parent group's applet path, not from
                // NodePath.
                string oldWebAppletPath = Path.Combine((this.Parent as WebWindowGroupNode).WebAppletNdoePath, OldCaption);
                string newWebAppletPath = Path.Combine((this.Parent as WebWindowGroupNode).WebAppletNdoePath, Caption);
                if(!this.SaveReNameNodesToWebApplet(oldWebAppletPath, newWebAppletPath))
                {
                    // The file and configuration already carry the new name, so the node keeps it.
                    _webAppletNodePath = newWebAppletPath;
                }
                #endregion

                return true;
            }
            catch (Exception e)
            {
                // Any exception is logged and treated as a failed save, so AfterRename calls
                // ReCaption. File moves already done are not reversed here.
                CoreLogger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Renames one page in the applet configuration while keeping its place in GraphicPages and
        /// in StartPages. An unchanged path returns false, which makes Save undo the file move. The
        /// result is true only when an IProject instance exists and SaveProjectConfiguration does
        /// not throw.
        /// </summary>
        public bool SaveReNameNodesToApplet(string oldNodePath, string newNodePath)
        {
            if (string.Equals(oldNodePath, newNodePath))
            {
                return false;
            }
            // The page name is the last path segment without its extension.
            string oldName = Path.GetFileNameWithoutExtension(oldNodePath);
            string newName = Path.GetFileNameWithoutExtension(newNodePath);
            bool isSuccess = false;
            int index = 0;
            // The index is the position of the first page named oldName, or the list length if
            // there is none. In that case GetHMIPage finds nothing and the list is left unchanged.
            foreach (WebHMIPage itm in _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.ToList())
            {
                if (itm.Name == oldName)
                {
                    break;
                }
                index++;
            }
            WebHMIPage page = _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.GetHMIPage(oldName);
            if (page != null)
            {
                // Inserting before removing keeps the position. Example: for [A, B, C] with B
                // renamed to D, index 1 gives [A, D, B, C] and then [A, D, C].
                _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Insert(index, newName, newNodePath + ".json");
                _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Remove(oldName);
            }
            int sindex = 0;
            // StartPages gets the same insert-then-remove treatment, so a renamed start page keeps
            // its position.
            foreach (WebHMIPage itm in _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.ToList())
            {
                if (itm.Name == oldName)
                {
                    break;
                }
                sindex++;
            }
            WebHMIPage spage = _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.GetHMIPage(oldName);
            if (spage != null)
            {
                _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Insert(sindex, newName, newNodePath + ".json");
                _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Remove(oldName);
            }
            IProject _iProject = ProjectConfigManager.GetInstance<IProject>();
            if (_iProject != null)
            {
                try
                {
                    _iProject.SaveProjectConfiguration();
                    isSuccess = true;
                }
                catch
                {
                    isSuccess = false;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Applies the same rename to WebGraphicPages/Project.json, with the same
        /// insert-then-remove step on its GraphicPages and StartPages lists. It returns true, and
        /// stores the new applet path, only when the file exists and was written. A missing file or
        /// equal paths return false.
        /// </summary>
        public bool SaveReNameNodesToWebApplet(string oldAppletNodePath, string newAppletNodePath)
        {
            if (string.Equals(oldAppletNodePath, newAppletNodePath))
            {
                return false;
            }
            string oldName = Path.GetFileNameWithoutExtension(oldAppletNodePath);
            string newName = Path.GetFileNameWithoutExtension(newAppletNodePath);
            string jsonProjectPath = Path.Combine(DIAView.Common.Project.ProjectConfigManager.GetInstance<DIAView.Common.Interface.IProject>().GetProjectDirectory(), "WebGraphicPages", "Project.json");
            bool flag = false;
            if (File.Exists(jsonProjectPath))
            {
                WebProjectJson json = JsonConvert.DeserializeObject<WebProjectJson>(File.ReadAllText(jsonProjectPath));
                int index = 0;
                // Each loop changes its list and then breaks at once, so the enumerator is not
                // advanced after the change.
                foreach(WebGraphicPages p in json.GraphicPages)
                {
                    if(p.Name == oldName)
                    {
                        json.GraphicPages.Insert(index, new WebGraphicPages(newName, newAppletNodePath + ".json"));
                        json.GraphicPages.Remove(p);
                        break;
                    }
                    index++;
                }

                int sindex = 0;
                // StartPages in Project.json holds names only, not paths.
                foreach (string s in json.StartPages)
                {
                    if (s == oldName)
                    {
                        json.StartPages.Insert(sindex, newName);
                        json.StartPages.Remove(s);
                        break;
                    }
                    sindex++;
                }
                string listlog = JsonConvert.SerializeObject(json);
                if (!string.IsNullOrEmpty(listlog))
                {
                    try
                    {
                        File.WriteAllText(jsonProjectPath, listlog, Encoding.UTF8);
                        _webAppletNodePath = newAppletNodePath;
                        flag = true;
                    }
                    catch
                    {
                        flag = false;
                    }
                }
            }
            return flag;
        }

        #endregion

        #region node action

        /// <summary>
        /// Copy node.
        /// </summary>
        public override void Copy()
        {
            // The shared copy state records that a web window was copied, after the base copy has
            // run.
            base.Copy();
            CopyStateClass.Instance.WebWindowCopyState = true;
        }

        /// <summary>
        /// The delete.删除一个节点
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.返回bool值
        /// </returns>
        public override bool Delete()
        {
            // Cleanup runs only when base.Delete succeeds. Any exception during cleanup is shown
            // in a message box, and the method still returns true.
            if (base.Delete())
            {
                try
                {
                    // The window file path here starts from IProject.GetProjectDirectory, not from
                    // the applet's ProjectDirectory.
                    string projectFilePath = ProjectConfigManager.GetInstance<IProject>().GetProjectDirectory();
                    string windowFilePath = Path.Combine(projectFilePath, NodePath + ".json"); //拼接路径
                    File.Delete(windowFilePath); //删除文件
                    string name = Path.GetFileNameWithoutExtension(windowFilePath);
                    _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.Remove(name);
                    _webHmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.Remove(name);
                    IProject _iProject = ProjectConfigManager.GetInstance<IProject>();
                    if (_iProject != null) { _iProject.SaveProjectConfiguration(); }
                    string appletJsonPath = Path.Combine(projectFilePath, "WebGraphicPages", "Project.json");
                    if (File.Exists(appletJsonPath))
                    {
                        WebProjectJson json = JsonConvert.DeserializeObject<WebProjectJson>(File.ReadAllText(appletJsonPath));
                        // Removes the first GraphicPages entry and the first StartPages name that
                        // match the deleted window's name. If nothing matches, Find returns null
                        // and that list is left as it was.
                        json.GraphicPages.Remove(json.GraphicPages.Find(o => o.Name == name));
                        json.StartPages.Remove(json.StartPages.Find(o => o == name));
                        string listlog = JsonConvert.SerializeObject(json);
                        if (!string.IsNullOrEmpty(listlog)) { File.WriteAllText(appletJsonPath, listlog, Encoding.UTF8); }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                }
                return true;
            }
            else
                return false;
        }

        #endregion

        #region dispose

        /// <summary>
        /// The dispose.
        /// </summary>
        public override void Dispose()
        {
            // The base node is disposed first. The design control is then closed and released.
            base.Dispose();
            if (this._webDesignControl != null)
            {
                this._webDesignControl.Close();
                this._webDesignControl = null;
            }
        }

        #endregion
    }

}
