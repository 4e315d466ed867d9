/*
 * Holds one node of the search-result tree shown in the UI: its display name, readable path, icon,
 * expansion and highlight flags, and an observable list of children. Children are attached through
 * AddNode, which is the only place that sets the back-link to the parent, so a node added straight
 * to ChildrenNode has no ParentNode. Nodes sort by Name and can be copied without their children
 * or parent.
 */
using DIAView.Common.Project;
using SCADA.HMI.Windows;
using SCADA.RTDB.Framework;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using DVStudio.WindowSearchAndReplace.Helper;

namespace DVStudio.WindowSearchAndReplace.WindowControl.Model
{
    /// <summary>
    /// 转跳可视化树节点类型
    /// </summary>
    public class SearchResultTreeNode : IComparable, ICloneable
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public SearchResultTreeNode()
        {
            // The child list is created up front so AddNode and bindings never see null.
            this.ChildrenNode = new ObservableCollection<SearchResultTreeNode>();
        }
        #endregion

        #region UI绑定属性
        /// <summary>
        /// 编辑节点是否打开菜单
        /// </summary>
        public bool IsOpenContextMenu { get; set; }

        /// <summary>
        /// 搜索的内容
        /// </summary>
        public string SearchContent { get; set; }

        /// <summary>
        /// 是否高亮
        /// </summary>
        public bool IsHightLight { get; set; }

        /// <summary>
        /// 节点中包含的子节点
        /// </summary>
        public ObservableCollection<SearchResultTreeNode> ChildrenNode { get; set; }
        /// <summary>
        /// 节点的路径，用于展示可读路径
        /// </summary>
        public string NamePath { get; set; }


        /// <summary>
        /// 节点上展示的名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 节点图标
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// Set only by AddNode; it stays null for the root and for copies made by Clone.
        /// </summary>
        public SearchResultTreeNode ParentNode { get; private set; }
        /// <summary>
        /// 设置是否展开
        /// </summary>
        public bool IsExpand { get; set; }

        /// <summary>
        /// 窗体路径
        /// </summary>
        public string WindowPath { get; set; }

        public Visibility IconVisibility
        {
            get
            {
                // Computed from Icon on each read; a null or empty icon path, as left by a failed
                // icon lookup, hides the icon instead of showing an empty image.
                if (string.IsNullOrEmpty(this.Icon))
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// let user knows what I can do
        /// </summary>
        public string ObjectType { get; set; }

        #endregion
        #region proc
        public void AddNode(SearchResultTreeNode childNode)
        {
            // The parent is linked before the add, so handlers reacting to the collection change
            // already see ParentNode set.
            childNode.ParentNode = this;
            this.ChildrenNode.Add(childNode);
        }

        public int CompareTo(object obj)
        {
            SearchResultTreeNode other = obj as SearchResultTreeNode;
            // Culture-aware comparison of Name; a null Name sorts before any non-null one.
            return string.Compare(this.Name, other.Name);
        }

        public object Clone()
        {
            // The copy gets a fresh empty ChildrenNode, no ParentNode, and default IsHightLight
            // and IsOpenContextMenu, so only the node's own display data is carried over.
            SearchResultTreeNode node = new SearchResultTreeNode()
            {
                SearchContent = this.SearchContent,
                Name = this.Name,
                ObjectType = this.ObjectType,
                WindowPath = this.WindowPath,
                NamePath =this.NamePath,
                Icon =this.Icon,
                IsExpand =this.IsExpand
            };

            return node;
        }
        #endregion
    }
}
