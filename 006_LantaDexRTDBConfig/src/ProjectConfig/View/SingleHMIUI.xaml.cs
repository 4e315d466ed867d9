/*
 * Builds a tree of the current project's HMI graphic pages so the user can pick one page. Initial
 * fetches the HMI applet and turns each page's backslash-separated path into folder nodes plus one
 * editable page leaf. It then fills AllUIDict with caption-to-path entries for the editable leaves
 * and binds the top-level nodes to HMITree. GetSelectUI later reports the caption of the selected
 * leaf. Folder nodes are non-editable and are reused by caption, which keeps pages from the same
 * folder under one node.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.ProjectConfig.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HMI;

namespace LantaDex.RTDB.Config.ProjectConfig.View
{
    /// <summary>
    /// SingleHMIUI.xaml 的交互逻辑
    /// </summary>
    public partial class SingleHMIUI : UserControl
    {
        /// <summary>
        /// Keyed by page caption; when two leaves share a caption only the first path found is
        /// kept, and it stays null until Initial reaches SetAllUIDict.
        /// </summary>
        public Dictionary<string, string> AllUIDict { get; set; }
        public SingleHMIUI()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 设置左上角页头的文字
        /// </summary>
        /// <param name="leftLablContent"></param>
        /// <param name="rightLabelContent"></param>
        public void SetHeaderLabel(string leftLablContent, string rightLabelContent)
        {
            // Only the left label is changed, and only for a non-empty string; otherwise its
            // current content stays.
            if (!String.IsNullOrEmpty(leftLablContent))
            {
                LeftHeaderLabel.Content = leftLablContent;
            }
        }

        /// <summary>
        /// Depth-first walk: a child with no children, a non-empty caption and IsEditable set is
        /// added, and any child whose Children collection is non-null is walked in turn; existing
        /// entries are never overwritten.
        /// </summary>
        private void SetAllUIDict(ObjectTreeNode allUITreeNode)
        {
            if (allUITreeNode == null)
                return;
            if (AllUIDict == null)
                AllUIDict = new Dictionary<string, string>();
            for (int i = 0; i < allUITreeNode.Children.Count; i++)
            {
                string caption = allUITreeNode.Children[i].Caption;
                string nodePath = allUITreeNode.Children[i].NodePath;
                if ((allUITreeNode.Children[i].Children == null || allUITreeNode.Children[i].Children.Count < 1) 
                    && !String.IsNullOrEmpty(caption))
                {
                    if (allUITreeNode.Children[i].IsEditable && !AllUIDict.ContainsKey(caption))
                        AllUIDict.Add(caption, nodePath);
                }
                ObservableCollection<ObjectTreeNode> tempCollection = allUITreeNode.Children[i].Children;
                if (tempCollection != null)
                {
                    SetAllUIDict(allUITreeNode.Children[i]);
                }
            }
        }

        /// <summary>
        /// Returns false when there is no project or HMI applet, or when the built root has no
        /// child collection; in those cases neither AllUIDict nor the tree is touched.
        /// </summary>
        public bool Initial()
        {
            var hmiApplet = GetHmiApplet();
            if (hmiApplet == null)
                return false;
            var objectTreeNode = HmiUiInitial(hmiApplet);
            if (objectTreeNode == null || objectTreeNode.Children == null)
                return false;
            SetAllUIDict(objectTreeNode);
            HMITree.ItemsSource = objectTreeNode.Children;
            return true;
        }
        private void AddChildNode(ObjectTreeNode treeNode)
        {
            for (int i = 0; i < treeNode.Children.Count; i++)
            {
                ObjectTreeNode node = treeNode.Children[i];
                if (node == null)
                    return;
                JudgeListAdd(node);
                if (node.Children.Count > 0)
                    AddChildNode(node);
            }
        }
        private void JudgeListAdd(ObjectTreeNode treeNode)
        {
            if (treeNode == null)
                return;
            string caption = treeNode.Caption;
            string nodePath = treeNode.NodePath;
            if (!treeNode.IsEditable)
                return;
        }
        private ObjectTreeNode HmiUiInitial(HMIApplet hmiApplet)
        {
            ObjectTreeNode allUITreeNode = new ObjectTreeNode();
            #region MyRegion
            // 获取所有GraphicPage
            List<HMIPage> pageList = hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.ToList();
            foreach (HMIPage graphicPage in pageList)
            {
                var node = allUITreeNode;
                // Example: "Pages\Alarm\Main.xaml" splits into Pages, Alarm and Main.xaml; the
                // loop starts at index 1, so Pages never becomes a node, Alarm becomes or reuses a
                // folder under the root, and Main.xaml adds a leaf under Alarm.
                string[] pathStrBuffer = graphicPage.Path.Split('\\');
                for (int i = 1; i < pathStrBuffer.Length; i++)
                {
                    // Only non-editable nodes match, so a folder is never merged with a page leaf
                    // that has the same caption.
                    if (node.Children.Any(treenode => treenode.Caption == pathStrBuffer[i] && !treenode.IsEditable))
                    {
                        var findNode = node.Children.First(treenode => treenode.Caption == pathStrBuffer[i] && !treenode.IsEditable);
                        if (findNode != null)
                        {
                            node = findNode;
                            continue;
                        }
                    }

                    // 不以xaml结尾.那一定是目录,加目录到树形控件上
                    if (!pathStrBuffer[i].EndsWith(".xaml") && !pathStrBuffer[i].EndsWith(".json"))
                    {
                        ObjectTreeNode currentNode = ObjectTreeNodeInitial(pathStrBuffer[i], graphicPage.Path, false, "../../Resources/Images/Folder.png");
                        node.Children.Add(currentNode);
                        node = currentNode;
                    }
                    else // 加最后的文件到树形控件上
                    {
                        // The leaf is captioned with the page's Name rather than the file segment;
                        // a page listed twice yields two leaves.
                        ObjectTreeNode singleNode = ObjectTreeNodeInitial(graphicPage.Name, graphicPage.Path, true, "../../Resources/Images/Window.png");
                        node.Children.Add(singleNode);
                    }
                }
            }
            return allUITreeNode;
            #endregion
        }
        /// <summary>
        /// Builds one tree node; imgPath is a relative image resource path used as the node's icon.
        /// </summary>
        private ObjectTreeNode ObjectTreeNodeInitial(string name, string path, bool isEditable, string imgPath)
        {
            ObjectTreeNode node = new ObjectTreeNode();
            node.Caption = name;
            node.NodePath = path;
            node.IsEditable = isEditable;
            node.Icon = imgPath;
            return node;
        }
        /// <summary>
        /// 获取HmiApplet
        /// </summary>
        /// <returns></returns>
        private HMIApplet GetHmiApplet()
        {
            // Returns null when no project is open; the explicit cast throws if the applet
            // registered for HMIApplet has another type.
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project == null)
            {
                return null;
            }
            var appletBase = (HMIApplet)project.ProjectContext.GetServerApplet(typeof(HMIApplet));
            return appletBase;
        }
        /// <summary>
        /// Returns the caption only for an editable leaf; a folder or an empty selection gives an
        /// empty string.
        /// </summary>
        public string GetSelectUI()
        {
            if (HMITree.SelectedItem != null)
            {
                ObjectTreeNode treeNode = HMITree.SelectedItem as ObjectTreeNode;
                if (treeNode != null && (treeNode.Children == null || treeNode.Children.Count < 1) && treeNode.IsEditable)
                {
                    return treeNode.Caption;
                }
            }
            return String.Empty;
        }
        /// <summary>
        /// Only clears the data context.
        /// </summary>
        public void Dispose()
        {
            DataContext = null;
        }
    }
}
