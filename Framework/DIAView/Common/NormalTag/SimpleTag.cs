using System.Collections.Generic;

namespace DIAView.Common.NormalTag
{
    /// <summary>
    /// The value type of a tag (the numbers of the variable types).
    /// </summary>
    public enum TagValueType
    {
        Analog = 0,
        Digital = 1,
        String = 2, Text = String
    }

    /// <summary>
    /// A node of a tag tree (a group or a tag).
    /// </summary>
    public class NodeBase
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// A tag of a tag tree (e.g. the tags of an I/O device).
    /// </summary>
    public class SimpleTagNode : NodeBase
    {
        public TagValueType ValueType { get; set; }
    }

    /// <summary>
    /// A group of a tag tree: its groups and tags, in order.
    /// </summary>
    public class SimpleTagGroupNode : NodeBase
    {
        /// <summary>
        /// The child groups (<see cref="SimpleTagGroupNode"/>) and tags (<see cref="SimpleTagNode"/>).
        /// </summary>
        public List<NodeBase> Nodes { get; set; } = new List<NodeBase>();
    }
}
