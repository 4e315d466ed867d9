/*
 * Variable picker built from two trees. tree1 shows the group hierarchy, and tree2 lists the
 * variables of the selected group, filtered from a flat list by parent name, level and parent
 * path. On opening, it tries to preselect a variable path taken from the active grid cell, or else
 * the path chosen last time. Picking a variable stores its path in SelectVariable and in a static
 * shared by all instances, then closes with DialogResult true.
 */
using LantaDex.HMI.Core;
using LantaDex.HMI.Core.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// Interaction logic for RealTimeVariableWindow.xaml
    /// </summary>
    public partial class RealTimeVariableWindow : Window
    {
        /// <summary>
        /// Static, so the last confirmed path survives between openings of the window.
        /// </summary>
        public static string LastSelectedVarPath;
        private string _lastSelectedVar;
        private ExternVariableInfo _varInfo;

        private readonly DiaViewMainControl _control;

        /// <summary>
        /// Result read by the caller after the dialog returns true.
        /// </summary>
        public string SelectVariable;

        public RealTimeVariableWindow()
        {
            this.InitializeComponent();
        }
        public RealTimeVariableWindow(ExternVariableInfo info, DiaViewMainControl control) : this()
        {
            this.Owner = Application.Current.MainWindow;
            _varInfo = info;
            _control = control;
            SetLastSelectedVar();
            // Expansion waits for Loaded because it fills tree2 and generates containers, which
            // need the window's visual tree.
            this.Loaded += RealTimeVariableWindow_Loaded;
        }
        /// <summary>
        /// 设置最后一次选择的变量组合地址
        /// 如果单元格为空，则设为历史组合地址
        /// 如果单元格不为空，则取出其中的可解析组合地址
        /// 如果单元格内容不可解析则设为历史组合地址
        /// </summary>
        private void SetLastSelectedVar()
        {
            var currentCell = _control.ActiveGrid.CurrentCell;
            if (currentCell != null)
            {
                _lastSelectedVar = _control.ActiveGrid.Model[currentCell.RowIndex, currentCell.ColumnIndex].CellValue?.ToString();
                // Matches "Var." followed by letters, digits, underscores, dots or CJK characters,
                // case-insensitively. For example, a cell holding "=Var.Tank1.Level+1" yields
                // "Var.Tank1.Level".
                string pattern = @"Var\.[_a-z0-9\u4E00-\u9FA5\.]+";
                var m = Regex.Match(_lastSelectedVar ?? string.Empty, pattern, RegexOptions.IgnoreCase);
                // A failed match has an empty Value, which sends control to the fallback branch.
                if(m != null &&m.Groups.Count > 0 && !string.IsNullOrWhiteSpace(m.Groups[0].Value))
                {
                    _lastSelectedVar = m.Groups[0].Value;
                }
                else
                {
                    _lastSelectedVar = LastSelectedVarPath;
                }
            }
            else
            {
                _lastSelectedVar = LastSelectedVarPath;
            }
        }

        private List<Node> sourceNodes = new List<Node>();
        private void RealTimeVariableWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Assigned before expanding, because the expansion looks up the final path segment in
            // sourceNodes.
            sourceNodes = _varInfo.SourceChilds;
            if (!string.IsNullOrWhiteSpace(_lastSelectedVar))
            {
                this.ExpandToLastSelectedVar();
            }
            // The expand flags are set on the group nodes before they are given to tree1.
            tree1.ItemsSource = _varInfo.GroupNames;
        }
        private void ExpandToLastSelectedVar()
        {
            // Wraps GroupNames in a temporary root so the first path segment is matched against
            // the top-level groups. Groups named by the StructVar or VariableDictionary resources
            // are read as "Var".
            var arr = this._lastSelectedVar.Split('.');
            var rootNode = new Node() { Nodes = this._varInfo.GroupNames };
            ExpandVarNodeRecursively(rootNode, null, 0, arr, n => n.Name == Resource.StructVar || n.Name == Resource.VariableDictionary ? "Var" : n.Name);
        }
        /// <summary>
        /// Depth-first walk in which index is the path segment to match at this depth. Each match
        /// wraps the parent's onFind in a new action, so ancestors are expanded only when the final
        /// variable is actually found.
        /// </summary>
        private Node ExpandVarNodeRecursively(Node node, Action onFind, int index, string[] paths, Func<Node, string> getName)
        {
            if (index > paths.Length - 1) return null;

            foreach (var n in node.Nodes)
            {
                if (getName(n).Equals(paths[index], StringComparison.OrdinalIgnoreCase))
                {
                    //原node.Name也有可能为Var或StructVar，和getName逻辑相同
                    Action action = () =>
                    {
                        onFind?.Invoke();
                        n.IsExpand = true;
                    };
                    // Here n is the parent of the last segment. For "Var.Group1.Tank1", index 1
                    // matches Group1 and Tank1 is looked up in sourceNodes.
                    if (index == paths.Length - 2)
                    {
                        var childNode = this.sourceNodes.FirstOrDefault(w =>
                        w.ParentName == n.Name &&
                        w.Level == n.Level &&
                        w.ParentPath == n.AbsolutePath &&
                        w.Name == paths[index + 1]);
                        if (childNode != null)
                        {
                            action?.Invoke();
                            // Children in sourceNodes carry the parent's Level value, so they are
                            // filtered on equal Level as well as name and path.
                            tree2.ItemsSource = this.sourceNodes.FindAll(w => w.ParentName == n.Name && w.Level == n.Level && w.ParentPath == n.AbsolutePath);
                            // UpdateLayout forces tree2 to generate item containers. Without it,
                            // ContainerFromItem can return null and nothing gets selected.
                            this.tree2.UpdateLayout();
                            var item = this.tree2.ItemContainerGenerator.ContainerFromItem(childNode) as TreeViewItem;
                            if(item != null)
                            {
                                item.Focus();
                                item.IsSelected = true;
                            }
                            return n;
                        }
                    }

                    // The result of the recursive call is not checked, so the remaining siblings
                    // are still searched.
                    this.ExpandVarNodeRecursively(n, action, index + 1, paths, getName);
                }
            }
            return null;
        }
        private void tree1_MouseDoubleClick_1(object sender, MouseButtonEventArgs e)
        {
            var control = sender as TreeView;
            if (control.SelectedItem == null)
                return;

            var node = control.SelectedItem as Node;
            if (node == null) return;

            // Top-level nodes (empty ParentPath) get a "Var." prefix. Deeper nodes use their full
            // path, with a leading "Struct" replaced once, so "Struct.Motor.Speed" becomes
            // "Var.Motor.Speed".
            SelectVariable = node.ParentPath == "" ? "Var." + node.Name : node.AbsolutePath;
            if (SelectVariable.StartsWith("Struct"))
            {
                Regex _regex = new Regex("Struct");
                SelectVariable = _regex.Replace(SelectVariable, "Var", 1);
            }

            LastSelectedVarPath = SelectVariable;
            DialogResult = true;
        }

        /// <summary>
        /// Confirms the tree2 selection using the same path rules as double-clicking in tree1.
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            if (tree2.SelectedItem == null)
                return;

            var node = tree2.SelectedItem as Node;
            if (node == null) return;

            SelectVariable = node.ParentPath == "" ? "Var." + node.Name : node.AbsolutePath;
            if (SelectVariable.StartsWith("Struct"))
            {
                Regex _regex = new Regex("Struct");
                SelectVariable = _regex.Replace(SelectVariable, "Var", 1);
            }

            LastSelectedVarPath = SelectVariable;
            DialogResult = true;
        }
        /// <summary>
        /// Looks in the application resource dictionary first and falls back to the resource
        /// manager. The result can be null when neither has the key.
        /// </summary>
        internal string GetResource(string keyName)
        {
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                return Application.Current.Resources[keyName].ToString();
            }

            return LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);
        }

        /// <summary>
        /// Closes without setting DialogResult, so ShowDialog returns false and LastSelectedVarPath
        /// is unchanged.
        /// </summary>
        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void tree1_SelectedItemChanged_1(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (tree1.SelectedItem == null || this.sourceNodes == null || this.sourceNodes.Count == 0)
                return;
            var node = tree1.SelectedItem as Node;
            // Shows the direct children of the selected group, using the same three-field filter
            // as the preselection.
            tree2.ItemsSource = this.sourceNodes.FindAll(w => w.ParentName == node.Name && w.Level == node.Level && w.ParentPath == node.AbsolutePath);
        }
    }
    /// <summary>
    /// Tree item shared by both trees. Nodes holds group children for tree1, while variables are
    /// linked to their group only through ParentName, Level and ParentPath.
    /// </summary>
    public class Node
    {
        public Node()
        {
            this.Nodes = new List<Node>();
            this.ParentName = "";
        }
        public string Name { get; set; }
        public int Level { get; set; }
        public string AbsolutePath { get; set; }
        public string ParentName { get; set; }
        public string ParentPath { get; set; }
        public bool IsExpand { get; set; }
        public List<Node> Nodes { get; set; }
    }
    /// <summary>
    /// GroupNames is the hierarchy shown in tree1. SourceChilds is the flat variable list that
    /// tree2 is filtered from.
    /// </summary>
    public class ExternVariableInfo
    {
        public ExternVariableInfo()
        {
            this.SourceChilds = new List<Node>();
            this.GroupNames = new List<Node>();
        }
        public List<Node> SourceChilds { get; set; }
        public List<Node> GroupNames { get; set; }
    }

}
