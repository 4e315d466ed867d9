using System.Collections.Generic;
using System.Windows.Controls;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Designer.View;
using Newtonsoft.Json.Linq;
using SCADA.HMI.Windows.HMIGroups;
using SCADA.HMI.Windows.HMIWindows;

namespace DiaView.HMIBrowseControl
{
    /// <summary>
    /// The tree of the elements of the page being edited: a desktop panel's elements (picking one
    /// selects it in the designer) or the nodes of a web page's JSON.
    /// </summary>
    public class BrowseControl : UserControl
    {
        private readonly TreeView _tree = new TreeView();

        public BrowseControl()
        {
            Content = _tree;
            _tree.SelectedItemChanged += (s, e) =>
            {
                var item = e.NewValue as TreeViewItem;
                var designer = UserControl as HMIElementDesigner;
                if (designer != null && item != null && item.Tag is HMIElement)
                {
                    designer.SelectedObject = item.Tag;
                }
            };
        }

        /// <summary>
        /// The page's editor.
        /// </summary>
        public UserControl UserControl { get; private set; }

        /// <summary>
        /// Shows the tree of a desktop panel (HMIPanel) or a web page (JToken) edited by the control;
        /// null shows nothing.
        /// </summary>
        public void Initial(object root, UserControl control)
        {
            UserControl = control;
            _tree.Items.Clear();
            var panel = root as HMIPanel;
            var token = root as JToken;
            if (panel != null)
            {
                _tree.Items.Add(Node(panel.Name, panel, panel.Children));
            }
            else if (token != null)
            {
                _tree.Items.Add(Node(token));
            }
        }

        private static TreeViewItem Node(string header, object tag, IEnumerable<HMIElement> children)
        {
            var item = new TreeViewItem { Header = header, Tag = tag, IsExpanded = true };
            foreach (var child in children)
            {
                var group = child as HMIGroup;
                item.Items.Add(group != null ? Node(child.Name, child, group.Children) : new TreeViewItem { Header = child.Name, Tag = child });
            }
            return item;
        }

        private static TreeViewItem Node(JToken token)
        {
            var property = token as JProperty;
            var item = new TreeViewItem
            {
                Header = property != null ? property.Name : token is JValue ? token.ToString() : token.Type.ToString(),
                Tag = token
            };
            foreach (var child in property != null ? property.Value.Children() : token.Children())
            {
                item.Items.Add(Node(child));
            }
            return item;
        }
    }
}
