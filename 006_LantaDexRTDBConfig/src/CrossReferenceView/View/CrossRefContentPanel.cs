using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.CrossReferenceView.ViewModel;

namespace LantaDex.RTDB.Config.CrossReferenceView.View
{
    /// <summary>
    /// The places a referenced object is used, as a tree (object, then the lines that use it); when editable
    /// each node has a check box that picks it for replacing.
    /// </summary>
    public class CrossRefContentPanel : UserControl
    {
        private readonly TreeView _treeView = new TreeView();

        /// <summary>
        /// Creates the panel.
        /// </summary>
        public CrossRefContentPanel()
        {
            var template = new HierarchicalDataTemplate(typeof(VisualNode)) { ItemsSource = new Binding("Children") };
            var row = new FrameworkElementFactory(typeof(StackPanel));
            row.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            var check = new FrameworkElementFactory(typeof(CheckBox));
            check.SetBinding(System.Windows.Controls.Primitives.ToggleButton.IsCheckedProperty, new Binding("Checked") { Mode = BindingMode.TwoWay });
            check.SetBinding(VisibilityProperty, new Binding("CheckBoxVisibility"));
            check.SetValue(VerticalAlignmentProperty, VerticalAlignment.Center);
            var icon = new FrameworkElementFactory(typeof(Image));
            icon.SetBinding(Image.SourceProperty, new Binding("IconPath"));
            icon.SetBinding(VisibilityProperty, new Binding("IconVisibility"));
            icon.SetValue(WidthProperty, 16.0);
            icon.SetValue(HeightProperty, 16.0);
            icon.SetValue(MarginProperty, new Thickness(2, 0, 2, 0));
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding("Content"));
            text.SetBinding(ToolTipProperty, new Binding("ToolTip"));
            row.AppendChild(check);
            row.AppendChild(icon);
            row.AppendChild(text);
            template.VisualTree = row;
            _treeView.ItemTemplate = template;
            Content = _treeView;
        }

        /// <summary>
        /// Whether the nodes show check boxes.
        /// </summary>
        public bool Editable { get; private set; }

        /// <summary>
        /// The node shown (its children are the tree's top nodes).
        /// </summary>
        public VisualNode Node { get; private set; }

        /// <summary>
        /// Shows the node (nothing for null); editable shows the check boxes.
        /// </summary>
        public void Init(VisualNode node, bool editable)
        {
            Node = node;
            Editable = editable;
            if (node != null)
            {
                SetCheckBoxVisibility(node, editable ? Visibility.Visible : Visibility.Collapsed);
            }
            _treeView.ItemsSource = node == null ? null : node.Children;
        }

        private static void SetCheckBoxVisibility(VisualNode node, Visibility visibility)
        {
            node.CheckBoxVisibility = visibility;
            foreach (var child in node.Children)
            {
                SetCheckBoxVisibility(child, visibility);
            }
        }
    }
}
