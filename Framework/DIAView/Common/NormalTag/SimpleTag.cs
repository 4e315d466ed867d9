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
    /// A tag of a tag tree (e.g. the tags of an I/O device).
    /// </summary>
    public class SimpleTagNode
    {
        public string Name { get; set; }

        public TagValueType ValueType { get; set; }
    }

    /// <summary>
    /// A group of a tag tree: its groups and tags, in order.
    /// </summary>
    public class SimpleTagGroupNode
    {
        public string Name { get; set; }

        /// <summary>
        /// The child groups (<see cref="SimpleTagGroupNode"/>) and tags (<see cref="SimpleTagNode"/>).
        /// </summary>
        public List<object> Nodes { get; set; } = new List<object>();
    }
}
