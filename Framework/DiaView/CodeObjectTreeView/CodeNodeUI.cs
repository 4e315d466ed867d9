using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using DiaView.CodeEditCommon;
using DIAView.Common.Project;
using DIAView.Common.Script;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Variable;

namespace DiaView.CodeObjectTreeView
{
    /// <summary>
    /// The tree of the project's objects that scripts and expressions reach ("Sys", "Var", "Alarm"...), in a
    /// tab named "ProjectTreeView". A click on a node raises LeftMouseDown, a double click DoubleMouseDown,
    /// both with the node as original source.
    /// </summary>
    public class CodeNodeUI : UserControl, IDisposable
    {
        public static readonly RoutedEvent LeftMouseDownEvent = EventManager.RegisterRoutedEvent("LeftMouseDown", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(CodeNodeUI));
        public static readonly RoutedEvent DoubleMouseDownEvent = EventManager.RegisterRoutedEvent("DoubleMouseDown", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(CodeNodeUI));

        private static readonly SCADA.RTDB.Model.SystemVariable.SystemVariable SystemVariable = new SCADA.RTDB.Model.SystemVariable.SystemVariable();

        private readonly TabControl _tabControl = new TabControl();
        private readonly TreeView _treeView = new TreeView();

        /// <summary>
        /// Creates the tree.
        /// </summary>
        public CodeNodeUI()
        {
            var template = new HierarchicalDataTemplate(typeof(CodeObjectNode)) { ItemsSource = new Binding("ChildrenNode") };
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding("Name"));
            template.VisualTree = text;
            _treeView.ItemTemplate = template;
            var itemStyle = new Style(typeof(TreeViewItem));
            itemStyle.Setters.Add(new Setter(TreeViewItem.IsExpandedProperty, new Binding("IsExpand") { Mode = BindingMode.TwoWay }));
            itemStyle.Setters.Add(new Setter(TreeViewItem.IsSelectedProperty, new Binding("IsSelected") { Mode = BindingMode.TwoWay }));
            _treeView.ItemContainerStyle = itemStyle;
            _treeView.SelectedItemChanged += TreeView_SelectedItemChanged;
            _treeView.MouseDoubleClick += TreeView_MouseDoubleClick;

            _tabControl.Items.Add(new TabItem { Name = "ProjectTreeView", Header = "Project", Content = _treeView });
            _tabControl.SelectionChanged += TabControl_SelectionChanged;
            Content = _tabControl;
        }

        /// <summary>
        /// Raised when a node is clicked (selected).
        /// </summary>
        public event RoutedEventHandler LeftMouseDown
        {
            add { AddHandler(LeftMouseDownEvent, value); }
            remove { RemoveHandler(LeftMouseDownEvent, value); }
        }

        /// <summary>
        /// Raised when a node is double-clicked.
        /// </summary>
        public event RoutedEventHandler DoubleMouseDown
        {
            add { AddHandler(DoubleMouseDownEvent, value); }
            remove { RemoveHandler(DoubleMouseDownEvent, value); }
        }

        /// <summary>
        /// Raised when another tab is chosen; the sender is the tab control.
        /// </summary>
        public event EventHandler OnTreeViewSelectionChangedEvent;

        /// <summary>
        /// The root; its children are the objects of the keys given to Initialize, in their order (the
        /// variables are followed by their struct-variable tree).
        /// </summary>
        public CodeObjectNode ProjectRootNode { get; private set; }

        /// <summary>
        /// What the tree was opened for.
        /// </summary>
        public ViewRight ViewRight { get; private set; }

        /// <summary>
        /// Selects the node of that path (e.g. "Var.Group1.Tag1" selects "Var.Group1"), expanding the way.
        /// </summary>
        public string SelectFullPath
        {
            set { SelectPath(value, false); }
        }

        /// <summary>
        /// Fills the tree with the objects of the open project named by keys (comma separated).
        /// </summary>
        public void Initialize(UserProgramInterface programInterface, ViewRight viewRight, string keys)
        {
            ViewRight = viewRight;
            ProjectRootNode = new CodeObjectNode("Project", null, string.Empty, false);
            foreach (var key in (keys ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(k => k.Trim()))
            {
                var nodeObject = GetRootObject(key);
                if (nodeObject == null)
                {
                    continue;
                }
                ProjectRootNode.AddChild(NodeUtil.CreateNode(key, nodeObject, string.Empty, false));
                if (nodeObject is VariableGroup)
                {
                    ProjectRootNode.AddChild(NodeUtil.CreateNode(key, nodeObject, string.Empty, true));
                }
            }
            _treeView.ItemsSource = ProjectRootNode.ChildrenNode;
        }

        /// <summary>
        /// The node of the system variables; null when the tree has none.
        /// </summary>
        public CodeObjectNode GetSysPropertys()
        {
            return ProjectRootNode?.ChildrenNode.FirstOrDefault(n => n.NodeObject is SCADA.RTDB.Model.SystemVariable.SystemVariable);
        }

        /// <summary>
        /// Selects, in the struct tree, the struct variable that holds the element of that path.
        /// </summary>
        public void SetElemetPath(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath) || !fullPath.Contains("."))
            {
                return;
            }
            SelectPath(fullPath, true);
        }

        /// <summary>
        /// Selects the struct variable of that path in the struct tree.
        /// </summary>
        public void SetStructPath(string fullPath)
        {
            if (string.IsNullOrEmpty(fullPath))
            {
                return;
            }
            SelectPath(fullPath + ".", true);
        }

        /// <summary>
        /// Lets go of the tree.
        /// </summary>
        public void Dispose()
        {
            _treeView.SelectedItemChanged -= TreeView_SelectedItemChanged;
            _treeView.MouseDoubleClick -= TreeView_MouseDoubleClick;
            _tabControl.SelectionChanged -= TabControl_SelectionChanged;
            _treeView.ItemsSource = null;
        }

        private static object GetRootObject(string key)
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            switch (key)
            {
                case "Sys":
                    return SystemVariable;
                case "Record":
                    return (project?.ServerApplets["HistoryVariable"] as SCADA.RTDB.Model.HistoryVariable.HistoryVariableApplet)?.RootGroup;
                case "VarRecord":
                    return (project?.ServerApplets["VarRecord"] as LantaDex.RTDB.HDA.Applet.HistoryApplet)?.StorageModel;
                case "HistRecord":
                    return (project?.ServerApplets["HistGroupsStorage"] as SCADA.RTDB.Model.HistGroupsStorage.HistGroupsStorageApplet)?.RootGroup;
                case "Operation":
                    return (project?.ServerApplets["Operation"] as SCADA.RTDB.Model.Operation.OperationApplet)?.RootGroup;
                default:
                    return ProjectConfigManager.GetInstance(key);
            }
        }

        // Walks down the path's parts from the top node of its first part (the struct tree when inStruct) to the
        // deepest node found, and selects it; the last part is left out (a variable or element name).
        private void SelectPath(string fullPath, bool inStruct)
        {
            if (ProjectRootNode == null || string.IsNullOrEmpty(fullPath))
            {
                return;
            }
            var parts = fullPath.Split('.');
            var node = ProjectRootNode.ChildrenNode.FirstOrDefault(n => n.IsStruct == inStruct && string.Equals(n.Name, parts[0], StringComparison.OrdinalIgnoreCase));
            if (node == null)
            {
                return;
            }
            for (int i = 1; i < parts.Length - 1; i++)
            {
                node.Expand();
                var child = node.ChildrenNode.FirstOrDefault(n => string.Equals(n.Name, parts[i], StringComparison.OrdinalIgnoreCase));
                if (child == null)
                {
                    break;
                }
                node = child;
            }
            node.IsSelected = true;
        }

        private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var node = e.NewValue as CodeObjectNode;
            if (node != null)
            {
                RaiseEvent(new RoutedEventArgs(LeftMouseDownEvent, node));
            }
        }

        private void TreeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var node = _treeView.SelectedItem as CodeObjectNode;
            if (node != null)
            {
                RaiseEvent(new RoutedEventArgs(DoubleMouseDownEvent, node));
            }
        }

        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource == _tabControl)
            {
                OnTreeViewSelectionChangedEvent?.Invoke(_tabControl, EventArgs.Empty);
            }
        }
    }
}
