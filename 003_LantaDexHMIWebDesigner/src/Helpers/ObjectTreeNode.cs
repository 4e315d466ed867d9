/*
 * Holds one node of a tree shown in the UI: caption, image or icon, edit and expand state, path,
 * parent link and context menu items. The constructor creates only Children. ContextItems and the
 * other references start null and the flags start false. Nothing sets Parent when a child is
 * added, and CreateView returns null.
 */
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace LantaDex.HMI.WebDesigner.Helpers
{
    class ObjectTreeNode
    {
        public ObjectTreeNode()
        {
            Children = new ObservableCollection<ObjectTreeNode>();
        }

        public string Caption { get; set; }

        public ObservableCollection<ObjectTreeNode> Children { get; set; }

        public ObservableCollection<MenuItem> ContextItems { get; set; }

        public ImageSource Image { get; set; }

        public bool IsEditable { get; set; }

        public bool IsEditing { get; set; }

        public bool IsExpanded { get; set; }

        public string NodePath { get; set; }

        public ObjectTreeNode Parent { get; set; }

        public string Icon { get; set; }

        public bool ContextItemsVisibility { get; set; }

        public object CreateView()
        {
            return null;
        }
    }
}
