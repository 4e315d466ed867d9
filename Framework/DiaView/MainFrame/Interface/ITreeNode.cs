using System.Collections.ObjectModel;

namespace DiaView.MainFrame.Interface
{
    /// <summary>
    /// A node of the designer's project tree.
    /// </summary>
    public interface ITreeNode
    {
        /// <summary>
        /// The text shown for the node.
        /// </summary>
        string Caption { get; set; }

        /// <summary>
        /// The node's path in the project (folders and name).
        /// </summary>
        string NodePath { get; set; }

        /// <summary>
        /// The node above, null for the root.
        /// </summary>
        ITreeNode Parent { get; set; }

        /// <summary>
        /// The nodes below.
        /// </summary>
        ObservableCollection<ITreeNode> Children { get; set; }
    }
}
