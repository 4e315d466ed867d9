using System;
using System.Collections.Generic;

namespace DIAView.Common.DataMember
{
    /// <summary>
    /// A tree of project object paths: a node with its path, the names of its leaf objects and its child nodes.
    /// </summary>
    [Serializable]
    public class PropertyTree
    {
        public PropertyTree()
        {
            Children = new List<string>();
            ChildPage = new List<PropertyTree>();
        }

        public string Name { get; set; }

        public string Path { get; set; }

        /// <summary>
        /// The leaf objects under this node.
        /// </summary>
        public List<string> Children { get; set; }

        /// <summary>
        /// The child nodes.
        /// </summary>
        public List<PropertyTree> ChildPage { get; set; }
    }
}
