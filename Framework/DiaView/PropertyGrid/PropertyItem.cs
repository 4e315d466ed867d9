using System.ComponentModel;
using System.Reflection;

namespace DiaView.PropertyGrid
{
    /// <summary>
    /// A property of the objects a property grid shows.
    /// </summary>
    public class PropertyItem
    {
        public PropertyItem(PropertyInfo property)
        {
            PropertyInformation = property;
            var display = property.GetCustomAttribute<DisplayNameAttribute>();
            var category = property.GetCustomAttribute<CategoryAttribute>();
            var description = property.GetCustomAttribute<DescriptionAttribute>();
            DisplayName = display != null ? display.DisplayName : property.Name;
            Category = category != null ? category.Category : "Misc";
            Description = description != null ? description.Description : string.Empty;
        }

        /// <summary>
        /// The property.
        /// </summary>
        public PropertyInfo PropertyInformation { get; private set; }

        /// <summary>
        /// The property's name.
        /// </summary>
        public string Name
        {
            get { return PropertyInformation.Name; }
        }

        /// <summary>
        /// The name shown ([DisplayName], else the name).
        /// </summary>
        public string DisplayName { get; private set; }

        /// <summary>
        /// The group it is shown in ([Category], else "Misc").
        /// </summary>
        public string Category { get; private set; }

        /// <summary>
        /// The text shown under the grid ([Description]).
        /// </summary>
        public string Description { get; private set; }
    }
}
