/*
 * Keeps the IDE's document tabs and solution explorer tree in step with each other and with the
 * project files on disk. Several helpers scan the open tabs for a given kind of designer. The
 * navigation methods walk the tree by caption to open a page and select an item in it. The
 * tree-node handlers react to renames, pastes, path changes, deletes and adds by checking cross
 * references, copying backing files, and renaming, closing or creating tabs. Each tab's Name is
 * built from its node path by one rule: '\\' and '.' become '_', and anything other than a CJK
 * ideograph, digit, ASCII letter or '_' is dropped. NodeBaseOnNodeAdded, NodeBaseOnNodePathChanged
 * and NodeBaseOnNodeDeleting must apply that same rule to find a tab again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Xaml;
using Delta.Windows.ControlCommon;
using Delta.Windows.Tools;
using Delta.Windows.Tools.Controls;
using DIAView.Common;
using DIAView.Common.BusyWindow;
using DIAView.Common.Helpers;
using DIAView.IO.FrameUI.View;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Core.HMI.Core.CustomType;
using LantaDex.HMI.Designer.View;
using LantaDex.HMI.Designer.ViewModel;
using LantaDex.HMI.ExtendPropertyEditor.ViewModel.Event;
using LantaDex.HMI.WebDesigner.View;
using DiaView.HMIBrowseControl;
using DiaView.MainFrame.Interface;
using DiaView.PropertyGrid.Events;
using LantaDex.ReportComponent;
using LantaDex.RTDB.Config.HistGroupsStorage.View;
using LantaDex.RTDB.Config.StartPage.View;
using LantaDex.RTDB.Config.Variable.View;
using DVStudio.Resources;
using DVStudio.View;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIFaceplate;
using SCADA.HMI.Windows.HMIGroups;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HMI;
using SCADA.RTDB.Model.Report;
using SCADA.RTDB.Model.WebHMI;

namespace DVStudio.ViewModel
{
    public partial class MainViewModel : NotificationObject
    {
        #region FaceplateGroup

        /// <summary>
        /// 获取一打开的所有图框
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, HMIFaceplateTemplate> GetOpenedFaceplates()
        {
            // Keys are compared ignoring case, so two faceplate tabs whose paths differ only in
            // case count as one entry.
            Dictionary<string, HMIFaceplateTemplate> dictionary = new Dictionary<string, HMIFaceplateTemplate>(StringComparer.OrdinalIgnoreCase);
            // Only tabs whose content is a faceplate designer are kept; the start page and all
            // other tab kinds are skipped.
            IEnumerable<HMIFaceplateDesignControl> faceplateDesignControlList = GetAllOpenPagesExceptStartPage().Select(contentControl => contentControl.Content).OfType<HMIFaceplateDesignControl>();
            foreach (var faceplateDesignControl in faceplateDesignControlList)
            {
                // When two tabs share a path, the first one in tab order wins and the later ones
                // are ignored.
                if (!dictionary.ContainsKey(faceplateDesignControl.SaveXamlPath))
                {
                    dictionary.Add(faceplateDesignControl.SaveXamlPath, faceplateDesignControl.Faceplate);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 获取已打开的所有Web画面
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, Dictionary<string, object>> GetOpenedWebWindow()
        {
            // Unlike the faceplate lookup, these keys use the default comparer, so paths that
            // differ only in case give separate entries.
            Dictionary<string, Dictionary<string, object>> dictionary = new Dictionary<string, Dictionary<string, object>>();

            IEnumerable<WEBHMIDesignControl> designControlList = GetAllOpenPagesExceptStartPage().Select(contentControl => contentControl.Content).OfType<WEBHMIDesignControl>();
            foreach (var webDesignControl in designControlList)
            {
                if (!dictionary.ContainsKey(webDesignControl.FilePath))
                {
                    // The cast requires GetWebWindowObj to return a Dictionary<string, object>;
                    // any other type throws InvalidCastException out of this method.
                    dictionary.Add(webDesignControl.FilePath, (Dictionary<string, object>)webDesignControl.ViewModel.GetWebWindowObj());
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 刷新监控的web界面
        /// </summary>
        /// <param name="filePath"></param>
        /// <param name="jSData"></param>
        internal void ReFreshWebWindow(string filePath, string jSData)
        {

            IEnumerable<WEBHMIDesignControl> designControlList = GetAllOpenPagesExceptStartPage().Select(contentControl => contentControl.Content).OfType<WEBHMIDesignControl>();
            foreach (var webDesignControl in designControlList)
            {
                // This is an exact, case-sensitive match. Only the first matching tab is
                // refreshed, and when no tab matches the call does nothing.
                if (webDesignControl.FilePath == filePath)
                {
                    webDesignControl.ViewModel.RefreshWebData(jSData);
                    return;
                }
            }
        }

        /// <summary>
        /// Returns every open report tab in tab order. The list is empty when no report is open.
        /// </summary>
        public List<DiaViewMainControl> GetOpenedReportControl()
        {
            List<DiaViewMainControl> diaViewMainControlList = new List<DiaViewMainControl>();
            IEnumerable<DiaViewMainControl> ddddd = GetAllOpenPagesExceptStartPage().Select(contentControl => contentControl.Content).OfType<DiaViewMainControl>();
            foreach (var webDesignControl in ddddd)
            {
                diaViewMainControlList.Add(webDesignControl);
            }
            return diaViewMainControlList;
        }

        /// <summary>
        /// Returns the faceplate group from the first root model's children, or null. An empty
        /// Models list or a missing group throws inside the try; the error is logged and null is
        /// returned.
        /// </summary>
        public FaceplateGroupNode GetFaceplateGroupNode()
        {
            try
            {
                SolutionExplorerViewModel solutionExplorerViewModel = this._solutionExplorerView.DataContext as SolutionExplorerViewModel;
                if (solutionExplorerViewModel != null)
                {
                    // First throws InvalidOperationException when no child is a
                    // FaceplateGroupNode; the catch below turns that into a logged null.
                    var childNode = solutionExplorerViewModel.Models[0].Children.First(it => it is FaceplateGroupNode);
                    if (childNode != null)
                    {
                        if (childNode is FaceplateGroupNode)
                            return (FaceplateGroupNode)childNode;
                    }
                }
                return null;
            }
            catch (Exception e)
            {
                CoreLogger.Error(e);
                return null;
            }
        }
        #endregion


        /// <summary>
        /// 跳转到对应的HMI节点
        /// </summary>
        /// <param name="windowNodePath"></param>  
        /// <param name="namePath"></param>
        public void JumpHMIPage(string windowNodePath, string namePath)
        {
            if (windowNodePath==null)
            {
                return;
            }
            try
            {
                SolutionExplorerViewModel solutionExplorerViewModel = this._solutionExplorerView.DataContext as SolutionExplorerViewModel;
                if (solutionExplorerViewModel != null)
                {
                    var childNode = solutionExplorerViewModel.Models[0].Children.First(it => it is WindowGroupNode);
                    // Example: with project directory P, "P\\Sub\\Main.xaml" becomes "Sub\\Main",
                    // and its segments are then matched as captions one level at a time.
                    string tempPath = windowNodePath.Replace(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory + "\\", "").Trim().Replace(".xaml", "").Trim();
                    var nameArray = tempPath.Split('\\');
                    // Each segment is looked up among the current node's children. A matching
                    // group becomes the new current node. Any other matching node is opened
                    // through the double-click handler, and the walk stays at the same level. A
                    // segment with no match is skipped without descending.
                    for (int i = 0; i < nameArray.Length; i++)
                    {
                        if (childNode.Children != null)
                        {
                            var list = childNode.Children.ToList();
                            var node = list.Find(o => o.Caption == nameArray[i]);
                            if (node != null)
                            {
                                if (node is WindowGroupNode)
                                {
                                    childNode = node;
                                }
                                else
                                {
                                    var windowNode = node as WindowNode;
                                    this.SolutionExplorerViewObjectOnNodeDoubleClick(windowNode);
                                }
                            }
                        }
                    }
                    // Only null stops here. An empty namePath still goes on to the selection call,
                    // whereas JumpIODockControl stops on empty as well.
                    if (namePath==null)
                    {
                        return;
                    }
                    // The selection is made in whatever DesignControl refers to once the walk has
                    // finished.
                    if (DesignControl != null)
                    {
                        DesignControl.SelectElementNamePath(namePath);
                        DesignControl.ScrollToElement();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so a failed jump can leave pages already opened
                // by the walk.
                CoreLogger.Error(ex);
            }

        }

        /// <summary>
        /// 跳转到对应的Io树节点
        /// </summary>
        /// <param name="ioNodePath"></param>  
        /// <param name="namePath"></param>
        public void JumpIODockControl(string ioNodePath, string namePath)
        {
            if (ioNodePath==null)
            {
                return;
            }
            try
            {
                SolutionExplorerViewModel solutionExplorerViewModel = this._solutionExplorerView.DataContext as SolutionExplorerViewModel;
                if (solutionExplorerViewModel != null)
                {
                    // The walk starts at the first child of the first root model, whatever its
                    // type, and the path keeps its extension.
                    var childNode = solutionExplorerViewModel.Models[0].Children[0];
                    string tempPath = ioNodePath.Replace(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory + "\\", "").Trim();
                    var nameArray = tempPath.Split('\\');
                    for (int i = 0; i < nameArray.Length; i++)
                    {
                        if (childNode.Children != null)
                        {
                            // Same walk as in JumpHMIPage: only WindowGroupNode matches are
                            // descended into, and any other match is opened as a document.
                            var list = childNode.Children.ToList();
                            var node = list.Find(o => o.Caption == nameArray[i]);
                            if (node != null)
                            {
                                if (node is WindowGroupNode)
                                {
                                    childNode = node;
                                }
                                else
                                {
                                    var node1 = node as NodeBase;
                                    this.SolutionExplorerViewObjectOnNodeDoubleClick(node1);
                                }
                            }
                        }
                    }
                    if (string.IsNullOrEmpty(namePath))
                    {
                        return;
                    }
                    // The row is selected only if the current tab, as tracked in
                    // _currentcontentControl, hosts an IODeviceView.
                    if (this._currentcontentControl != null)
                    {
                        IODeviceView view = this._currentcontentControl.Content as IODeviceView;
                        if (view != null)
                        {
                            view.SelectDataGridToline(namePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex);
            }

        }

        /// <summary>
        /// 查询被引用的变量(分组)对象列表
        /// </summary>
        public LantaDex.RTDB.Config.Variable.ViewModel.CrossRefVariableList CrossRefListView
        {
            // NodeBaseOnBeforeCaptionChanged fills this only when a nested variable group rename
            // is accepted and the query reports a same-named group at the last level; otherwise it
            // is reset to null.
            get { return crossRefListView; }
            set { crossRefListView = value; }
        }

        /// <summary>
        /// 查询被历史变量引用的变量(分组)对象列表
        /// </summary>
        public LantaDex.RTDB.Config.HistGroupsStorage.ViewModel.CrossRefHistStorgeVariableList CrossRefHistListView
        {
            // NodeBaseOnBeforeCaptionChanged fills this when a history storage group rename is
            // accepted, and sets it to null when the rename is refused.
            get { return crossRefHistListView; }
            set { crossRefHistListView = value; }
        }

        #region 节点事件

        /// <summary>
        /// Called before a node's caption changes; setting eventArgs.Cancel to true vetoes the
        /// rename. Renaming the root node (no parent) closes every open document, passing Yes as
        /// the answer, and leaves the rename allowed.
        /// </summary>
        private void NodeBaseOnBeforeCaptionChanged(string newName, NodeBase node, CancelEventArgs eventArgs)
        {
            if (node.Parent == null)
            {
                this.CloseAllDocument(MessageBoxResult.Yes);
                return;
            }
            // Only variable groups nested inside another variable group go through the
            // cross-reference query. Top-level groups and empty new names pass without a check.
            if (node is VariableGroupNode && !string.IsNullOrEmpty(newName))
            {
                var variableGroupNode = node as VariableGroupNode;
                if (variableGroupNode.Parent is VariableGroupNode)
                {
                    crossRefListView = new LantaDex.RTDB.Config.Variable.ViewModel.CrossRefVariableList(variableGroupNode.VariableGroupModel);
                    bool lastLevelGroupAreadyHasSameName = false;
                    // The query reports through the ref flag whether a group with the same name
                    // already exists at the last level. The rename is cancelled when the query
                    // returns false.
                    eventArgs.Cancel = !crossRefListView.QueryRenameVariableGroup(newName, ref lastLevelGroupAreadyHasSameName);
                    if (eventArgs.Cancel || !lastLevelGroupAreadyHasSameName)
                        crossRefListView = null;
                }
                return;
            }

            // History storage groups are checked by their own cross-reference list. An empty new
            // name is not checked and is allowed.
            if (node is HistStorageGroupNode && !string.IsNullOrEmpty(newName))
            {
                var histStorgeGroupNode = node as HistStorageGroupNode;
                crossRefHistListView = new LantaDex.RTDB.Config.HistGroupsStorage.ViewModel.CrossRefHistStorgeVariableList(histStorgeGroupNode._histStorageGroup);
                eventArgs.Cancel = !crossRefHistListView.QueryRenameVariableGroup(newName);
                if(eventArgs.Cancel)
                    crossRefHistListView = null;
                return;
            }
        }

        /// <summary>
        /// Copies the pasted node's backing file from the old to the new relative path under the
        /// matching applet's project directory, overwriting any existing target. Nothing is copied
        /// when there is no current project, when the applet is missing or of another type, or when
        /// the source file is absent.
        /// </summary>
        private void NodeBaseOnNodePasted(string oldNodePath, string newNodePath, NodeBase node)
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project == null)
            {
                return;
            }
            if (node is WindowNode)
            {
                var hmiApplet = project.ServerApplets["HMI"] as SCADA.RTDB.Model.HMI.HMIApplet;
                if (hmiApplet == null)
                {
                    return;
                }
                // Path.Combine returns the second argument unchanged if it is rooted, so node
                // paths are expected to be relative here.
                string orginPath = Path.Combine(hmiApplet.HmiAppletConfiguration.ProjectDirectory, oldNodePath);
                string targetPath = Path.Combine(hmiApplet.HmiAppletConfiguration.ProjectDirectory, newNodePath);
                if (File.Exists(orginPath + ".xaml"))
                {
                    string sourceName = orginPath + ".xaml";
                    string desName = targetPath + ".xaml";
                    File.Copy(sourceName,desName,true);
                }
            }
            else if (node is WebWindowNode)
            {
                var webHmiApplet = project.ServerApplets["WebHMI"] as SCADA.RTDB.Model.WebHMI.WebHMIApplet;
                if (webHmiApplet == null)
                {
                    return;
                }
                string orginPath = Path.Combine(webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory, oldNodePath);
                string targetPath = Path.Combine(webHmiApplet.WebHmiAppletConfiguration.ProjectDirectory, newNodePath);
                if (File.Exists(orginPath + ".json"))
                {
                    string sourceName = orginPath + ".json";
                    string desName = targetPath + ".json";
                    File.Copy(sourceName, desName, true);
                }
            }
            else if (node is ReportNode)
            {
                var webHmiApplet = project.ServerApplets["Report"] as SCADA.RTDB.Model.Report.ReportApplet;
                if (webHmiApplet == null)
                {
                    return;
                }
                string orginPath = Path.Combine(webHmiApplet.HmiReportConfiguration.ProjectDirectory, oldNodePath);
                string targetPath = Path.Combine(webHmiApplet.HmiReportConfiguration.ProjectDirectory, newNodePath);
                // A report has two files. The .xls copy is done whenever the .stl exists, so a
                // missing .xls makes File.Copy throw.
                if (File.Exists(orginPath + ".stl"))
                {
                    string sourceName = orginPath + ".stl";
                    string desName = targetPath + ".stl";
                    File.Copy(sourceName, desName, true);

                    sourceName = orginPath + ".xls";
                    desName = targetPath + ".xls";
                    File.Copy(sourceName, desName, true);
                }

            }
        }

        /// <summary>
        /// Keeps an open tab in step with a renamed node. The node can be null when this is called
        /// from the property grid; then the project-node branch is skipped and only the tab is
        /// renamed.
        /// </summary>
        private void NodeBaseOnNodePathChanged(string oldNodePath, string newNodePath, NodeBase node, bool captionChanged, bool isEvent)
        {
            if (ProjectManager.CreateInstance().CurrentProject == null)
            {
                return;
            }
            // Renaming the project itself updates the start page's project list, then rebuilds
            // NodePath as the project file's directory plus its file name without extension.
            if (node is ProjectNode && File.Exists(newNodePath + ".project"))
            {
                StartPageObj.ReNameProject(oldNodePath + ".project", newNodePath + ".project");

                node.NodePath = Path.Combine(Path.GetDirectoryName(ProjectManager.CreateInstance().ProjectPath), Path.GetFileNameWithoutExtension(ProjectManager.CreateInstance().ProjectPath));
                return;
            }
            // The tab is found by the Name that NodeBaseOnNodeAdded gave it. Example:
            // "GraphicPages\\My Page.xaml" becomes "GraphicPages_My_Page_xaml" and then
            // "GraphicPages_MyPage_xaml".
            string oldName = oldNodePath.Replace('\\', '_').Replace('.', '_');
            oldName = Regex.Replace(oldName, "[^\\u4e00-\\u9fa5\\da-zA-Z_]", string.Empty);
            var convertingContorls = _dockingManager.Children.Cast<ContentControl>().Where(element => element.Name == oldName).ToList();
            var bl = convertingContorls.Any();
            var pathArray = newNodePath.Split('\\');
            var caption = pathArray[pathArray.Length - 1];
            // Only the first matching tab is renamed. Its header becomes the last path segment, so
            // new path "GraphicPages\\Main2" gives the header "Main2".
            if (bl)
            {
                var s = newNodePath.Replace('\\', '_').Replace('.', '_');
                var newName = Regex.Replace(s, "[^\\u4e00-\\u9fa5\\da-zA-Z_]", string.Empty);
                convertingContorls[0].Name = newName;
                DockingManager.SetHeader(convertingContorls[0], caption);
            }
        }

        /// <summary>
        /// Adds the number of all descendants to counter, not counting parent. Example: two
        /// children, one of which has three children, adds 5. The ToList snapshot lets the loop
        /// finish even if Children changes during the walk.
        /// </summary>
        private void GetChildrenCount(ITreeNode parent, ref int counter)
        {
            foreach (var child in parent.Children.ToList())
            {
                counter++;
                GetChildrenCount(child, ref counter);
            }
        }

        /// <summary>
        /// Called before a node is deleted. Unless NodeBase.IsDelectAll is set, IsDev may ask the
        /// user and may cancel the delete. The tabs of all descendants and of the node itself are
        /// then closed, each found by the path-derived Name.
        /// </summary>
        private void NodeBaseOnNodeDeleting(NodeBase sender, CancelEventArgs e)
        {
            if (!NodeBase.IsDelectAll)
            {
                if (IsDev(sender,e))
                {
                    return;
                }
                
            }

            var datas = new List<ITreeNode>();
            GetChildren(sender, ref datas);
            var newNodePath = string.Empty;
            // Descendant tabs are closed before the node's own tab, and paths that reduce to an
            // empty name are skipped.
            foreach (var nodeBase in datas)
            {
                newNodePath = nodeBase.NodePath.Replace('\\', '_').Replace('.', '_');
                newNodePath = Regex.Replace(newNodePath, "[^\\u4e00-\\u9fa5\\da-zA-Z_]", string.Empty);
                if (!string.IsNullOrEmpty(newNodePath))
                {
                    RemoveDockingManagerTab(newNodePath);
                }
            }
            newNodePath = sender.NodePath.Replace('\\', '_').Replace('.', '_');
            newNodePath = Regex.Replace(newNodePath, "[^\\u4e00-\\u9fa5\\da-zA-Z_]", string.Empty);
            if (!string.IsNullOrEmpty(newNodePath))
            {
                RemoveDockingManagerTab(newNodePath);
            }
        }

        /// <summary>
        /// 删除前校验并提示，返回是否取消删除；设备节点不弹删除提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <returns></returns>
        private bool IsDev(NodeBase sender, CancelEventArgs e)
        {
            // Returns true when the delete is cancelled, and also sets e.Cancel. An IoDeviceNode
            // not modified from the tree is allowed at once with Cancel cleared, before the
            // deletable check runs.
            if (sender is IoDeviceNode && !(sender as IoDeviceNode).ModifyFromTree)
            {
                e.Cancel = false;
                return false;
            }
            // Nodes marked not deletable are refused without any prompt.
            if (!sender.IsDeletable)
            {
                e.Cancel = true;
                return true;
            }
            if (sender is IoDeviceNode)//设备修改从树型来，不弹删除提示
            {
                return false;
            }
            // The descendant count only chooses whether the extra NodeBaseStr1 text is added, and
            // it is added whenever count is above zero. History variable groups get their own
            // fixed message instead.
            int count = 0;
            GetChildrenCount(sender, ref count);
            string message1 = string.Empty;
            if (sender is HistoryVariableGroupNode)
            {
                message1 = Resource.HistoryVariableNodeStr1;
            }
            else
            {
                var message = count > 0 ? Resource.NodeBaseStr1 : string.Empty;
                message1 = Resource.NodeBaseStr2 + sender.Caption + message + "?";
            }
            // The busy indicator is closed before the modal confirmation dialog is shown. Any
            // answer other than Yes cancels.
            BusyIndicator.CloseBusyIndicator();
            var deleteRes = DIAViewMessageBoxHelper.ShowAlarmMessageBoxDialog(message1, Resource.DeleteInfo);
            if (deleteRes != System.Windows.MessageBoxResult.Yes)
            {
                e.Cancel = true;
            }

            // The cross-reference checks below each run only while the delete is still allowed, so
            // a refusal from one of them skips the ones after it.
            if (sender is VariableGroupNode && !e.Cancel)
            {
                // For variable groups the busy indicator is shown again while the cross-reference
                // list is built and queried.
                BusyIndicator.ShowBusyIndicator();
                var variableGroupNode = sender as VariableGroupNode;
                LantaDex.RTDB.Config.Variable.ViewModel.CrossRefVariableList crossRefListView = null;
                { crossRefListView = new LantaDex.RTDB.Config.Variable.ViewModel.CrossRefVariableList(variableGroupNode.VariableGroupModel); }
                e.Cancel = !crossRefListView.QueryDeleteVariableGroup();
            }

            if (sender is ScriptModuleNode && !e.Cancel)
            {
                var scriptModuleNode = sender as ScriptModuleNode;
                LantaDex.RTDB.Config.GlobalScript.ViewModel.CrossRefGlobalModule crossRefGlobalModule = new LantaDex.RTDB.Config.GlobalScript.ViewModel.CrossRefGlobalModule();
                // For script modules the delete is allowed only when the module name can be
                // removed from the global script references.
                e.Cancel = !crossRefGlobalModule.RemoveModuleName(new string[] { scriptModuleNode.ScriptModule.Name });
            }

            if (sender is HistStorageGroupNode && !e.Cancel)
            {
                var histStorgeNode = sender as HistStorageGroupNode;
                LantaDex.RTDB.Config.HistGroupsStorage.ViewModel.CrossRefHistStorgeVariableList crossRefListView = null;
                { crossRefListView = new LantaDex.RTDB.Config.HistGroupsStorage.ViewModel.CrossRefHistStorgeVariableList(histStorgeNode._histStorageGroup); }
                if (crossRefListView.GetRefObjList().Count >= 0)
                    e.Cancel = !crossRefListView.QueryDeleteVariableGroup();
            }
            if (e.Cancel)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends all descendants to nodes depth-first, each parent before its children. The
        /// method appends and never clears, so the caller passes a fresh list.
        /// </summary>
        private void GetChildren(ITreeNode parent, ref List<ITreeNode> nodes)
        {
            foreach (var child in parent.Children.ToList())
            {
                nodes.Add(child);
                GetChildren(child, ref nodes);
            }
        }

        /// <summary>
        /// Closes and removes the first tab whose Name equals name. Nothing happens when no tab
        /// matches.
        /// </summary>
        private void RemoveDockingManagerTab(string name)
        {
            var list = _dockingManager.Children.Cast<FrameworkElement>().Where(element => element.Name == name);
            // The query is made into a list once so that Any and First do not each run the filter
            // again.
            var enumerable = list as IList<FrameworkElement> ?? list.ToList();
            if (enumerable.Any())
            {
                //关闭Document后，文档没有关闭；
                ContentControl test = enumerable.First() as ContentControl;
                if (test != null)
                {
                    SaveMethodDelegate saveMethodDelegate;
                    CloseMethoDelegate closeMethodDelegate;
                    // CheckIfChanged supplies the tab's close routine, which runs before the tab
                    // is taken out of the docking manager. A tab that is not a ContentControl is
                    // removed without it.
                    MainViewModel.CheckIfChanged(test, out saveMethodDelegate, out closeMethodDelegate);
                    if (closeMethodDelegate != null)
                        closeMethodDelegate();
                }
                _dockingManager.Children.Remove(enumerable.First());
            }
        }

        /// <summary>
        /// 添加导航树节点后，根据选择树节点,绑定对应此节点的页面 
        /// </summary>
        /// <param name="node">树节点对象</param>
        internal void NodeBaseOnNodeAdded(NodeBase node)
        {
            // The tab Name is derived from NodePath by the same rule used for lookups elsewhere.
            // Example: "Reports\\Day.1" gives "Reports_Day_1".
            var largePath = Regex.Replace(node.NodePath.Replace('\\', '_').Replace('.', '_'), "[^\\u4e00-\\u9fa5\\da-zA-Z_]", string.Empty);
            // _currentcontentControl is cleared even when the node creates no view.
            _currentcontentControl = null;
            // A node whose CreateView returns null gets no tab. Otherwise a closable document tab
            // is added, with the node stored in Tag and its caption as the header.
            object view = node.CreateView();
            if (view != null)
            {
                var contentControl = new System.Windows.Controls.ContentControl
                {
                    Name = largePath,
                    Content = view,
                    Tag = node,
                };
                DockingManager.SetHeader(contentControl, node.Caption);
                DockingManager.SetState(contentControl, DockState.Document);
                DockingManager.SetCanClose(contentControl, true);
                _dockingManager.Children.Add(contentControl);
            }
        }

        #endregion

        #region 属性事件

        /// <summary>
        /// Applies a property grid edit to the selected designer element. Null args are ignored,
        /// and a false result from BeforeRedoProcessResult drops the edit.
        /// </summary>
        private void PropertyGridOnValueChanged(object sender, DiaView.PropertyGrid.Events.ValueChangedEventArgs args)
        {
            if (args == null)
                return;

            if (!this.BeforeRedoProcessResult())
            {
                return;
            }

            // Edits to the extended properties are sent to the extended property handler. Old and
            // new name are both the display name, and the values travel under the "Value" key.
            if (args.Property.Name == "ExtendProperties")
            {
                ExtendPropertyEventArgs arg = new ExtendPropertyEventArgs();
                arg.OldName = args.Property.DisplayName;
                arg.NewName = args.Property.DisplayName;
                arg.ArgsDic.Add("Value", new LantaDex.HMI.ExtendPropertyEditor.ViewModel.Event.ValueChangedEventArgs() { NewValue = args.NewValue, OldValue = args.OldValue });
                ExtendPropertyEditorViewModelOnExtendPropertyChanged(DesignControl.SelectedObject, arg);
                return;
            }
            var newValue = args.NewValue;
            var oldValue = args.OldValue;
            var newValueType = args.Property.PropertyInformation.PropertyType;
            var name = args.Property.Name;
            var selectedElement = DesignControl.SelectedObject as HMIElement;
            (DesignControl.ViewModel as HMIDesignerViewModel).HMIElementPropertyChanged(selectedElement, oldValue, newValue, name,
                newValueType);
            if (DesignControl != null && HmiBrowserObject != null)
            {
                HmiBrowserObject.Initial((DesignControl.ViewModel as HMIDesignerViewModel).DesignedPanel, DesignControl);
            }
            if (selectedElement is HMIWindow)
            {
                // Comparing the edited property's type with the runtime type of NameValue marks
                // this edit as a rename of the window; the rest of this branch only runs for a
                // real name change.
                if (newValueType == (selectedElement as HMIWindow).NameValue.GetType())
                {
                    HMIName oldValueHmiName = oldValue as HMIName;
                    HMIName newValueHmiName = newValue as HMIName;
                    if (oldValueHmiName == null || newValueHmiName == null || oldValueHmiName.Name == newValueHmiName.Name)
                    {
                        return;
                    }
                    //保存对应节点的名称相关信息；
                    var windowAbsolutePath = DesignControl.SaveXamlPath.Substring(0, DesignControl.SaveXamlPath.LastIndexOf(".xaml", StringComparison.Ordinal));
                    // SaveXamlPath must contain "GraphicPages" and a '\\' after it. Example:
                    // "C:\\P\\GraphicPages\\Sub\\Main.xaml", renamed from Main to Main2, gives
                    // directoryPath "GraphicPages\\Sub", oldNodePath "GraphicPages\\Sub\\Main" and
                    // newNodePath "GraphicPages\\Sub\\Main2".
                    var windowPath = windowAbsolutePath.Substring(windowAbsolutePath.IndexOf("GraphicPages", StringComparison.Ordinal));
                    var directoryPath = windowPath.Substring(0, windowPath.LastIndexOf('\\'));
                    string oldNodePath = Path.Combine(directoryPath, oldValueHmiName.Name);
                    string newNodePath = Path.Combine(directoryPath, newValueHmiName.Name);
                    // The tab is renamed before the tree node and the file are changed.
                    this.NodeBaseOnNodePathChanged(oldNodePath, newNodePath, null, true, false);
                    SolutionExplorerViewModel solutionExplorerViewModel = this._solutionExplorerView.DataContext as SolutionExplorerViewModel;
                    if (solutionExplorerViewModel != null)
                    {
                        var childNode = solutionExplorerViewModel.Models[0].Children.First(it => it is WindowGroupNode);
                        var nameArray = oldNodePath.Split('\\');
                        // The walk starts at index 1 because the window group node already stands
                        // for the "GraphicPages" segment. A matching non-group node gets the new
                        // NodePath and, when it is a WindowNode, the new caption.
                        for (int i = 1; i < nameArray.Length; i++)
                        {
                            if (childNode.Children != null)
                            {
                                var list = childNode.Children.ToList();
                                var node = list.Find(o => o.Caption == nameArray[i]);
                                if (node != null)
                                {
                                    if (node is WindowGroupNode)
                                    {
                                        childNode = node;
                                    }
                                    else
                                    {
                                        var windowNode = node as WindowNode;
                                        node.NodePath = newNodePath;
                                        if (windowNode != null)
                                            windowNode.SetCaption(newValueHmiName.Name);
                                    }
                                }
                            }
                        }
                    }
                    string sourceName = Path.Combine(Path.GetDirectoryName(DesignControl.SaveXamlPath), oldValueHmiName.Name + ".xaml");
                    string desName = Path.Combine(Path.GetDirectoryName(DesignControl.SaveXamlPath), newValueHmiName.Name + ".xaml");
                    // This ordinal comparison still sees a case-only rename as a change, so a pure
                    // case change also moves the file and updates the names.
                    if (string.Compare(desName,sourceName) !=0)
                    {
                        if (File.Exists(sourceName))
                        {
                            if (File.Exists(desName)&&string.Compare(desName, sourceName, true) != 0)
                            {
                                File.Delete(desName);
                            }
                            // Another file already at desName is replaced; a change of case only moves the file.
                            File.Move(sourceName, desName);
                            // After the move, the designer's name, its save path, the name paths
                            // inside the design and the project applet are updated to the new
                            // name.
                            _designControl.Name = newValueHmiName.Name;
                            _designControl.SaveXamlPath = desName;
                            _designControl.ReplaceNamePath(oldValueHmiName.Name, newValueHmiName.Name);
                            SaveNameToProjectApplet(oldValueHmiName.Name, newValueHmiName.Name);
                        }
                    }


                }
            }
            else if (selectedElement is HMIFaceplateTemplate)
            {
                HMIFaceplateTemplate hmiFaceplateTemplate = selectedElement as HMIFaceplateTemplate;
                if (newValueType == (hmiFaceplateTemplate as HMIFaceplateTemplate).NameValue.GetType())
                {
                    HMIName oldValueHmiName = oldValue as HMIName;
                    HMIName newValueHmiName = newValue as HMIName;
                    if (oldValueHmiName == null || newValueHmiName == null || oldValueHmiName.Name == newValueHmiName.Name)
                    {
                        return;
                    }
                    // Faceplate renames are handed to RenameFaceplate together with the current
                    // save path and designer, and only when the name really changes.
                    this.RenameFaceplate(DesignControl.SaveXamlPath, oldValueHmiName.Name, newValueHmiName.Name,
                        this.DesignControl);
                }
            }
            else if (selectedElement is HMIGroup)
            {
                // Selecting a group hands it to the extended property editor, so that editor shows
                // the group's extended properties.
                ExtendPropertyEditorObject.SelectedObject = selectedElement;
            }
        }

        #endregion
    }
}
