namespace SCADA.HMI.Windows.HMIGroups
{
    /// <summary>
    /// An extended property of a group: a value that scripts of the group read and write.
    /// </summary>
    public class ExtendProperty
    {
        /// <summary>
        /// The property name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The type of the value.
        /// </summary>
        public PropertyType Type { get; set; }

        /// <summary>
        /// The value.
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// The script run when the value changes; a "D:" prefix marks a direct value.
        /// </summary>
        public string Script { get; set; }
    }
}
