using System.Collections.ObjectModel;
using System.ComponentModel;

namespace DiaView.CodeEditCommon
{
    /// <summary>
    /// A node of the code tree: an object of the project (group, struct variable, system variables) with the
    /// text a script uses to reach it. Children are made when the node is first expanded; until then a
    /// node that has any holds one child with a blank name.
    /// </summary>
    public class CodeObjectNode : INotifyPropertyChanged
    {
        private bool _isExpand;
        private bool _isSelected;

        /// <summary>
        /// Creates a node for the object, reached in scripts by fullContent.
        /// </summary>
        public CodeObjectNode(string name, object nodeObject, string fullContent, bool isStruct)
        {
            Name = name;
            NodeObject = nodeObject;
            FullContent = fullContent;
            IsStruct = isStruct;
            ChildrenNode = new ObservableCollection<CodeObjectNode>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name shown.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The object of the project the node stands for.
        /// </summary>
        public object NodeObject { get; set; }

        /// <summary>
        /// The path of the object in scripts, e.g. "Var.Group1".
        /// </summary>
        public string FullContent { get; set; }

        /// <summary>
        /// The text inserted into an expression for the node.
        /// </summary>
        public string InsertContent
        {
            get { return FullContent; }
        }

        /// <summary>
        /// Whether the node belongs to the struct-variable tree.
        /// </summary>
        public bool IsStruct { get; set; }

        /// <summary>
        /// The node above; null for the root.
        /// </summary>
        public CodeObjectNode ParentNode { get; set; }

        /// <summary>
        /// The nodes below.
        /// </summary>
        public ObservableCollection<CodeObjectNode> ChildrenNode { get; }

        /// <summary>
        /// Whether the children were made and are shown; setting it true makes them.
        /// </summary>
        public bool IsExpand
        {
            get { return _isExpand; }
            set
            {
                if (value && !_isExpand && HasPlaceholder)
                {
                    Expand();
                    return;
                }
                if (_isExpand == value) return;
                _isExpand = value;
                OnPropertyChanged("IsExpand");
            }
        }

        /// <summary>
        /// Whether the node is selected in the tree.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        private bool HasPlaceholder
        {
            get { return ChildrenNode.Count == 1 && string.IsNullOrWhiteSpace(ChildrenNode[0].Name); }
        }

        /// <summary>
        /// Makes the children (once) and shows them.
        /// </summary>
        public void Expand()
        {
            if (HasPlaceholder)
            {
                ChildrenNode.Clear();
                CodeObjectTreeView.NodeUtil.AddChildren(this);
            }
            _isExpand = true;
            OnPropertyChanged("IsExpand");
        }

        /// <summary>
        /// Adds a child below this node.
        /// </summary>
        public void AddChild(CodeObjectNode child)
        {
            child.ParentNode = this;
            ChildrenNode.Add(child);
        }

        private void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
