/*
 * Lets a user pick which HMI graphic pages open at startup, with a tree of available pages on the
 * left and an ordered start list on the right. Initial reads the current project's desktop or web
 * HMI applet and builds the tree from each page's backslash-separated path. It indexes editable
 * leaves by caption into AllUIDict and fills the list from saved start pages or from a
 * comma-separated name string. The list holds captions only: SetStartUI maps them back to paths
 * through AllUIDict into StartUIDict, and StartUiSave writes that result into the applet chosen by
 * _isWeb.
 */
namespace LantaDex.RTDB.Config.ProjectConfig.View
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using LantaDex.RTDB.Config.ProjectConfig.ViewModel;
    using LantaDex.RTDB.Config.Resources;
    using SCADA.RTDB.Framework;
    using SCADA.RTDB.Model;
    using SCADA.RTDB.Model.HMI;
    using SCADA.RTDB.Model.WebHMI;

    #endregion

    /// <summary>
    /// HMIUI.xaml 的交互逻辑
    /// </summary>
    public partial class HMIUI : UserControl, IDisposable
    {
        #region Properties

        /// <summary>
        /// Set by the Initial overloads that take a flag; StartUiSave reads it to choose between
        /// the web and desktop applet, so it must match the mode the control was loaded in.
        /// </summary>
        private bool _isWeb = false;

        /// <summary>
        /// Start pages as caption to page path. HmiListInitial stores the dictionary it is given
        /// here by reference, and SetStartUI clears and refills this same object from the list's
        /// current order.
        /// </summary>
        public Dictionary<string, string> StartUIDict { get; set; }

        /// <summary>
        /// Caption to NodePath of every editable leaf found in the tree. SetStartUI and
        /// AddAll_Click read it, so it must be filled before either runs.
        /// </summary>
        public Dictionary<string, string> AllUIDict { get; set; }

        #endregion

        #region Methods Opeartion

        /// <summary>
        /// HMIUI构造函数
        /// </summary>
        public HMIUI()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 设置组态左右框的标题
        /// </summary>
        /// <param name="leftLablContent">左侧标题</param>
        /// <param name="rightLabelContent">右侧标题</param>
        public void SetHeaderLabel(string leftLablContent, string rightLabelContent)
        {
            // Null or empty text leaves that label's current content in place, so either side can
            // be changed alone.
            if (!string.IsNullOrEmpty(leftLablContent))
            {
                this.LeftHeaderLabel.Content = leftLablContent;
            }

            if (!string.IsNullOrEmpty(rightLabelContent))
            {
                this.ListLabel.Content = rightLabelContent;
            }
        }

        /// <summary>
        /// 设置组态左右框的标题
        /// </summary>
        /// <param name="selectedTitleKey">选中窗口的Key</param>
        public void SetHeaderLabel(string selectedTitleKey)
        {
            // The argument is a resource key, not display text; ResourceManager.GetString returns
            // null for an unknown key, which empties the label.
            this.ListLabel.Content = global::LantaDex.RTDB.Config.Resources.Resource.ResourceManager.GetString(selectedTitleKey);
        }

        /// <summary>
        /// 将组态树 Combine进UI，以备之后在主ListBox列表进行窗口的显示(递归方法)
        /// </summary>
        /// <param name="allUITreeNode">组态树根目录</param>
        private void SetAllUIDict(ObjectTreeNode allUITreeNode)
        {
            if (allUITreeNode == null)
                return;

            // Created on first use and never cleared, so running Initial again adds to the entries
            // already present rather than replacing them.
            if (this.AllUIDict == null)
                this.AllUIDict = new Dictionary<string, string>();

            for (int n = 0; n < allUITreeNode.Children.Count; n++)
            {
                string key = allUITreeNode.Children[n].Caption;
                string path = allUITreeNode.Children[n].NodePath;

                // Only childless nodes with a caption are candidates, and of those only editable
                // ones (page leaves); folders are never indexed, and a caption seen twice keeps
                // its first path instead of throwing.
                if ((allUITreeNode.Children[n].Children == null || allUITreeNode.Children[n].Children.Count < 1)
                    && !string.IsNullOrEmpty(key))
                {
                    if (allUITreeNode.Children[n].IsEditable)
                        if (!this.AllUIDict.ContainsKey(key))
                            this.AllUIDict.Add(key, path);
                }

                var item = allUITreeNode.Children[n].Children;

                // Recurses into any node with a child collection, so pages at every folder depth
                // are collected depth-first.
                if (item != null)
                {
                    this.SetAllUIDict(allUITreeNode.Children[n]);
                }
            }
        }

        /// <summary>
        /// HMIUI初始化
        /// </summary>
        /// <returns></returns>
        public bool Initial(bool isWeb=false)
        {
            this._isWeb = isWeb;

            // Both branches run the same steps; web mode hides the window-protection checkbox,
            // while desktop mode loads its state from the applet.
            if (_isWeb)
            {
                 var webHmiApplet = this.GetWebHmiApplet();
                 if (webHmiApplet == null)
                     return false;

                 var hmiUiTreeRoot = this.HmiUiInitial(webHmiApplet);
                 // Returns false when the project or applet is missing or the built tree has no
                 // child list, leaving the controls untouched.
                 if (hmiUiTreeRoot == null || hmiUiTreeRoot.Children == null)
                     return false;

                 this.SetAllUIDict(hmiUiTreeRoot);
                 // The tree binds to the root's children, so the root node itself is never shown.
                 this.HMITree.ItemsSource = hmiUiTreeRoot.Children;
                 // In this overload the start list comes from the start pages already saved in the
                 // applet.
                 var hmiStartUIDict = this.StartUIInitial(webHmiApplet);
                 this.HmiListInitial(hmiStartUIDict);

                 this.IsEnWinPerProtectionCbx.Visibility = Visibility.Hidden;

                 return true;
            }
            else
            {
                var hmiApplet = this.GetHmiApplet();
                if (hmiApplet == null)
                    return false;

                var hmiUiTreeRoot = this.HmiUiInitial(hmiApplet);
                if (hmiUiTreeRoot == null || hmiUiTreeRoot.Children == null)
                    return false;

                this.SetAllUIDict(hmiUiTreeRoot);
                this.HMITree.ItemsSource = hmiUiTreeRoot.Children;
                var hmiStartUIDict = this.StartUIInitial(hmiApplet);
                this.HmiListInitial(hmiStartUIDict);

                // StartUiSave writes this checkbox state back to the same desktop setting.
                this.IsEnWinPerProtectionCbx.IsChecked = hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.IsEnWinPerProtection;

                return true;
            }
        }

        /// <summary>
        /// HMIUI初始化，通过初始化 nameDict参数指导后台进行过滤并获取启动窗口列表初始状态（新加，用于画面迁移工具）
        /// </summary>
        /// <param name="nameDict"></param>
        /// <returns></returns>
        public bool Initial(string nameDict,bool isWeb=false)
        {
            this._isWeb = isWeb;

            // Only the applet for the requested mode is fetched and the other stays null, so the
            // check fails only when the wanted one is missing.
            var webHmiApplet = isWeb ? this.GetWebHmiApplet() : null;
            var hmiApplet = isWeb ? null : this.GetHmiApplet();
            if (hmiApplet == null && webHmiApplet == null)
                return false;

            var hmiUiTreeRoot = isWeb ? this.HmiUiInitial(webHmiApplet) : this.HmiUiInitial(hmiApplet);
            if (hmiUiTreeRoot == null || hmiUiTreeRoot.Children == null)
                return false;

            this.SetAllUIDict(hmiUiTreeRoot);
            this.HMITree.ItemsSource = hmiUiTreeRoot.Children;
            // Unlike Initial(bool), the start list comes from the comma-separated names with empty
            // paths, not from saved start pages, and the protection checkbox is neither loaded nor
            // hidden.
            var startUiDict = this.NameHandleDictionary(nameDict);
            this.HmiListInitial(startUiDict);

            return true;
        }

        /// <summary>
        /// HMIUI初始化过程中，给两个Dictionary赋值(新加，用于画面迁移工具)
        /// </summary>
        /// <param name="allUIDict">UI组态树相关信息的Dictionary</param>
        /// <param name="startUIDict">启动窗口Dictionary</param>
        /// <returns></returns>
        public bool Initial(Dictionary<string, string> allUIDict, Dictionary<string, string> startUIDict)
        {
            // Fills the controls directly from caller-supplied dictionaries without reading any
            // project; _isWeb keeps whatever value it had.
            if (startUIDict != null)
            {
                this.StartUIDict = startUIDict;
                foreach (var startKeyValue in startUIDict)
                {
                    this.HMIList.Items.Add(startKeyValue.Key);
                }
            }

            if (allUIDict != null)
            {
                this.AllUIDict = allUIDict;
                foreach (var allUiKeyValue in allUIDict)
                {
                    // The tree receives the key/value pairs themselves rather than ObjectTreeNode
                    // items, so Add_Click's cast yields null for them and pages reach the list
                    // through AddAll_Click.
                    this.HMITree.Items.Add(allUiKeyValue);
                }
                // Gives SetStartUI a dictionary to fill when only the tree dictionary is supplied.
                if (startUIDict == null)
                    this.StartUIDict = new Dictionary<string, string>();
            }

            return true;
        }

        /// <summary>
        /// 快捷移除所有启动界面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveAll_Click(object sender, RoutedEventArgs e)
        {
            // Only the visible list changes; StartUIDict keeps its old content until SetStartUI
            // rebuilds it.
            this.HMIList.Items.Clear();
        }

        /// <summary>
        /// 启动列表中移动启动窗口子项上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveUp_Click(object sender, RoutedEventArgs e)
        {
            // HMIListHandle codes: 1 up, 2 down, 3 top, 4 bottom.
            this.HMIListHandle(1);
        }

        /// <summary>
        /// 启动列表中移动启动窗口子项下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveDown_Click(object sender, RoutedEventArgs e)
        {
            this.HMIListHandle(2);
        }

        /// <summary>
        /// 启动窗口列表中移动启动窗口子项移除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            if (this.HMIList.SelectedItem != null)
                this.HMIList.Items.Remove(this.HMIList.SelectedItem);
        }

        /// <summary>
        /// 左侧HMI组态树移动某条画面子项到右侧启动列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            if (this.HMITree.SelectedItem != null)
            {
                var curTreeNode = this.HMITree.SelectedItem as ObjectTreeNode;
                // Only leaf nodes go further; JudgeListAdd then rejects non-editable nodes, empty
                // caption or path, and captions already listed.
                if (curTreeNode != null && (curTreeNode.Children == null || curTreeNode.Children.Count < 1))
                {
                    this.JudgeListAdd(curTreeNode);
                }
            }
        }

        /// <summary>
        /// 遍历行上移所有叶子节点
        /// </summary>
        /// <param name="treeNode"></param>
        private void AddChildNode(ObjectTreeNode treeNode)
        {
            // Depth-first walk offering every descendant to JudgeListAdd, so only editable ones
            // reach the list; a null child ends the walk of that level early.
            for (int i = 0; i < treeNode.Children.Count; i++)
            {
                ObjectTreeNode node = treeNode.Children[i];
                if (node == null)
                    return;

                this.JudgeListAdd(node);

                // Recursing before the next sibling places a folder's pages ahead of the pages
                // that follow the folder.
                if (node.Children.Count > 0)
                    this.AddChildNode(node);
            }
        }

        /// <summary>
        /// 左侧HMI组态树中的HMI组态视图全部上移至右侧启动列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddAll_Click(object sender, RoutedEventArgs e)
        {
            if (this.AllUIDict == null)
                return;

            // Adds every indexed caption in AllUIDict's enumeration order, skipping those already
            // listed; existing entries keep their positions.
            for (int i = 0; i < this.AllUIDict.Count; i++)
            {
                var l = this.AllUIDict.Keys.ToList();
                var theItemName = l[i];

                if (!this.HMIList.Items.Contains(theItemName))
                    this.HMIList.Items.Add(theItemName);
            }
        }

        /// <summary>
        /// 启动列表中子项移动至顶部
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveTop_Click(object sender, RoutedEventArgs e)
        {
            this.HMIListHandle(3);
        }

        /// <summary>
        /// 启动列表中子项移动至底部
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveBottom_Click(object sender, RoutedEventArgs e)
        {
            this.HMIListHandle(4);
        }

        /// <summary>
        /// 启动列表中上下移动所选中的子项，并集结所有子项方法
        /// </summary>
        /// <param name="level">移动子项级别：1——上移 2——下移 3——顶部 4——底部</param>
        private void HMIListHandle(int level)
        {
            if (this.HMIList.SelectedItem != null)
            {
                // Each move inserts a copy first and then removes the old entry, whose index has
                // shifted by the insert. Example: list A,B,C with B selected at index 1 moving up:
                // insert B at 0 gives B,A,B,C, then RemoveAt(2) gives B,A,C.
                var curIndex = new int();
                curIndex = this.HMIList.SelectedIndex;

                if (level == 1 && curIndex > 0)/////Items Up
                {
                    this.HMIList.Items.Insert(curIndex - 1, this.HMIList.SelectedItem);
                    this.HMIList.Items.RemoveAt(curIndex + 1);
                }
                else if (level == 2 && curIndex + 1 < this.HMIList.Items.Count)/////Items Down
                {
                    // Moving down pulls the next item above the selected one. Example: A,B,C with
                    // A selected: insert B at 0 gives B,A,B,C, RemoveAt(2) gives B,A,C.
                    this.HMIList.Items.Insert(curIndex, this.HMIList.Items.GetItemAt(curIndex + 1));
                    this.HMIList.Items.RemoveAt(curIndex + 2);
                }
                else if (level == 3 && curIndex > 0)/////Items to Top
                {
                    // Example: A,B,C with C at index 2: insert C at 0 gives C,A,B,C, RemoveAt(3)
                    // gives C,A,B.
                    this.HMIList.Items.Insert(0, this.HMIList.SelectedItem);
                    this.HMIList.Items.RemoveAt(curIndex + 1);
                }
                else if (level == 4 && curIndex < this.HMIList.Items.Count - 1)/////Items to Bottom
                {
                    // Bubbles the selected item to the end one swap at a time; the count is
                    // unchanged after each pass, so the bound stays fixed. Example: A,B,C with A
                    // selected: j=0 gives B,A,C, j=1 gives B,C,A.
                    for (int j = curIndex; j < this.HMIList.Items.Count - 1; j++)
                    {
                        this.HMIList.Items.Insert(j, this.HMIList.Items.GetItemAt(j + 1));
                        this.HMIList.Items.RemoveAt(j + 2);
                    }
                }
            }

            // Focus returns to the list whether or not anything moved.
            this.HMIList.Focus();
        }

        /// <summary>
        /// 左侧组态树双击事件响应快捷方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HMITree_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking a tree node acts as the Add button for the selected node.
            this.Add_Click(sender, e);
        }

        /// <summary>
        /// 保存当前界面启动窗口的设置
        /// </summary>
        public void SetStartUI()
        {
            if (this.StartUIDict == null)
                this.StartUIDict = new Dictionary<string, string>();

            // Clearing here also clears the dictionary that was handed to HmiListInitial, since
            // StartUIDict refers to that same object.
            if (this.StartUIDict.Count > 0)
                this.StartUIDict.Clear();

            // Rebuilds the start pages in the list's top-to-bottom order, looking up each
            // caption's path in AllUIDict.
            for (int i = 0; i < this.HMIList.Items.Count; i++)
            {
                if (this.HMIList.Items[i] != null)
                {
                    string startKey = this.HMIList.Items[i] as string;

                    // A caption with no match in AllUIDict keeps an empty path rather than being
                    // dropped, for example names loaded through Initial(string) that are not in
                    // the tree.
                    string startValue = "";

                    foreach (var item in this.AllUIDict.Where(allUi => startKey == allUi.Key))
                    {
                        startValue = item.Value;
                        break;
                    }

                    // Items that are not strings give a null key and are skipped.
                    if (startValue != null && startKey != null)
                        this.StartUIDict.Add(startKey, startValue);
                }
            }
        }

        /// <summary>
        /// 判断左侧节点是否添加至启动列表
        /// </summary>
        /// <param name="treeNode"></param>
        private void JudgeListAdd(ObjectTreeNode treeNode)
        {
            if (treeNode == null)
                return;

            string key = treeNode.Caption;
            string path = treeNode.NodePath;

            // Folder nodes are not editable, so only page leaves pass.
            if (!treeNode.IsEditable)
                return;

            // The list stores captions only, and each caption appears at most once.
            if (!string.IsNullOrEmpty(key)
                && !string.IsNullOrEmpty(path)
                && !this.HMIList.Items.Contains(key))
                this.HMIList.Items.Add(key);
        }

        /// <summary>
        /// 初始化并显示组态树(根据项目关于HMIAPPLET的xml文件)
        /// </summary>
        /// <returns></returns>
        private ObjectTreeNode HmiUiInitial(HMIApplet hmiApplet)
        {
            // The root is never displayed; each page's backslash-separated path becomes a chain of
            // folder nodes ending in one page leaf.
            var hmiUiTreeRoot = new ObjectTreeNode();

            foreach (var page in hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.ToList())
            {
                var curNode = hmiUiTreeRoot;
                string[] pathStrBuffer = page.Path.Split('\\');

                // Index starts at 1, so the first path segment never becomes a node. Example: a
                // path split into Root, Area, Pump.xaml makes Area a folder under the root and
                // Pump.xaml a leaf captioned with the page's Name.
                for (int i = 1; i < pathStrBuffer.Length; i++)
                {
                    // Existing folders (non-editable nodes) with the same caption are reused, so
                    // pages sharing a folder end up under one node; leaves are never matched, so
                    // pages are not merged.
                    if (curNode.Children.Any(node => node.Caption == pathStrBuffer[i] && !node.IsEditable))
                    {
                        var existSubChild = curNode.Children.First(node => node.Caption == pathStrBuffer[i] && !node.IsEditable);
                        if (existSubChild != null)
                        {
                            curNode = existSubChild;
                            continue;
                        }
                    }

                    // A segment ending in .xaml or .json is the page itself, anything else a
                    // folder. A new folder's NodePath is the full path of the page that created
                    // it.
                    if (!pathStrBuffer[i].EndsWith(".xaml") && !pathStrBuffer[i].EndsWith(".json"))//添加文件夹
                    {
                        var tempNode = this.ObjectTreeNodeInitial(pathStrBuffer[i], page.Path, false, "../../Resources/Images/Folder.png");
                        curNode.Children.Add(tempNode);
                        curNode = tempNode;
                    }
                    else //添加单个画面
                    {
                        // Leaves take page.Name as caption rather than the file segment, and that
                        // caption is the key used in AllUIDict and the start list.
                        var tempNode = this.ObjectTreeNodeInitial(page.Name, page.Path, true, "../../Resources/Images/Window.png");
                        curNode.Children.Add(tempNode);
                    }
                }
            }

            return hmiUiTreeRoot;
        }

        /// <summary>
        /// 初始化并显示组态树(根据项目关于WEBHMIAPPLET的xml文件)
        /// </summary>
        /// <returns></returns>
        private ObjectTreeNode HmiUiInitial(WebHMIApplet hmiApplet)
        {
            // Same tree building as the desktop overload, reading the web applet's graphic pages
            // instead.
            var hmiUiTreeRoot = new ObjectTreeNode();


            foreach (var page in hmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages.ToList())
            {
                var curNode = hmiUiTreeRoot;
                string[] pathStrBuffer = page.Path.Split('\\');

                for (int i = 1; i < pathStrBuffer.Length; i++)
                {
                    if (curNode.Children.Any(node => node.Caption == pathStrBuffer[i] && !node.IsEditable))
                    {
                        var existSubChild = curNode.Children.First(node => node.Caption == pathStrBuffer[i] && !node.IsEditable);
                        if (existSubChild != null)
                        {
                            curNode = existSubChild;
                            continue;
                        }
                    }

                    if (!pathStrBuffer[i].EndsWith(".xaml") && !pathStrBuffer[i].EndsWith(".json"))//添加文件夹
                    {
                        var tempNode = this.ObjectTreeNodeInitial(pathStrBuffer[i], page.Path, false, "../../Resources/Images/Folder.png");
                        curNode.Children.Add(tempNode);
                        curNode = tempNode;
                    }
                    else //添加单个画面
                    {
                        var tempNode = this.ObjectTreeNodeInitial(page.Name, page.Path, true, "../../Resources/Images/Window.png");
                        curNode.Children.Add(tempNode);
                    }
                }
            }

            return hmiUiTreeRoot;
        }

        /// <summary>
        /// 初始化StartUIDict字典(根据项目关于HMIAPPLET的xml文件)
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> StartUIInitial(HMIApplet hmiApplet)
        {
            var startUIDict = new Dictionary<string, string>();

            // Saved start pages become caption-to-path entries; pages with a null Name are
            // skipped, and a Name occurring twice makes Dictionary.Add throw.
            if (!(hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages.ToList() is List<HMIPage> startPages))
                return startUIDict;

            foreach (var startPageEle in startPages.Where(t => t.Name != null))
            {
                startUIDict.Add(startPageEle.Name, startPageEle.Path);
            }

            return startUIDict;
        }

        /// <summary>
        /// 初始化StartUIDict字典(根据项目关于WEBHMIAPPLET的xml文件)
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> StartUIInitial(WebHMIApplet hmiApplet)
        {
            // Web counterpart of the method above, with the same null-name filtering.
            var startUIDict = new Dictionary<string, string>();

            if (!(hmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages.ToList() is List<WebHMIPage> startPages))
                return startUIDict;

            foreach (var startPageEle in startPages.Where(t => t.Name != null))
            {
                startUIDict.Add(startPageEle.Name, startPageEle.Path);
            }

            return startUIDict;
        }

        /// <summary>
        /// 初始化单个组态树子项
        /// </summary>
        /// <param name="name">子项名称</param>
        /// <param name="path">子项路径</param>
        /// <param name="isEditable">子项是否可以点击</param>
        /// <param name="imgPath">子项图标路径</param>
        /// <returns>所要的组态树子项</returns>
        private ObjectTreeNode ObjectTreeNodeInitial(string name, string path, bool isEditable, string imgPath)
        {
            // IsEditable marks pages (true) versus folders (false) and drives every leaf check in
            // this control; Icon is a relative image path.
            var tempNode = new ObjectTreeNode
            {
                Caption = name,
                NodePath = path,
                IsEditable = isEditable,
                Icon = imgPath
            };
            return tempNode;
        }

        /// <summary>
        /// 将用，隔开的字符串解析插入Dictionary(新加，用于画面迁移工具)
        /// </summary>
        /// <param name="nameDict">要解析的字符串</param>
        /// <returns></returns>
        private Dictionary<string, string> NameHandleDictionary(string nameDict)
        {
            var startUIDict = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(nameDict))
                return startUIDict;

            // Example: "Main,Alarm" yields Main and Alarm with empty paths, later filled by
            // SetStartUI from AllUIDict. No trimming is done, so "Main, Alarm" keeps the leading
            // space, and a repeated name makes Add throw.
            var windowArray = nameDict.Split(',');
            for (var i = 0; i < windowArray.Length; i++)
            {
                startUIDict.Add(windowArray[i], "");
            }

            return startUIDict;
        }

        /// <summary>
        /// HMIUI中右侧List的初始化方法
        /// </summary>
        /// <param name="listDictionary">启动列表初始内容Dictionary</param>
        private void HmiListInitial(Dictionary<string, string> listDictionary)
        {
            // The list is cleared even when the dictionary is null, in which case StartUIDict
            // keeps its previous value.
            this.HMIList.Items.Clear();

            if (listDictionary == null)
                return;

            this.StartUIDict = listDictionary;

            foreach (var kvp in listDictionary)
            {
                this.HMIList.Items.Add(kvp.Key);
            }
        }

        /// <summary>
        /// 获取HmiApplet
        /// </summary>
        /// <returns></returns>
        private HMIApplet GetHmiApplet()
        {
            // Returns null when no project is open or the project's server applet is not an
            // HMIApplet.
            var theProject = ProjectManager.CreateInstance().CurrentProject;
            if (theProject == null)
                return null;

            var hmiApplet = theProject.ProjectContext.GetServerApplet(typeof(HMIApplet)) as HMIApplet;
            return hmiApplet;
        }

        /// <summary>
        /// 获取WebHmiApplet
        /// </summary>
        /// <returns></returns>
        internal WebHMIApplet GetWebHmiApplet()
        {
            // Same lookup for the web applet, returning null in the same cases.
            var theProject = ProjectManager.CreateInstance().CurrentProject;
            if (theProject == null)
                return null;

            var hmiApplet = theProject.ProjectContext.GetServerApplet(typeof(WebHMIApplet)) as WebHMIApplet;
            return hmiApplet;
        }

        /// <summary>
        /// 保存启动列表
        /// </summary>
        public void StartUiSave()
        {
            // Must follow a successful Initial in the same mode, since _isWeb picks the applet
            // written. Start pages are cleared before SetStartUI runs, so they end up holding
            // exactly the list's entries.
            if (this._isWeb)
            {
                var hmiApplet = this.GetWebHmiApplet();

                var startPages =
                    hmiApplet.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages;
                startPages.Clear();
                this.SetStartUI();

                if (this.StartUIDict == null)
                    return;

                foreach (var kvp in this.StartUIDict)
                {
                    startPages.Add(kvp.Key, kvp.Value);
                }
            }
            else
            {
                var hmiApplet = this.GetHmiApplet();

                var startPages =
                    hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.StartPages;
                startPages.Clear();
                this.SetStartUI();

                if (this.StartUIDict == null)
                    return;

                foreach (var kvp in this.StartUIDict)
                {
                    startPages.Add(kvp.Key, kvp.Value);
                }
                // An indeterminate (null) checkbox state is saved as false.
                hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.IsEnWinPerProtection =
                    this.IsEnWinPerProtectionCbx.IsChecked == true;
            }
        }

        #endregion

        #region Methods Other

        /// <summary>
        /// 自定义dispose方法
        /// </summary>
        public void Dispose()
        {
            // Only detaches the data context; nothing else is released.
            this.DataContext = null;
        }

        #endregion
    }
}
