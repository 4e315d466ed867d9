/*
 * Opens the configuration item behind a search result in the solution explorer, then selects a row
 * in the editor that opens. Each public method strips the current project directory from a file
 * path, splits the rest on backslashes and walks the tree from a fixed category node, matching
 * segments to node captions from a fixed index onward. The node reached goes to the main view
 * model's double-click handler. When a row name is given and the current content holds the
 * expected view, that view's SelectDataGridToline gets the name. No state is kept: the main
 * window's data context and the project manager are read on every call.
 */
using LantaDex.HMI.Core.Common;
using DiaView.MainFrame.Interface;
using LantaDex.RTDB.Config.Alarm.View;
using LantaDex.RTDB.Config.GlobalScript.View;
using LantaDex.RTDB.Config.HistGroupsStorage.View;
using LantaDex.RTDB.Config.Operation.View;
using LantaDex.RTDB.Config.Recipe.View;
using LantaDex.RTDB.Config.UserScripts.View;
using LantaDex.RTDB.Config.VarRecord.View;
using LantaDex.ReportComponent;
using DVStudio.ViewModel;
using DVStudio.ViewModel.ElectronicSign;
using SCADA.RTDB.Framework;
using System;
using System.Linq;
using System.Windows;

namespace DVStudio.WindowSearchAndReplace.Helper
{
    /// <summary>
    /// All jump methods share one sequence. They differ only in which category node and starting
    /// child they use, the segment index where caption matching begins, and the view type they
    /// expect once the node is open.
    /// </summary>
    public static class JumpDockControl
    {
        /// <summary>
        /// 警报跳转
        /// </summary>
        /// <param name="ioNodePath"></param>
        /// <param name="namePath"></param>
        public static void JumpAlarmDockControl(string ioNodePath, string namePath)
        {
            // Only a null path returns here before any UI lookup. An empty path goes on into the
            // walk, which then has no segments past index 1 and opens the starting group node.
            if (ioNodePath == null)
                return;
            // Any exception in the lookup is caught below and only logged, so callers never see
            // it. This includes a null main view model and First finding no matching category or
            // group node.
            try
            {
                MainViewModel mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
                SolutionExplorerViewModel solutionExplorerViewModel = mainViewModel.SolutionExplorerViewObject.DataContext as SolutionExplorerViewModel;
                // When the solution explorer's data context is not a SolutionExplorerViewModel,
                // the method does nothing. The category node is searched only among the children
                // of the first root model.
                if (solutionExplorerViewModel != null)
                {
                    //获取设备层集合
                    var modelList = solutionExplorerViewModel.Models[0].Children.First(it => it is AlarmNode);
                    //获取文件路径
                    string resultText = ioNodePath.Replace(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory + "\\", "").Trim();
                    // The project directory plus a trailing backslash is removed so the remainder
                    // starts with its first segment; without that backslash, Split would yield a
                    // leading empty entry and shift every index by one. Example: with project
                    // directory "D:\P", the path "D:\P\A\B\C\D" becomes "A\B\C\D", giving segments
                    // ["A","B","C","D"].
                    string[] stringArray = resultText.Split('\\');
                    // The walk starts at the AlarmGroupNode child of the alarm category, so
                    // segments 0 and 1 are never compared with a caption.
                    var modelframeNode = modelList.Children.First(o => o is AlarmGroupNode);
                    // Tracing the example, i=2 finds the child captioned "C" under the group node
                    // and i=3 finds "D" under "C". Each step looks only at the direct children of
                    // the previous match, so every level must match by exact caption.
                    for (int i = 2; i < stringArray.Length; i++)
                    {
                        if (modelList.Children != null)
                        {
                            // Find returns the first child with an equal caption, so when two
                            // siblings share a caption the earlier one in the children order is
                            // taken.
                            modelframeNode = modelframeNode.Children.ToList().Find(o => o.Caption == stringArray[i]);
                            // A segment with no matching child stops the walk with a null node,
                            // and the check after the loop turns that into a return without
                            // opening anything.
                            if (modelframeNode == null) break;
                        }
                    }
                    if (modelframeNode == null) return;

                    // The found node is opened through the handler the main view model uses for an
                    // explorer double-click. The row selection below relies on this having made
                    // the matching view the current content.
                    mainViewModel.SolutionExplorerViewObjectOnNodeDoubleClick(modelframeNode as NodeBase);
                    // With no row name, the jump ends once the node is open.
                    if (string.IsNullOrEmpty(namePath))
                        return;

                    if (mainViewModel.CurrentContentControl != null)
                    {
                        //跳转行
                        if (mainViewModel.CurrentContentControl.Content is AlarmView alarmView)
                        {
                            // The row is selected only when the current content is an AlarmView;
                            // any other content leaves the opened editor without a selection.
                            alarmView.SelectDataGridToline(namePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are written as warnings and swallowed.
                CoreLogger.Warn(ex);
            }
        }

        /// <summary>
        /// 脚本跳转
        /// </summary>
        /// <param name="ioNodePath"></param>
        /// <param name="namePath"></param>
        public static void JumpScriptDockControl(string ioNodePath, string namePath, string scriptType)
        {
            if (ioNodePath == null)
                return;
            try
            {
                MainViewModel mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
                SolutionExplorerViewModel solutionExplorerViewModel = mainViewModel.SolutionExplorerViewObject.DataContext as SolutionExplorerViewModel;
                if (solutionExplorerViewModel != null)
                {
                    //获取设备层集合
                    var modelList = solutionExplorerViewModel.Models[0].Children.First(it => it is UserScriptNode);
                    //获取文件路径
                    string resultText = ioNodePath.Replace(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory + "\\", "").Trim();
                    string[] stringArray = resultText.Split('\\');
                    ITreeNode modelframeNode = null;
                    // scriptType picks the starting group. "EventScriptItem" selects the event
                    // script group, "TimeScriptItem" the timer script group, and any other value,
                    // null included, the script module group. The same test later decides which
                    // view type must be current.
                    if (scriptType == "EventScriptItem")
                        modelframeNode = modelList.Children.First(o => o is EventUserScriptGroupNode);
                    else if (scriptType == "TimeScriptItem")
                        modelframeNode = modelList.Children.First(o => o is TimerUserScriptGroupNode);
                    else
                        modelframeNode = modelList.Children.First(o => o is ScriptModuleGroupNode);

                    // Matching starts at segment index 3, one level deeper than the alarm jump, so
                    // segments 0 to 2 are skipped. For ["A","B","C","D","E"], only "D" and then
                    // "E" are looked up.
                    for (int i = 3; i < stringArray.Length; i++)
                    {
                        if (modelList.Children != null)
                        {
                            modelframeNode = modelframeNode.Children.ToList().Find(o => o.Caption == stringArray[i]);
                            // A null match ends the walk, and so does matching the last segment,
                            // which leaves that node as the one to open.
                            if (modelframeNode == null || (i == stringArray.Length - 1))
                                break;
                        }
                    }
                    if (modelframeNode == null) return;

                    mainViewModel.SolutionExplorerViewObjectOnNodeDoubleClick(modelframeNode as NodeBase);
                    if (string.IsNullOrEmpty(namePath))
                        return;

                    if (mainViewModel.CurrentContentControl != null)
                    {
                        //跳转行
                        if (scriptType == "EventScriptItem")
                        {
                            if (mainViewModel.CurrentContentControl.Content is EventUserScriptView eventUserScriptView)
                            {
                                eventUserScriptView.SelectDataGridToline(namePath);
                            }
                        }
                        else if (scriptType == "TimeScriptItem")
                        {
                            if (mainViewModel.CurrentContentControl.Content is TimerUserScriptView timerUserScriptView)
                            {
                                timerUserScriptView.SelectDataGridToline(namePath);
                            }
                        }
                        else
                        {
                            if (mainViewModel.CurrentContentControl.Content is ScriptModuleView scriptModuleView)
                            {
                                scriptModuleView.SelectDataGridToline(namePath);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Warn(ex);
            }
        }

        /// <summary>
        /// 操作权限跳转
        /// </summary>
        /// <param name="ioNodePath"></param>
        /// <param name="namePath"></param>
        public static void JumpOperationDockControl(string ioNodePath, string namePath)
        {
            if (ioNodePath == null)
                return;
            try
            {
                MainViewModel mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
                SolutionExplorerViewModel solutionExplorerViewModel = mainViewModel.SolutionExplorerViewObject.DataContext as SolutionExplorerViewModel;
                if (solutionExplorerViewModel != null)
                {
                    //电子签名
                    var modelList = solutionExplorerViewModel.Models[0].Children.First(it => it is ElectronicSignNode);
                    //获取文件路径
                    string resultText = ioNodePath.Replace(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory + "\\", "").Trim();
                    string[] stringArray = resultText.Split('\\');
                    // The walk starts at the OperationGroupNode under the electronic signature
                    // category and matches captions from segment index 2 onward.
                    var modelframeNode = modelList.Children.First(o => o is OperationGroupNode);
                    for (int i = 2; i < stringArray.Length; i++)
                    {
                        if (modelList.Children != null)
                        {
                            modelframeNode = modelframeNode.Children.ToList().Find(o => o.Caption == stringArray[i]);
                            if (modelframeNode == null) break;
                        }
                    }

                    mainViewModel.SolutionExplorerViewObjectOnNodeDoubleClick(modelframeNode as NodeBase);
                    if (string.IsNullOrEmpty(namePath))
                        return;

                    if (mainViewModel.CurrentContentControl != null)
                    {
                        //跳转行
                        if (mainViewModel.CurrentContentControl.Content is OperationVariableView operationVariableView)
                        {
                            operationVariableView.SelectDataGridToline(namePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Warn(ex);
            }
        }

        /// <summary>
        /// 配方跳转
        /// </summary>
        /// <param name="ioNodePath"></param>
        /// <param name="namePath"></param>
        public static void JumpRecipeDockControl(string ioNodePath, string namePath)
        {
            if (ioNodePath == null)
                return;
            try
            {
                MainViewModel mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
                SolutionExplorerViewModel solutionExplorerViewModel = mainViewModel.SolutionExplorerViewObject.DataContext as SolutionExplorerViewModel;
                if (solutionExplorerViewModel != null)
                {
                    //获取设备层集合
                    var modelList = solutionExplorerViewModel.Models[0].Children.First(it => it is RecipeGroupNode);
                    //获取文件路径
                    string resultText = ioNodePath.Replace(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory + "\\", "").Trim();
                    string[] stringArray = resultText.Split('\\');
                    // Here the walk starts at the recipe category node itself rather than at one
                    // of its children, so segment 2 is matched against the category's direct
                    // children.
                    var modelframeNode = modelList;
                    for (int i = 2; i < stringArray.Length; i++)
                    {
                        if (modelList.Children != null)
                        {
                            modelframeNode = modelframeNode.Children.ToList().Find(o => o.Caption == stringArray[i]);
                            if (modelframeNode == null) break;
                        }
                    }
                    if (modelframeNode == null) return;

                    mainViewModel.SolutionExplorerViewObjectOnNodeDoubleClick(modelframeNode as NodeBase);
                    if (string.IsNullOrEmpty(namePath))
                        return;

                    if (mainViewModel.CurrentContentControl != null)
                    {
                        //跳转行
                        if (mainViewModel.CurrentContentControl.Content is RecipeView recipeView)
                        {
                            recipeView.SelectDataGridToline(namePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Warn(ex);
            }
        }

        /// <summary>
        /// 历史跳转
        /// </summary>
        /// <param name="ioNodePath"></param>
        /// <param name="namePath"></param>
        public static void JumpHistoryDockControl(string ioNodePath, string namePath)
        {
            if (ioNodePath == null)
                return;
            try
            {
                MainViewModel mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
                SolutionExplorerViewModel solutionExplorerViewModel = mainViewModel.SolutionExplorerViewObject.DataContext as SolutionExplorerViewModel;
                if (solutionExplorerViewModel != null)
                {
                    //获取设备层集合
                    var modelList = solutionExplorerViewModel.Models[0].Children.First(it => it is HistoryVariableNode);
                    //获取文件路径
                    string resultText = ioNodePath.Replace(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory + "\\", "").Trim();
                    string[] stringArray = resultText.Split('\\');
                    // The walk starts at the history variable category node itself.
                    var modelframeNode = modelList;
                    // Captions are not compared here. Each segment from index 2 onward moves one
                    // level down into the first NewHistoryVariableGroupNode child, so only the
                    // segment count sets the depth. Example: ["A","B","C","D"] gives two steps,
                    // first to a group node under the category and then to that node's first group
                    // child.
                    for (int i = 2; i < stringArray.Length; i++)
                    {
                        if (modelList.Children != null)
                        {
                            // When the category node has no children at all, the node is cleared
                            // and nothing is opened.
                            if (modelList.Children.Count <= 0)
                            {
                                modelframeNode = null;
                                break;
                            }
                            // First throws when no child is a NewHistoryVariableGroupNode, and the
                            // catch block below logs it.
                            var vodelListNode = modelframeNode.Children.ToList().First(it=>it is NewHistoryVariableGroupNode);
                            if (vodelListNode == null)
                            {
                                modelframeNode = null;
                                break;
                            }
                            else
                            {
                                modelframeNode = vodelListNode;
                            }
                        }
                    }
                    if (modelframeNode == null) return;
                    mainViewModel.SolutionExplorerViewObjectOnNodeDoubleClick(modelframeNode as NodeBase);
                    if (string.IsNullOrEmpty(namePath))
                        return;

                    if (mainViewModel.CurrentContentControl != null)
                    {
                        //跳转行
                        if (mainViewModel.CurrentContentControl.Content is VarReocrdGroupView varReocrdGroupView)
                        {
                            varReocrdGroupView.SelectDataGridToline(namePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Warn(ex);
            }
        }

        /// <summary>
        /// 历史组跳转
        /// </summary>
        /// <param name="ioNodePath"></param>
        /// <param name="namePath"></param>
        public static void JumpHistoryGroupDockControl(string ioNodePath, string namePath)
        {
            if (ioNodePath == null)
                return;
            try
            {
                MainViewModel mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
                SolutionExplorerViewModel solutionExplorerViewModel = mainViewModel.SolutionExplorerViewObject.DataContext as SolutionExplorerViewModel;
                if (solutionExplorerViewModel != null)
                {
                    //获取设备层集合
                    var modelList = solutionExplorerViewModel.Models[0].Children.First(it => it is HistoryVariableNode);
                    //获取文件路径
                    string resultText = ioNodePath.Replace(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory + "\\", "").Trim();
                    string[] stringArray = resultText.Split('\\');
                    // This uses the same history category as JumpHistoryDockControl, but starts at
                    // its HistoryVariableStoreNode child and compares captions from segment index
                    // 3.
                    var modelframeNode = modelList.Children.First(o => o is HistoryVariableStoreNode);
                    for (int i = 3; i < stringArray.Length; i++)
                    {
                        if (modelList.Children != null)
                        {
                            modelframeNode = modelframeNode.Children.ToList().Find(o => o.Caption == stringArray[i]);
                            if (modelframeNode == null) break;
                        }
                    }
                    if (modelframeNode == null) return;
                    mainViewModel.SolutionExplorerViewObjectOnNodeDoubleClick(modelframeNode as NodeBase);
                    if (string.IsNullOrEmpty(namePath))
                        return;

                    if (mainViewModel.CurrentContentControl != null)
                    {
                        //跳转行
                        if (mainViewModel.CurrentContentControl.Content is HistStorageGroupView histStorageGroupView)
                        {
                            histStorageGroupView.SelectDataGridToline(namePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Warn(ex);
            }
        }
        
        /// <summary>
        /// 报表跳转
        /// </summary>
        /// <param name="ioNodePath"></param>
        /// <param name="namePath"></param>
        public static void JumpSheetDockControl(string ioNodePath, string namePath)
        {
            if (ioNodePath == null)
                return;
            try
            {
                MainViewModel mainViewModel = Application.Current.MainWindow.DataContext as MainViewModel;
                SolutionExplorerViewModel solutionExplorerViewModel = mainViewModel.SolutionExplorerViewObject.DataContext as SolutionExplorerViewModel;
                if (solutionExplorerViewModel != null)
                {
                    //获取设备层集合
                    var modelList = solutionExplorerViewModel.Models[0].Children.First(it => it is ReportGroupNode);
                    //获取文件路径
                    string resultText = ioNodePath.Replace(ProjectManager.CreateInstance().CurrentProject.ProjectSetting.ProjectDirectory + "\\", "").Trim();
                    string[] stringArray = resultText.Split('\\');
                    // The walk starts at the report category node and compares captions from
                    // segment index 2.
                    var modelframeNode = modelList;
                    for (int i = 2; i < stringArray.Length; i++)
                    {
                        if (modelList.Children != null)
                        {
                            modelframeNode = modelframeNode.Children.ToList().Find(o => o.Caption == stringArray[i]);
                            // The sheet segment after the report is no tree node, so the walk stops at the report.
                            if (modelframeNode == null || modelframeNode is ReportNode) break;
                        }
                    }
                    if (modelframeNode == null) return;

                    mainViewModel.SolutionExplorerViewObjectOnNodeDoubleClick(modelframeNode as NodeBase);
                    if (string.IsNullOrEmpty(namePath))
                        return;

                    if (mainViewModel.CurrentContentControl != null)
                    {
                        //跳转行
                        if (mainViewModel.CurrentContentControl.Content is DiaViewMainControl diaViewMainControl)
                        {
                            // The last path segment is passed as the sheet name together with
                            // namePath. For ["A","B","R1","S1"], the walk stops at report "R1" and
                            // the sheet name is "S1". When the walk ends on the last segment
                            // without meeting a ReportNode, that segment still serves as the sheet
                            // name.
                            string sheetName = stringArray[stringArray.Length - 1];
                            diaViewMainControl.SelectDataGridToline(sheetName, namePath);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Warn(ex);
            }
        }
    }
}
