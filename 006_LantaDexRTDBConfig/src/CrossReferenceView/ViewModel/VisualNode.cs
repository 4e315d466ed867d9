/*
 * View-model node for the cross-reference tree, with checkbox, icon, text and tooltip bound
 * through change notifications. A node is built either from a CrossRefModel, giving an object or
 * type node, or from a CrossRefInfo list, giving a reference row. The factory methods attach each
 * new node to its parent's Children. CheckDown and CheckUp keep the check state consistent down
 * and up the tree, and GetCrossRefInfos gathers the references under checked nodes. Tighten and
 * Loosen merge and split leaf rows that share a script line number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DIAView.Common.CrossReferenceModel.Common;
using DIAView.Common.CrossReferenceModel.Model;
using Delta.Windows.ControlCommon;
using System.Collections.ObjectModel;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.CrossReferenceView.ViewModel
{
    public class VisualNode : NotificationObject
    {
        private bool _checked;
        private string _iconPath;
        private string _content;
        private string _toolTip;
        private ObservableCollection<VisualNode> _children;
        /// <summary>
        /// Set once at construction; Clone passes it on, so a clone has the same parent.
        /// </summary>
        private readonly VisualNode _parent;
        private Visibility _iconVisibility;
        private Visibility _checkBoxVisibility;

        public bool Checked
        {
            get { return _checked; }
            set
            {
                if (_checked != value)
                {
                    _checked = value;
                    RaisePropertyChanged("Checked");
                }
            }
        }

        /// <summary>
        /// Propagates state upward. A parent is checked when any child is checked and unchecked
        /// when none is, and recursion continues only while the parent actually changes. Example:
        /// unchecking the last checked child of a checked parent clears that parent, then repeats
        /// the test for the grandparent.
        /// </summary>
        internal void CheckUp()
        {
            if (Parent == null) return;
            if (Parent.Children.Any(item => item.Checked))
            {
                if (Parent.Checked)
                {
                    return;
                }
                Parent.Checked = true;
                Parent.CheckUp();
            }
            else
            {
                if (Parent.Checked)
                {
                    Parent.Checked = false;
                    Parent.CheckUp();
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Sets this node and every descendant to the same state; ancestors are left to CheckUp.
        /// </summary>
        internal void CheckDown(bool check)
        {
            Checked = check;
            if (Children.Count == 0)
            {
                return;
            }
            foreach (var node in Children)
            {
                node.CheckDown(check);
            }
        }

        public string IconPath
        {
            get { return _iconPath; }
            set
            {
                if (_iconPath != value)
                {
                    _iconPath = value;
                    RaisePropertyChanged("IconPath");
                }
            }
        }
        public string Content
        {
            get { return _content; }
            set
            {
                if (_content != value)
                {
                    _content = value;
                    RaisePropertyChanged("Content");
                }
            }
        }
        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                if (_toolTip != value)
                {
                    _toolTip = value;
                    RaisePropertyChanged("ToolTip");
                }
            }
        }


        public Visibility IconVisibility
        {
            get { return _iconVisibility; }
            set
            {
                if (_iconVisibility != value)
                {
                    _iconVisibility = value;
                    RaisePropertyChanged("IconVisibility");
                }
            }
        }
        public Visibility CheckBoxVisibility
        {
            get { return _checkBoxVisibility; }
            set
            {
                if (_checkBoxVisibility != value)
                {
                    _checkBoxVisibility = value;
                    RaisePropertyChanged("CheckBoxVisibility");
                }
            }
        }
        public VisualNode Parent
        {
            get { return _parent; }
        }

        public ObservableCollection<VisualNode> Children
        {
            // Created on first read, so Children is never null.
            get { return _children ?? (_children = new ObservableCollection<VisualNode>()); }
        }

        /// <summary>
        /// Set for nodes built from a model; rows built from infos leave it null.
        /// </summary>
        public CrossRefModel CrossRefModel { get; set; }
        /// <summary>
        /// Holds the references of a row node; it stays null on model nodes.
        /// </summary>
        public List<CrossRefInfo> CrossRefInfo { get; set; }

        public VisualNode(VisualNode parent, CrossRefModel crossRefModel)
        {

            _parent = parent;

            CrossRefModel = crossRefModel;
        }
        public VisualNode(VisualNode parent, List<CrossRefInfo> crossRefInfo)
        {

            _parent = parent;

            CrossRefInfo = crossRefInfo;

        }

        /// <summary>
        /// Shallow copy. The CrossRefInfo list is shared and Children is not copied. The clone is
        /// also not added to the parent's Children, so the caller must insert it.
        /// </summary>
        internal VisualNode Clone()
        {
            return new VisualNode(_parent, CrossRefModel)
            {
                CrossRefInfo = CrossRefInfo,
                CheckBoxVisibility = CheckBoxVisibility,
                Checked = Checked,
                Content = Content,
                IconPath = IconPath,
                IconVisibility = IconVisibility,
                ToolTip = ToolTip,
            };

        }

        /// <summary>
        /// Returns null, adding nothing to parent, when the model is neither an object nor has a
        /// display name. IconPath stays null when DisplayType has no entry in IconResource.
        /// </summary>
        public static VisualNode GetVisualNode(VisualNode parent, CrossRefModel crossRefModel)
        {
            if (crossRefModel.ModelInfo.IsObj || !string.IsNullOrEmpty(crossRefModel.ModelInfo.TypeInfo.DisplayName))
            {
                var visualNode = new VisualNode(parent, crossRefModel);
                if (parent != null)
                {
                    parent.Children.Add(visualNode);
                }
                var typeInfo = crossRefModel.ModelInfo.TypeInfo;

                //填充subject标题
                if (crossRefModel.ModelInfo.IsObj)
                {
                    visualNode.Content = crossRefModel.Name;
                }
                // Assigned after the object name, so a non-empty DisplayName wins over Name.
                if (!string.IsNullOrEmpty(typeInfo.DisplayName))
                {
                    visualNode.Content = typeInfo.DisplayName;
                }
                //填充图片
                if (IconResource.ImagePathDictionary.ContainsKey(typeInfo.DisplayType))
                {
                    visualNode.IconPath = IconResource.ImagePathDictionary[typeInfo.DisplayType];
                }
                return visualNode;
            }
            return null;
        }
        /// <summary>
        /// Creates one leaf per info, each with its own one-element list, so Tighten can later
        /// merge rows by appending to it. The icon comes from the terminal's display type.
        /// </summary>
        internal static List<VisualNode> GetVisualNode(VisualNode parent, IEnumerable<CrossRefInfo> crossRefInfos)
        {
            var list = new List<VisualNode>();
            foreach (var crossRefInfo in crossRefInfos)
            {
                var visualNode = new VisualNode(parent, new List<CrossRefInfo> { crossRefInfo })
                {
                    // Example: TotalRows 5 and LineNum 3 give the Row resource text, then "3 ",
                    // then the line text; a one-row script shows just the line.
                    Content = (crossRefInfo.ScriptInfo.TotalRows > 1 ? Resource.Row + crossRefInfo.ScriptInfo.LineNum + " " : string.Empty) + crossRefInfo.ScriptInfo.CurrentLine
                };
                if (parent != null)
                {
                    parent.Children.Add(visualNode);
                }
                if (IconResource.ImagePathDictionary.ContainsKey(crossRefInfo.Terminal.ModelInfo.TypeInfo.DisplayType))
                {
                    visualNode.IconPath = IconResource.ImagePathDictionary[crossRefInfo.Terminal.ModelInfo.TypeInfo.DisplayType];
                }
                list.Add(visualNode);
            }
            return list;
        }

        /// <summary>
        /// Returns the leaves under this node in depth-first order, or this node itself when it has
        /// no children.
        /// </summary>
        public List<VisualNode> GetRootNode()
        {
            var list = new List<VisualNode>();
            if (Children.Count == 0)
            {
                list.Add(this);
            }
            else
            {
                foreach (var child in Children)
                {
                    list.AddRange(child.GetRootNode());
                }
            }
            return list;
        }

        //紧缩
        internal void Tighten()
        {
            CheckBoxVisibility = Visibility.Collapsed;
            // Only the first child is tested, so this level is treated as a level of leaves
            // whenever that child has no children. A single leaf child goes to the else branch and
            // is left as it is.
            if (Children.Count > 1 && Children[0].Children.Count == 0)
            {
                var lineNumDic = new Dictionary<int, List<VisualNode>>();
                foreach (var child in Children)
                {
                    child.CheckBoxVisibility = Visibility.Collapsed;
                    if (child.CrossRefInfo.Count > 0)
                    {
                        var crossRefInfo = child.CrossRefInfo[0];
                        // Each child is keyed by the LineNum of its first info only.
                        lineNumDic.AddKeyValue(crossRefInfo.ScriptInfo.LineNum, child);
                    }
                }
                foreach (var item in lineNumDic)
                {
                    if (item.Value.Count > 1)
                    {
                        var baseNode = item.Value[0];
                        for (var index = 1; index < item.Value.Count; index++)
                        {
                            // The kept node keeps its own Content and icon; only its info list
                            // grows.
                            baseNode.CrossRefInfo.Add(item.Value[index].CrossRefInfo[0]);
                            Children.Remove(item.Value[index]);
                        }
                    }
                }
            }
            else
            {
                foreach (var visualNode in Children)
                {
                    visualNode.Tighten();
                }
            }
        }
        //放松
        internal void Loosen()
        {
            // Shows checkboxes on the root and on nodes with more than one child.
            if (Parent == null || Children.Count > 1)
            {
                CheckBoxVisibility = Visibility.Visible;
            }
            else
            {
                CheckBoxVisibility = Visibility.Collapsed;
            }

            // At the level whose first child is a leaf, each leaf holding several infos is split
            // into one node per info. Deeper levels are handled by recursion.
            if (Children.Count > 0 && Children[0].Children.Count == 0)
            {
                // A snapshot is iterated because clones are inserted into Children during the
                // loop.
                var childList = Children.ToList();
                foreach (var child in childList)
                {
                    child.CheckBoxVisibility = Visibility.Visible;
                    if (child.CrossRefInfo.Count <= 1)
                    {
                        continue;
                    }
                    var list = child.CrossRefInfo;
                    // The original keeps the first info; the clones share its Content and icon.
                    child.CrossRefInfo = new List<CrossRefInfo> { list[0] };
                    var current = child;
                    for (var index = 1; index < list.Count; index++)
                    {
                        var newNode = child.Clone();
                        newNode.CrossRefInfo = new List<CrossRefInfo> { list[index] };
                        // Inserting after current keeps the original order: infos a, b, c become
                        // rows a, b, c in place.
                        Children.Insert(Children.IndexOf(current) + 1, newNode);
                        current = newNode;
                    }
                }
            }
            else
            {
                foreach (var child in Children)
                {
                    child.Loosen();
                }
            }
        }
        //获取选中的所有节点
        public List<CrossRefInfo> GetCrossRefInfos()
        {
            if (CrossRefInfo != null && Checked)
            {
                return CrossRefInfo;
            }
            else
            {
                var list = new List<CrossRefInfo>();
                if (Children.Count > 0)
                {
                    foreach (var child in Children)
                    {
                        list.AddRange(child.GetCrossRefInfos());
                    }
                }
                return list;
            }
        }
    }
}
