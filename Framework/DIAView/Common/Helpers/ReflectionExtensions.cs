using System;
using System.Reflection;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Reflection shortcuts.
    /// </summary>
    public static class ReflectionExtensions
    {
        /// <summary>
        /// A function reading the property from an object.
        /// </summary>
        public static Func<object, object> GetPropertyGetter(this PropertyInfo property)
        {
            return target => property.GetValue(target, null);
        }
    }
}
