/*
 * A user control with a tree of the project's web pages and an ordered list of picked page
 * captions. Initial builds the tree from the configured page paths and collects every editable
 * leaf into AllUIDict as caption to path. It then binds the tree and fills the list from the start
 * pages or a name string. The buttons and a double-click on the tree add, remove and reorder list
 * entries, which hold captions only. SetStartUI comes last: it rebuilds StartUIDict from the list
 * order and looks each caption's path up in AllUIDict.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DIAView.Common.Project;
using LantaDex.HMI.WebDesigner.Helpers;
using SCADA.RTDB.Model.WebHMI;
using DIAView.Common.Interface;


namespace LantaDex.HMI.WebDesigner.View
{
    /// <summary>
    /// Interaction logic for WebWindowSelection.xaml
    /// </summary>
    public partial class WebWindowSelection : UserControl, IDisposable
    {
        /// <summary>
        /// Caption to page path of the picked pages, in list order once SetStartUI has run; after
        /// Initial(string) its values are empty until then.
        /// </summary>
        public Dictionary<string, string> StartUIDict { get; set; }
        /// <summary>
        /// Caption to page path of every editable leaf page; it is the lookup table SetStartUI uses
        /// to fill in paths.
        /// </summary>
        public Dictionary<string, string> AllUIDict { get; set; }

        /// <summary>
        /// Fetched anew from ProjectConfigManager on each access rather than kept in a field.
        /// </summary>
        private WebHMIApplet _configApplet
        {
            get { return ProjectConfigManager.GetInstance<WebHMIApplet>(); }
        }
        /// <summary>
        ///     构造函数
        /// </summary>
        public WebWindowSelection()
        {
            //初始化窗口样式
            InitializeComponent();
        }

        /// <summary>
        ///     设置标题
        /// </summary>
        /// <param name="leftLablContent"></param>
        /// <param name="rightLabelContent"></param>
        public void SetHeaderLabel(string leftLablContent, string rightLabelContent)
        {
            // A null or empty argument keeps the current label content, so either header can be
            // changed alone.
            if (!string.IsNullOrEmpty(leftLablContent))
            {
                LeftHeaderLabel.Content = leftLablContent;
            }
            if (!string.IsNullOrEmpty(rightLabelContent))
            {
                ListLabel.Content = rightLabelContent;
            }
        }

        /// <summary>
        /// Walks the tree depth-first and adds each editable leaf with a non-empty caption to
        /// AllUIDict; folder nodes are only descended into. Captions are the keys, so two editable
        /// pages with the same caption make Add throw an ArgumentException.
        /// </summary>
        private void SetAllUIDict(ObjectTreeNode allUITreeNode)
        {
            if (allUITreeNode == null) return;
            // Created only if missing, so repeated calls add to the same dictionary.
            if (AllUIDict == null)
                AllUIDict = new Dictionary<string, string>(); 
                
            for (int i = 0; i < allUITreeNode.Children.Count; i++)
            {
                string caption = allUITreeNode.Children[i].Caption;
                string Path = allUITreeNode.Children[i].NodePath;
                if (allUITreeNode.Children[i].Children == null || allUITreeNode.Children[i].Children.Count < 1)
                {
                    if (!string.IsNullOrEmpty(caption))
                    {
                        if (allUITreeNode.Children[i].IsEditable)
                            AllUIDict.Add(caption, Path);
                    }
                        
                }
                // Recurses into any child whose Children is not null, even an empty list; a null
                // list ends that branch.
                if (allUITreeNode.Children[i].Children != null)
                {
                    SetAllUIDict(allUITreeNode.Children[i]);
                }
            }
             
        }

        /// <summary>
        ///     初始化操作
        /// </summary>
        /// <returns>初始化是否成功</returns>
        public bool Initial()
        {
            // Returns false before touching the controls when there is no applet or no page tree,
            // leaving tree and list empty.
            if (_configApplet == null) return false;
            ObjectTreeNode webWindowTreeNode = WebWindowSelectionInitial();
            if (webWindowTreeNode == null || webWindowTreeNode.Children == null) return false;
            SetAllUIDict(webWindowTreeNode);
            //HMITree 初始化
            HMITree.ItemsSource = webWindowTreeNode.Children;
            // Start pages come from the project config here; Initial(string) differs only in
            // taking them from a name string.
            Dictionary<string, string> startUI = StartUIInitial();
            //HMIList 初始化
            HmiListInitial(startUI);
            return true;
        }

        public bool Initial(string nameDict)
        {
            if (_configApplet == null) return false;
            ObjectTreeNode webWindowTreeNode = WebWindowSelectionInitial();
            if (webWindowTreeNode == null || webWindowTreeNode.Children == null) return false;
            SetAllUIDict(webWindowTreeNode);
            //HMITree 初始化
            HMITree.ItemsSource = webWindowTreeNode.Children;
            // Names come from a comma-separated string, so the dictionary values stay empty until
            // SetStartUI looks the paths up in AllUIDict.
            Dictionary<string, string> startUI = NameHandleDictionary(nameDict);
            //HMIList 初始化
            HmiListInitial(startUI);
            return true;
        }
        /// <summary>
        /// Fills both controls straight from the given dictionaries instead of the project config;
        /// the tree receives raw key/value pairs through Items rather than ObjectTreeNodes through
        /// ItemsSource.
        /// </summary>
        public bool Initial(Dictionary<string, string> allUIDict,Dictionary<string,string> startUIDict)
        {
            if (startUIDict!=null)
            {
                StartUIDict = startUIDict;
                foreach (var dic in startUIDict)
                {
                    HMIList.Items.Add(dic.Key);
                }
            }
            if (allUIDict!=null)
            {
                AllUIDict = allUIDict;
                foreach (var dic in allUIDict)
                {
                    HMITree.Items.Add(dic);
                }
                // StartUIDict gets an empty dictionary only when page data is given without start
                // data; with both null nothing changes and true is still returned.
                if(startUIDict==null)    StartUIDict = new Dictionary<string, string>();
            }
          
            return true;
        }
        /// <summary>
        ///     清除全部已选择项
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RemoveAll_Click(object sender, RoutedEventArgs e)
        {
            // Clears only the list; StartUIDict keeps its entries until SetStartUI rebuilds it.
            HMIList.Items.Clear();
        }

        /// <summary>
        ///     上移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveUp_Click(object sender, RoutedEventArgs e)
        {
            HMIListHandle(1);
        }

        /// <summary>
        ///     下移
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveDown_Click(object sender, RoutedEventArgs e)
        {
            HMIListHandle(2);
        }

        /// <summary>
        ///     移除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            if (HMIList.SelectedItem != null) HMIList.Items.Remove(HMIList.SelectedItem);
        }
        /// <summary>
        ///     增加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            if (HMITree.SelectedItem != null)
            {
                var treeNode = HMITree.SelectedItem as ObjectTreeNode;
                // Only leaf nodes go on; a folder selection or an item that is not an
                // ObjectTreeNode does nothing, and JudgeListAdd applies further checks.
                if (treeNode != null && (treeNode.Children == null || treeNode.Children.Count < 1))
                {
                    JudgeListAdd(treeNode);
                }
            }
        }

        /// <summary>
        ///     全部添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddAll_Click(object sender, RoutedEventArgs e)
        {
            // Appends every AllUIDict caption not yet listed, keeping the existing entries in
            // place and adding the rest in dictionary enumeration order.
            if (AllUIDict == null) return;
            for (int i = 0; i < AllUIDict.Count; i++)
            {
                List<string> keyList = AllUIDict.Keys.ToList();
                string uIFilePath = keyList[i];
                if(!HMIList.Items.Contains(uIFilePath))
                        HMIList.Items.Add(uIFilePath);
            }
        }
        /// <summary>
        ///     置顶
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveTop_Click(object sender, RoutedEventArgs e)
        {
           HMIListHandle(3);
        }
        /// <summary>
        ///     置底
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MoveBottom_Click(object sender, RoutedEventArgs e)
        {
            HMIListHandle(4);
        }
        /// <summary>
        /// 处理HmiList的相关操作
        /// </summary>
        /// <param name="level">1代表上移，2代表下移，3代表置顶，4代表置底</param>
        private void HMIListHandle(int level)
        {
            // Each move inserts an item at its new index and then removes the old index, so the
            // count is restored after every step. Moving up with [A,B,C] and C selected (i=2):
            // Insert(1,C) gives [A,C,B,C], then RemoveAt(3) gives [A,C,B]. Nothing moves when no
            // item is selected or the item is already at that edge.
            if (HMIList.SelectedItem != null)
            {
                int i = HMIList.SelectedIndex;
                if (level==1&&i > 0)
                {
                        HMIList.Items.Insert(i - 1, HMIList.SelectedItem);
                        HMIList.Items.RemoveAt(i + 1);
                }
                else if(level == 2 && i + 1 < HMIList.Items.Count)
                {
                        // Moving down pulls the next item in front of the selected one: [A,B,C]
                        // with A selected (i=0): Insert(0,B) gives [B,A,B,C], then RemoveAt(2)
                        // gives [B,A,C].
                        HMIList.Items.Insert(i, HMIList.Items.GetItemAt(i + 1));
                        HMIList.Items.RemoveAt(i + 2);
                }
                else if (level == 3 && i > 0)
                {
                    HMIList.Items.Insert(0, HMIList.SelectedItem);
                        HMIList.Items.RemoveAt(i + 1);
                }
                else if (level == 4 && i < HMIList.Items.Count - 1)
                {
                    // Sends the selected item to the bottom by pulling each later item one place
                    // forward: [A,B,C] with A selected: j=0 gives [B,A,C], j=1 gives [B,C,A];
                    // Count stays 3, so the loop stops at j=2.
                    for (int j = i; j < HMIList.Items.Count-1; j++)
                    {
                        HMIList.Items.Insert(j, HMIList.Items.GetItemAt(j + 1));
                        HMIList.Items.RemoveAt(j + 2);
                    }
                    
                }
            }
            // Runs whether or not anything moved.
            HMIList.Focus();
        }

        private void HMITree_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicking a tree node acts like the add button, with the same leaf and
            // editable checks.
            Add_Click(sender,e);
        }
        /// <summary>
        ///     将HMIList中的项保存到StartUIDict中
        /// </summary>
        public void SetStartUI()
        {
            // Rebuilds StartUIDict from scratch in the list's current order; AllUIDict must
            // already be set, since every caption is looked up there.
            if (StartUIDict==null)
        StartUIDict = new Dictionary<string, string>();
            if(StartUIDict.Count>0 )StartUIDict.Clear();
			for (int i = 0; i < HMIList.Items.Count; i++)
            {
                if (HMIList.Items[i] != null)
                {
                    string startKey = HMIList.Items[i] as string;

                    string startValue="";
                    // The path is the AllUIDict value for the caption; a caption not found there
                    // leaves startValue as an empty string, and the entry is still stored with
                    // that empty path.
                    foreach (var allUi in AllUIDict.Where(allUi => startKey == allUi.Key))
                    {
                        startValue = allUi.Value;
                        break;
                    }
                    if (startValue!=null&&startKey!=null)
                        StartUIDict.Add(startKey, startValue);
                }
            }
        }

        private void JudgeListAdd(ObjectTreeNode treeNode)
        {
            // Only an editable node with a non-empty caption and path is listed, and only if its
            // caption is not already there, so this route never repeats a caption.
            if (treeNode == null) return;
            string startKey = treeNode.Caption;
            string startValue = treeNode.NodePath;
           if(!treeNode.IsEditable)
            return;
			if (!string.IsNullOrEmpty(startKey) && !string.IsNullOrEmpty(startValue))
                if (!HMIList.Items.Contains(startKey))
                    HMIList.Items.Add(startKey);
        }

        private ObjectTreeNode WebWindowSelectionInitial()
        {
            // The root is never shown; Initial binds only its children as the tree's top level.
            var root = new ObjectTreeNode();

            foreach (KeyValuePair<string, string> kvp in _configApplet.GetWebGraphicPages())
            {
                 ObjectTreeNode curNode = root;
                // Strips the project directory prefix and splits on backslashes; index 0 is
                // skipped, so the first folder under the project directory is not shown. Example:
                // a page keyed Main at Web\A\B.json under the project splits into [Web, A,
                // B.json]. A becomes a folder under the root, and B.json becomes a window node
                // captioned Main under A.
                string[] pathStrBuffer =
                    kvp.Value.Replace(ProjectConfigManager.GetInstance<IProject>().GetProjectDirectory() + "\\", "")
                        .Split(new[] { '\\' });
                for (int i = 1; i < pathStrBuffer.Length; i++)
                {
                    // Reuses an existing folder with the same caption; the !IsEditable test stops
                    // a folder from merging with a window node of that caption.
                    if (curNode.Children.Any(node => node.Caption == pathStrBuffer[i] && !node.IsEditable))
                    {
                        ObjectTreeNode temp =
                            curNode.Children.First(node => node.Caption == pathStrBuffer[i] && !node.IsEditable);
                        if (temp != null)
                        {
                            curNode = temp;
                            continue;
                        }
                    }
                    // Every segment not ending in .json becomes a new folder and the walk descends
                    // into it; the folder's NodePath is the full path of the page that first
                    // created it.
                    if(!pathStrBuffer[i].EndsWith(".json"))
                    {
                        ObjectTreeNode tem =ObjectTreeNodeInitial(pathStrBuffer[i], kvp.Value, false,
                            "../Resources/Images/Folder.png");
                        curNode.Children.Add(tem);

                        curNode = tem;
                    }
                    else
                    {
						// The window node is captioned with the page key, not the file name, and
						// carries the full path; curNode does not move, so the node stays a leaf.
						ObjectTreeNode tem= ObjectTreeNodeInitial(kvp.Key,kvp.Value,true,"../Resources/Images/Window.png");
                        curNode.Children.Add(tem);
                    }
                }
            }
            return root;
        }

        private Dictionary<string, string> StartUIInitial()
        {
            var listDictionary = new Dictionary<string, string>();
            // The start pages are copied into a new dictionary, which later becomes StartUIDict,
            // so clearing StartUIDict leaves the dictionary from GetStartPages untouched. A null
            // result gives an empty list.
            Dictionary<string, string> startPages = _configApplet.GetStartPages();
            if (startPages == null) return listDictionary;
            foreach (var sp in startPages)
            {
                listDictionary.Add(sp.Key, sp.Value);
            }
            return listDictionary;
        }

        private ObjectTreeNode ObjectTreeNodeInitial(string name, string path, bool isEditable, string imgPath)
        {
            var treeNode = new ObjectTreeNode();
            treeNode.Caption = name;
            treeNode.NodePath = path;
            treeNode.IsEditable = isEditable;
            treeNode.Icon = imgPath;
            return treeNode;
        }

        private Dictionary<string, string> NameHandleDictionary(string nameDict)
        {
            var listDictionary = new Dictionary<string, string>();
            if (string.IsNullOrEmpty(nameDict)) return listDictionary;
            // Each comma-separated name becomes a key with an empty path, e.g. "Main,Alarm" gives
            // Main and Alarm. Names are not trimmed, an empty segment as in "a,,b" becomes an
            // empty key, and a repeated name makes Add throw.
            string[] strs = nameDict.Split(',');
            for (int i = 0; i < strs.Length; i++)
            {
                listDictionary.Add(strs[i], "");
            }
            return listDictionary;
        }

        private void HmiListInitial(Dictionary<string, string> listDictionary)
        {
            if (listDictionary == null) return;
            // StartUIDict takes this very dictionary instance; the list is appended to rather than
            // cleared, so a second Initial call adds the names again.
            StartUIDict = listDictionary;
            foreach (KeyValuePair<string, string> dic in listDictionary)
            {
                HMIList.Items.Add(dic.Key);
            }
        }

        public void Dispose()
        {
            // Only the DataContext is released; the dictionaries and list items stay as they are.
            DataContext = null;
        }
    }
}
