using System;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Marks a property for the import/export template: its marker name, or that it is left out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class TemplateMarkerAttributes : Attribute
    {
        /// <summary>
        /// The property is left out of the template.
        /// </summary>
        public TemplateMarkerAttributes() : this(null, true)
        {
        }

        /// <summary>
        /// The property is part of the template under this marker name.
        /// </summary>
        public TemplateMarkerAttributes(string name) : this(name, false)
        {
        }

        /// <summary>
        /// The property is part of the template under this marker name, unless isIgnore.
        /// </summary>
        public TemplateMarkerAttributes(string name, bool isIgnore)
        {
            Name = name;
            IsIgnore = isIgnore;
        }

        /// <summary>
        /// The property is left out of the template when isIgnore.
        /// </summary>
        public TemplateMarkerAttributes(bool isIgnore) : this(null, isIgnore)
        {
        }

        /// <summary>
        /// The property is part of the template and is set in this order on import.
        /// </summary>
        public TemplateMarkerAttributes(string name, int importOrder) : this(name, false)
        {
            ImportOrder = importOrder;
        }

        /// <summary>
        /// The marker name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The property is not imported or exported.
        /// </summary>
        public bool IsIgnore { get; }

        /// <summary>
        /// On import, properties with a lower order are set first (unset: after all others).
        /// </summary>
        public int ImportOrder { get; set; } = int.MaxValue;
    }
}
