/*
 * Manages the designer's document tabs in the docking manager: opening a tab for a
 * solution-explorer node, finding its view, closing one, several or all tabs with a save prompt,
 * and tearing down the whole project. Each tab is a ContentControl whose Name is built from the
 * node path and whose Tag holds the node, and the open, find and close methods all rely on that
 * pairing. The closing paths share one pattern: CheckIfChanged yields save and close delegates per
 * tab, ShowChangedDialog asks once, saves run, then designer events are detached, controls closed,
 * nodes disposed and tabs removed. CloseProjectProcess only tears the project down after
 * CloseAllDocument succeeds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Delta.Windows.Tools.Controls;
using LantaDex.HMI.Designer.Common;
using LantaDex.HMI.Designer.View;
using LantaDex.HMI.Designer.ViewModel;
using SCADA.RTDB.Framework;
using LantaDex.RTDB.Config.Common;
using Delta.Windows.ControlCommon;
using LantaDex.HMI.ShapeLib.View;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.ExtendPropertyEditor.View;
using DiaView.HMIBrowseControl;
using System.Windows.Media;
using System.Runtime.InteropServices;
using Application = System.Windows.Application;
using System.Windows.Shapes;
using LantaDex.IOC.BB;
using DVStudio.Resources;
using PropertyGrid = DiaView.PropertyGrid.PropertyGrid;
using System.IO;
using System.Xml.Linq;
using Brushes = System.Drawing.Brushes;
using LantaDex.HMI.WebDesigner.View;
using DVStudio.View;
using DiaView.Compiler;
using System.Windows.Threading;
using System.Xml.XPath;
using ICSharpCode.SharpZipLib.Zip;
using SCADA.RTDB.Model;
using DVStudio.Properties;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using SCADA.HMI.AdvancedUIControls;
using SCADA.HMI.Windows;
using LantaDex.HMI.AnimationEditor.View;
using DIAView.ProjectProtection;
using System.Windows.Data;
using DiaView.PropertyGrid;
using DIAView.Common.Interface;
using Path = System.IO.Path;
using System.Windows.Forms;
using DIAView.Common.BusyWindow;
using System.Windows.Interop;
using DIAView.Common.Project;
using LantaDex.ReportComponent;
using System.IO.Compression;
using LantaDex.RTDB.HDA;
using BusyIndicator = DIAView.Common.BusyWindow.BusyIndicator;

namespace DVStudio.ViewModel
{
    public partial class MainViewModel : NotificationObject
    {
        /// <summary>
        /// SaveAll is called before the error check, so it happens even when errors stop the run;
        /// when the project is not set to run in the background, a false from SetStartPages also
        /// ends the run before the server starts.
        /// </summary>
        void Run()
        {
            SaveAll();

            if (CheckIfErrorExist())
            {
                return;
            }
            if (!ProjectManager.CreateInstance().CurrentProject.ProjectSetting.IsRunInbackground)
            {

                var b = SetStartPages();
                if (!b) return;
            }

            // The server is started only when the "Project" config manager implements IProject;
            // otherwise Run ends without any message.
            var projectConfigManager = ProjectConfigManager.GetInstance("Project") as IProject;
            if (projectConfigManager != null)
                StartSCADAServer(projectConfigManager.GetProjectFile());
        }

        public void SolutionExplorerViewObjectOnNodeDoubleClick(NodeBase selectedNode)
        {
            if (selectedNode == null)
            {
                return;
            }
            String id = selectedNode.NodePath.Replace('\\', '_').Replace('.', '_');
            var ObjectName = Regex.Replace(id, @"[^\u4e00-\u9fa5\da-zA-Z_]", string.Empty);
            // A view is created only when no docked child already has this name; otherwise control
            // falls through to ActivateWindow, which brings the existing tab forward.
            if (!_dockingManager.Children.Cast<FrameworkElement>().Where(element => element.Name == ObjectName).Any())
            {
                try
                {
                    // A null view returns without activating anything, while an exception is
                    // logged and execution still continues to ActivateWindow with this name.
                    var view = selectedNode.CreateView();
                    if (view != null)
                    {
                        // The Tag keeps the node so the close paths can list it in the
                        // changed-pages dialog and dispose it when the tab goes away.
                        var hmiviewContentControl = new ContentControl()
                        {
                            Name = ObjectName,
                            Content = view,
                            Tag = selectedNode
                        };
                        DockingManager.SetHeader(hmiviewContentControl, selectedNode.Caption);
                        DockingManager.SetState(hmiviewContentControl, DockState.Document);
                        DocumentContainer.SetCanClose(hmiviewContentControl, true);
                        _dockingManager.Children.Add(hmiviewContentControl);
                    }
                    else return;
                }
                catch (System.Exception exp)
                {
                    CoreLogger.Error(exp);
                }
            }
            // After activation the active tab is cached, and the toolbox pointer and designer mode
            // are reset to default, the same reset BoardOnModeChangedEvent performs.
            _dockingManager.ActivateWindow(ObjectName);
            _currentcontentControl = _dockingManager.ActiveWindow as ContentControl;
            ToolBoxControlObj.ResetPointer();
            DesignDefaultMode.DesignerEnum = ToolEnum.Default;
        }

        /// <summary>
        /// The name is derived exactly as in SolutionExplorerViewObjectOnNodeDoubleClick, and both
        /// must stay in step; this returns the content of the first matching tab, or null when the
        /// node has no open tab or the match is not a ContentControl.
        /// </summary>
        public FrameworkElement GetViewByNode(NodeBase selectedNode)
        {
            if (selectedNode == null)
            {
                return null;
            }
            String id = selectedNode.NodePath.Replace('\\', '_').Replace('.', '_');
            var ObjectName = Regex.Replace(id, @"[^\u4e00-\u9fa5\da-zA-Z_]", string.Empty);

            var elementList = _dockingManager.Children.Cast<FrameworkElement>().Where(element => element.Name == ObjectName);
            if (!elementList.Any())
            {
                return null;
            }
            var hmiviewContentControl = elementList.ToList()[0] as ContentControl;
            return hmiviewContentControl?.Content as FrameworkElement;
        }

        public List<ContentControl> GetAllOpenPagesExceptStartPage()
        {
            // Every docked child must be a ContentControl with a non-null header, or Cast and
            // ToString throw; the start page is excluded by comparing its header text with the
            // resource string.
            return _dockingManager.Children.Cast<ContentControl>().Where(element => DockingManager.GetState(element) == DockState.Document && DockingManager.GetHeader(element).ToString() != Resource.StartPageHeader.ToString()).ToList();
        }

        /// <summary>
        /// 关闭工程
        /// </summary>
        public bool CloseProjectProcess(MessageBoxResult result)
        {
            // Autosave is paused while documents close, and restarted below if the user cancels so
            // the still-open project keeps being saved.
            if (autoSaveTimer != null)
            {
                autoSaveTimer.Stop();
            }

            // The caller's result goes in as the initial answer: None makes CloseTabs prompt when
            // anything changed, Yes saves without asking, No discards.
            if (!CloseAllDocument(result))
            {
                if (autoSaveTimer != null)
                {
                    autoSaveTimer.Start();
                }

                return false;
            }
            if (SolutionExplorerViewObject != null)
            {
                var dataContext = SolutionExplorerViewObject.DataContext as SolutionExplorerViewModel;
                if (dataContext != null)
                {
                    // The first model is taken as the project node; its children are cleared and
                    // it is disposed before the explorer's models are dropped.
                    var node = dataContext.Models[0] as ProjectNode;
                    if (node != null)
                    {
                        node.Children.Clear();
                        node.Children = null;
                        node.Dispose();
                    }
                    dataContext.Models.Clear();
                    dataContext.Models = null;
                }
                SolutionExplorerViewObject.DataContext = null;
                SolutionExplorerViewObject.ClearTreeViewSelectItems();
                // Unhooking the double-click handler keeps the released explorer from opening tabs
                // against the closed project.
                SolutionExplorerViewObject.TreeNodeDoubleClicked -= SolutionExplorerViewObjectOnNodeDoubleClick;
                SolutionExplorerViewObject = null;
            }

            var pm = SCADA.RTDB.Framework.ProjectManager.CreateInstance();

            if (pm != null && pm.CurrentProject != null)
            {
                pm.CurrentProject.GetProjectId();
            }

            pm.ExitProject(result == MessageBoxResult.Yes); //true为只关闭工程文件，不保存其他信息

            ClearStaticInstance.ExcuteClear();

            if (HmiBrowserObject != null)
            {
                HmiBrowserObject.Initial(null, null);
            }
            PropertyGridBoxObject.PropertyGrid.SelectedObject = null;
            EventEditorObject.SelectedObject = null;
            AnimationEditorObject.SelectedObject = null;
            ExtendPropertyEditorObject.SelectedObject = null;

            BindingOperations.ClearBinding(PropertyGridBoxObject.PropertyGrid, PropertyGrid.SelectedObjectProperty);
            //组态软件关闭工程，动画控件没有关闭，仍保留上一个工程状态，导致再次加载时元素丢失（动画、事件）
            //ExcuteClear.DispatcherObject也保留对象引用，问题所在
            BindingOperations.ClearBinding(_ribbonMenu.ZoomRatioComboBox, System.Windows.Controls.ComboBox.TextProperty);

            // Both designer controls are closed and released, and the compiler reference is
            // dropped with them.
            if (_designControl != null)
            {
                _designControl.Close();
                _designControl = null;
            }
            _compiler = null;
            if (_webHMIDesignControl != null)
            {
                _webHMIDesignControl.Close();
                _webHMIDesignControl = null;
            }

            _errorListViewModel.Errors.Clear();

            //关闭工程删除AutoSave临时文件夹下该工程对应的自动保存文件夹     
            if (Directory.Exists(autoSaveProjectDir))
            {
                DeleteDir(autoSaveProjectDir);
            }

            // Clearing the cross-reference cache and forcing a collection releases the objects of
            // the closed project before another is loaded.
            DIAView.Common.CrossReferenceModel.CrossRefCacheHelper.GetInstance().Clear();

            GC.Collect();
            return true;
        }

        /// <summary>
        /// 关闭除目标页面外的其他页面（右键菜单）
        /// </summary>
        /// <param name="target"></param>
        public void CloseTabsCommand(object target)
        {
            // Headers are compared as objects, so by reference: every tab whose header is the very
            // object of the clicked tab stays open. None makes CloseTabs prompt if anything
            // changed.
            List<ContentControl> allOpentedWindows = this.GetAllOpenPagesExceptStartPage();
            TabItemExt tabItem = target as TabItemExt;
            if (tabItem == null) return;
            this.CloseTabs(allOpentedWindows.FindAll(o => tabItem.Header != DockingManager.GetHeader(o)), MessageBoxResult.None);
        }

        /// <summary>
        /// Returns false only when the dialog is cancelled, in which case no tab is saved or
        /// closed; otherwise every listed tab is closed whatever the answer.
        /// </summary>
        private bool CloseTabs(List<ContentControl> contentControls, MessageBoxResult initValue)
        {
            var result = initValue;
            List<SaveMethodDelegate> changedWindowList = new List<SaveMethodDelegate>();
            List<CloseMethoDelegate> allWindowList = new List<CloseMethoDelegate>();
            List<NodeBase> changedNameList = new List<NodeBase>();
            foreach (ContentControl item in contentControls)
            {
                SaveMethodDelegate saveMethod;
                CloseMethoDelegate closeMethod;
                // A close delegate is collected for every tab, but a save delegate only for
                // changed ones; a changed tab is listed in the dialog even when it has no save
                // delegate.
                var isChanged = CheckIfChanged(item, out saveMethod, out closeMethod);
                if (closeMethod != null) allWindowList.Add(closeMethod);
                if (isChanged)
                {
                    changedNameList.Add(item.Tag as NodeBase);
                    if (saveMethod != null)
                        changedWindowList.Add(saveMethod);
                }
            }

            // The dialog appears only when at least one changed tab can be saved and the caller
            // passed None. The busy indicator is hidden so the modal dialog is usable, and shown
            // again for any answer but Cancel. Example: three tabs, two changed, user picks No:
            // nothing is saved and all three close.
            if (changedWindowList.Count > 0 && initValue == MessageBoxResult.None)
            {
                BusyIndicator.CloseBusyIndicator();
                result = this.ShowChangedDialog(changedNameList);
            }
            if (result != MessageBoxResult.Cancel && changedWindowList.Count > 0)
            {
                BusyIndicator.ShowBusyIndicator();
            }
            if (result == MessageBoxResult.Cancel)
            {
                return false;
            }

            // The start page's modify time is updated once before the save delegates run.
            if (result == MessageBoxResult.Yes)
            {
                StartPageObj.AlterModifyTime();
                foreach (SaveMethodDelegate sm in changedWindowList)
                {
                    sm();
                }
            }

            // Teardown order: detach this view model's handlers from HMI designers and close them,
            // close web designers, run each close delegate, then clear content and dispose nodes,
            // and only last remove the tabs from the docking manager.
            foreach (ContentControl cc in contentControls)
            {
                HMIElementDesigner designerControl = cc.Content as HMIElementDesigner;
                if (designerControl != null)
                {
                    designerControl.ViewModel.DesignedPanel.Children.Changed -= this.ChildrenOnChanged;
                    designerControl.AdornerLayer.ModeChangedEvent -= this.BoardOnModeChangedEvent;
                    designerControl.SelectedObjectChangedEvent -= this.BoardOnSelectedObjectChangedEvent;
                    designerControl.MouseMove -= this.newDesignControl_MouseMove;
                    designerControl.Close();
                }
            }

            foreach (ContentControl cc in contentControls)
            {
                WEBHMIDesignControl designerControl = cc.Content as WEBHMIDesignControl;
                if (designerControl != null)
                {
                    designerControl.Close();
                }
            }

            foreach (CloseMethoDelegate closeMethod in allWindowList)
            {
                closeMethod();
            }
            foreach (ContentControl cc in contentControls)
            {
                cc.Content = null;
                if (cc.Tag != null) (cc.Tag as NodeBase).Dispose();
                // The first item of the report tab is disposed on every pass of this loop,
                // whatever the closed tab holds.
                if (RibbonMenuObj.reportTab.Items.Count > 0)
                    (RibbonMenuObj.reportTab.Items[0] as ReportRibbon).Dispose();
            }
            foreach (ContentControl cc in contentControls)
            {
                this._dockingManager.Children.Remove(cc);
            }
            return true;
        }

        /// <summary>
        /// 右键“全部删除”命令的响应事件
        /// </summary>
        /// <returns></returns>
        public bool CloseAllDocument(MessageBoxResult initValue)
        {
            List<ContentControl> allOpentedWindows = this.GetAllOpenPagesExceptStartPage();
            return this.CloseTabs(allOpentedWindows, initValue);
        }

        /// <summary>
        /// Handles a single tab: returns whether it had changes, and reports the user's answer
        /// through result, where Cancel means nothing was torn down. This does not remove the tab
        /// from the docking manager.
        /// </summary>
        public bool BeforeTabCloseCheckChanged(ContentControl contentControl, out MessageBoxResult result)
        {
            SaveMethodDelegate saveMethod;
            CloseMethoDelegate closeMethod;

            var isChanged = CheckIfChanged(contentControl, out saveMethod, out closeMethod);
            BusyIndicator.CloseBusyIndicator();
            result = MessageBoxResult.None;
            // With no changes result stays None, which counts as not cancelled, so the teardown
            // below still runs.
            if (isChanged)
            {
                result = ShowChangedDialog(new[] { contentControl.Tag as NodeBase });
            }
            if (result != MessageBoxResult.Cancel) BusyIndicator.ShowBusyIndicator();
            // Yes with no save delegate saves nothing, but the tab is still torn down.
            if (result == MessageBoxResult.Yes && saveMethod != null)
            {
                StartPageObj.AlterModifyTime();
                saveMethod();

            }


            if (result != MessageBoxResult.Cancel)
            {
                // Unlike CloseTabs, this also detaches the Pasted handler and clears
                // DesignControl, and clears the property grid when the tab holds the report
                // control.
                HMIElementDesigner designerControl = contentControl.Content as HMIElementDesigner;
                if (designerControl != null)
                {
                    designerControl.ViewModel.DesignedPanel.Children.Changed -= this.ChildrenOnChanged;
                    designerControl.AdornerLayer.ModeChangedEvent -= this.BoardOnModeChangedEvent;
                    designerControl.SelectedObjectChangedEvent -= this.BoardOnSelectedObjectChangedEvent;
                    designerControl.MouseMove -= this.newDesignControl_MouseMove;
                    designerControl.ViewModel.Pasted -= this.OnElementPasged;
                    DesignControl = null;
                }

                if (contentControl.Content is LantaDex.ReportComponent.DiaViewMainControl)
                {
                    PropertyGridBoxObject.PropertyGrid.SelectedObject = null;
                }

                if (closeMethod != null)
                {
                    closeMethod();
                }
                if (contentControl.Tag != null) (contentControl.Tag as NodeBase).Dispose();
                if (RibbonMenuObj.reportTab.Items.Count > 0)
                    (RibbonMenuObj.reportTab.Items[0] as ReportRibbon).Dispose();

            }

            return isChanged;
        }

        /// <summary>
        /// Depth-first search in child order: each child is tested before its own subtree, so for a
        /// Grid holding a Border (containing a TextBlock) and then another TextBlock, the TextBlock
        /// inside the Border is returned. Returns null for a null start or when nothing matches.
        /// </summary>
        public T FindFirstVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            if (obj == null) return default(T);

            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var visual = VisualTreeHelper.GetChild(obj, i);
                var child = visual as T;
                if (child != null)
                    return (T)child;

                var childOfChild = FindFirstVisualChild<T>(visual);
                if (childOfChild != null)
                    return childOfChild;
            }
            return default(T);
        }

        /// <summary>
        /// Lists each node's path in the modal dialog, owned by the main window, and returns the
        /// button the user chose.
        /// </summary>
        private MessageBoxResult ShowChangedDialog(IEnumerable<NodeBase> nodeList)
        {
            ChangedMessageBox changedMessageBox = new ChangedMessageBox();

            foreach (NodeBase node in nodeList)
            {
                changedMessageBox.ChangedPageListBox.Items.Add(node.NodePath);
            }

            changedMessageBox.Owner = Application.Current.MainWindow;
            changedMessageBox.ShowDialog();
            return changedMessageBox.WindowResult;

        }

        /// <summary>
        /// A mode change on the designer's adorner layer resets the toolbox pointer and designer
        /// mode and releases the shape library's mouse capture.
        /// </summary>
        private void BoardOnModeChangedEvent()
        {
            ToolBoxControlObj.ResetPointer();
            DesignDefaultMode.DesignerEnum = ToolEnum.Default;
            ShapeLibObject.ReleaseMouse();
        }
    }
}
