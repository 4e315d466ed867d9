using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Conversions of sequences for bindings.
    /// </summary>
    public static class CollectionExtensions
    {
        /// <summary>
        /// The items in a new observable collection.
        /// </summary>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> items)
        {
            return new ObservableCollection<T>(items);
        }
    }
}
