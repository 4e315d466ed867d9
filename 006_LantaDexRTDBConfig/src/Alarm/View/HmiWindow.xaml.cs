/*
 * Builds a dialog that lets the user pick one HMI graphic page for an alarm. It builds a folder
 * tree from the current project's HMI applet page paths, collects every selectable page leaf into
 * AllUiDict and shows the alarm's current page as the single list entry. Add, double-click and
 * Remove edit that list. The OK button writes the chosen caption back through the wrapping view
 * model. The constructor must call InitializeComponent before HmiWindowList, because the list
 * setup uses the tree and list controls.
 */
using LantaDex.RTDB.Config.Alarm.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.ProjectConfig.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HMI;
using System.Windows.Input;

namespace LantaDex.RTDB.Config.Alarm.View
{
    public partial class HmiWindow : IDisposable
    {
        #region Property
        /// <summary>
        /// 告警RTDB视图Model
        /// </summary>
        private HmiWindowViewModel AlarmViewModel { get; set; }
        /// <summary>
        /// 所有关联Ui字典
        /// </summary>
        public Dictionary<string, string> AllUiDict { get; set; }
        /// <summary>
        /// 告警关联Ui字典
        /// </summary>
        public Dictionary<string, string> AlarmCiruitUiDict { get; set; }
        #endregion
        #region Constructor
        /// <summary>
        /// 告警关联窗体构造函数
        /// </summary>
        /// <param name="alarmViewModel"></param>
        public HmiWindow(AlarmViewModel alarmViewModel)
        {
            // Edits go to this wrapper; ButtonBase_OnClick later pushes them back with
            // CloneToAlarmViewModel.
            AlarmViewModel = new HmiWindowViewModel(alarmViewModel);

            InitializeComponent();
            // Appends a colon to whatever label text the XAML defines.
            ListLabel.Content = ListLabel.Content + ":";
            HmiWindowList();
        }
        #endregion
        #region Private Method
        /// <summary>
        /// HmiWindow树列表初始化
        /// </summary>
        private void HmiWindowList()
        {
            var hApplet = GetHmiApplet();
            // Returning here leaves AlarmCiruitUiDict null, which the OK handler reads as "nothing
            // was shown" and so keeps AlarmCircuit unchanged.
            if (hApplet == null) return;
            var tree = HmiUiInitial(hApplet);
            if (tree == null || tree.Children == null) return;
            SetAllUiDict(tree);
            HmiTree.ItemsSource = tree.Children;
            // The alarm's stored page becomes the only list entry, since AlarmCircuitUiInitial
            // returns at most one key.
            var listDictionary = AlarmCircuitUiInitial(AlarmViewModel.AlarmCircuit);
            HmiListInitial(listDictionary);
        }
        /// <summary>
        /// HmiWindow list列表初始化
        /// </summary>
        private void HmiListInitial(Dictionary<string, string> listDictionary)
        {
            AlarmCircuitWindow.Items.Clear();
            if (listDictionary == null) return;
            // Even an empty dictionary is assigned, so a non-null AlarmCiruitUiDict means the list
            // was set up.
            AlarmCiruitUiDict = listDictionary;
            foreach (var temp in listDictionary)
            {
                AlarmCircuitWindow.Items.Add(temp.Key);
            }
        }
        /// <summary>
        /// 取得UI字典
        /// </summary>
        private void SetAllUiDict(ObjectTreeNode allUiTreeNode)
        {
            // Walks the tree recursively, keying editable leaves by caption; when two pages share
            // a caption, the first one found keeps its path.
            if (allUiTreeNode == null) return;
            if (AllUiDict == null) AllUiDict = new Dictionary<string, string>();
            foreach (ObjectTreeNode temp in allUiTreeNode.Children)
            {
                var caption = temp.Caption;
                var childNodePath = temp.NodePath;

                // A node counts as a leaf when Children is null or empty.
                if ((temp.Children == null || temp.Children.Count < 1) && !string.IsNullOrEmpty(caption))
                {
                    if (temp.IsEditable)
                        if (!AllUiDict.ContainsKey(caption))
                            AllUiDict.Add(caption, childNodePath);
                }
                var children = temp.Children;
                {
                    // A child with an empty Children collection recurses too, but its loop body
                    // never runs.
                    if (children != null) SetAllUiDict(temp);
                }
            }
        }
        /// <summary>
        /// HmiWindow 类表初始化
        /// </summary>
        /// <param name="hmiApplet"></param> 
        private ObjectTreeNode HmiUiInitial(HMIApplet hmiApplet)
        {                     
            // The root node is not shown; only its Children are bound to the tree.
            var controlTree = new ObjectTreeNode();
                foreach (var graphicPage in hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.ToList())
                {             
                    var tempNode = controlTree;
                    // Index 0 is skipped, so for "Root\Alarms\Main.xaml" the loop visits "Alarms"
                    // (a folder node, reused or created) and then "Main.xaml" (a page node
                    // captioned with graphicPage.Name).
                    var pathStrBuffer = graphicPage.Path.Split('\\');
                    for (var i = 1; i < pathStrBuffer.Length; i++)
                    {
                        // Only folder nodes (IsEditable false) are reused, so a page never absorbs
                        // a folder of the same caption, and every page gets its own node.
                        if (tempNode.Children.Any(node => node.Caption == pathStrBuffer[i] && !node.IsEditable))
                        {
                            var tempChildNode = tempNode.Children.First(node => node.Caption == pathStrBuffer[i] && !node.IsEditable);
                            if (tempChildNode != null)
                            {
                                tempNode = tempChildNode;
                                continue;
                            }
                        }

                        // A segment that does not end in .xaml or .json is treated as a folder. A
                        // new folder node takes the full path of the first page that created it.
                        if (!pathStrBuffer[i].EndsWith(".xaml") && !pathStrBuffer[i].EndsWith(".json"))
                        {
                            var node = ObjectTreeNodeInitial(pathStrBuffer[i], graphicPage.Path, false, "../../Resources/Images/Folder.png");
                            tempNode.Children.Add(node);
                            tempNode = node;
                        }
                        else
                        {
                            var node = ObjectTreeNodeInitial(graphicPage.Name, graphicPage.Path, true, "../../Resources/Images/Window.png");
                            tempNode.Children.Add(node);
                        }
                    }
                }
          
            return controlTree;            
        }
        /// <summary>
        /// 告警关系UI初始化
        /// </summary>
        /// <param name="hmiWindow"></param>
        /// <returns></returns>
        private Dictionary<string, string> AlarmCircuitUiInitial(string hmiWindow)
        {
            var listAlarmCiruitUiDict = new Dictionary<string, string>();
            // A null or empty circuit gives an empty dictionary; otherwise the caption is the key,
            // with an empty value.
            if (string.IsNullOrEmpty(hmiWindow)) return listAlarmCiruitUiDict;
            listAlarmCiruitUiDict.Add(hmiWindow, "");
            return listAlarmCiruitUiDict;
        }
        /// <summary>
        /// ObjectTreeNode集合初始化方法
        /// </summary>
        /// <param name="name"></param>
        /// <param name="path"></param>
        /// <param name="isEditable"></param>
        /// <param name="imgPath"></param> 
        private ObjectTreeNode ObjectTreeNodeInitial(string name, string path, bool isEditable, string imgPath)
        {
            var objTreeNode = new ObjectTreeNode
            {
                Caption = name,
                NodePath = path,
                IsEditable = isEditable,
                Icon = imgPath
            };
            return objTreeNode;
        }
        /// <summary>
        /// 获得Hmi应用程序
        /// </summary>
        private static HMIApplet GetHmiApplet()
        {           
            // Returns null when no project is open, and HmiWindowList then leaves the dialog
            // empty.
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project == null) return null;
            var hmiApplet = (HMIApplet)project.ProjectContext.GetServerApplet(typeof(HMIApplet));
            return hmiApplet;
        }
        #endregion
        public void Dispose()
        {
          
        }

        /// <summary>
        /// Calls through IDisposable reach this explicit implementation and clear DataContext;
        /// calls on the class type reach the public Dispose above instead.
        /// </summary>
        void IDisposable.Dispose()
        {
            DataContext = null;
        }
        #region Event Method
        /// <summary>
        /// 添加Alarm
        /// </summary>
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            var hmiTreeCaption = HmiTree.SelectedItem as ObjectTreeNode;
            // Only leaf nodes (no children) pass on to JudgeListAdd.
            if (hmiTreeCaption == null || (hmiTreeCaption.Children != null && hmiTreeCaption.Children.Count >= 1)) return;
            JudgeListAdd(hmiTreeCaption);
        }
        /// <summary>
        /// 添加时判断
        /// </summary>
        /// <param name="treeNode"></param>
        private void JudgeListAdd(ObjectTreeNode treeNode)
        {
            if (treeNode == null) return;
            // The list holds at most one page; the user must remove the current entry before
            // adding another.
            if (AlarmCircuitWindow.Items.Count > 0) return;
            var name = treeNode.Caption;
            var path = treeNode.NodePath;

            // Folder nodes are never added, and the caption and path must both be non-empty.
            if (!treeNode.IsEditable) return;
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(path) && !AlarmCircuitWindow.Items.Contains(name)) AlarmCircuitWindow.Items.Add(name);
        }
        /// <summary>
        /// 移除Alarm
        /// </summary>
        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            if (AlarmCircuitWindow.SelectedItem != null) AlarmCircuitWindow.Items.Remove(AlarmCircuitWindow.SelectedItem);
        }
        /// <summary>
        /// 双击添加事件
        /// </summary>
        private void HmiTree_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking a tree item goes through the same leaf and single-entry checks as
            // the Add button.
            Add_Click(sender, e);
        }
        /// <summary>
        /// 点击确定按钮（存储结果）
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            if (AlarmCircuitWindow.Items.Count > 0)
            {
                // Stores the page caption, not its path. With an empty list AlarmCircuit is
                // cleared, unless the list was never filled (no HMI pages to show).
                AlarmViewModel.AlarmCircuit = AlarmCircuitWindow.Items[0].ToString();
            }
            else if (AlarmCiruitUiDict != null) AlarmViewModel.AlarmCircuit = string.Empty;
            // Copies the edited value back to the original alarm view model before the window
            // closes.
            AlarmViewModel.CloneToAlarmViewModel();
            this.Close();
        }
        #endregion
    }
}
