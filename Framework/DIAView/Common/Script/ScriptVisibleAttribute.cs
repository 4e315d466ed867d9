using System;

namespace DIAView.Common.Script
{
    /// <summary>
    /// Marks a class or member that user scripts may see, with its level and the resource keys of its description.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public class ScriptVisibleAttribute : Attribute
    {
        public ScriptVisibleAttribute()
            : this(ScriptVisibleLevel.Public)
        {
        }

        public ScriptVisibleAttribute(string description)
            : this(ScriptVisibleLevel.Public, description)
        {
        }

        public ScriptVisibleAttribute(string description, string parameterDescription)
            : this(ScriptVisibleLevel.Public, description)
        {
            ParameterDescription = parameterDescription;
        }

        /// <summary>
        /// Takes the resource keys of the description and, if given, of the parameters.
        /// </summary>
        public ScriptVisibleAttribute(string[] descriptions)
            : this(ScriptVisibleLevel.Public, descriptions.Length > 0 ? descriptions[0] : null)
        {
            ParameterDescription = descriptions.Length > 1 ? descriptions[1] : null;
        }

        public ScriptVisibleAttribute(ScriptVisibleLevel level)
        {
            Level = level;
        }

        public ScriptVisibleAttribute(ScriptVisibleLevel level, string description)
        {
            Level = level;
            Description = description;
        }

        /// <summary>
        /// Who sees the member.
        /// </summary>
        public ScriptVisibleLevel Level { get; set; }

        /// <summary>
        /// Resource key of the member's description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Resource key of the description of the member's parameters.
        /// </summary>
        public string ParameterDescription { get; set; }
    }
}
