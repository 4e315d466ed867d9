using System;
using System.Collections.ObjectModel;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// The data items of a device, by name.
    /// </summary>
    public class DataItemCollection : KeyedCollection<string, IODataItem>
    {
        /// <summary>
        /// Creates an empty collection; names are compared without case.
        /// </summary>
        public DataItemCollection()
            : base(StringComparer.InvariantCultureIgnoreCase)
        {
        }

        /// <summary>
        /// The key of an item is its name.
        /// </summary>
        protected override string GetKeyForItem(IODataItem item)
        {
            return item.Name;
        }
    }
}
