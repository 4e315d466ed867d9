using System.Collections.Generic;

namespace LantaDex.HMI.Core.Core
{
    /// <summary>
    /// A node of the project's variable picker: a group with its child groups, or a variable.
    /// </summary>
    public class CoreNode
    {
        public CoreNode()
        {
            Nodes = new List<CoreNode>();
        }

        public string Name { get; set; }

        public string AbsolutePath { get; set; }

        public string ParentName { get; set; }

        public string ParentPath { get; set; }

        /// <summary>
        /// Depth in the tree, 0 at the roots.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// The child groups.
        /// </summary>
        public List<CoreNode> Nodes { get; set; }
    }
}
