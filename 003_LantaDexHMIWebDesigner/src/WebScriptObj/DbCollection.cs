using System;
using System.Collections.ObjectModel;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// The databases of a database group, by name.
    /// </summary>
    public class DbCollection : KeyedCollection<string, DbItem>
    {
        /// <summary>
        /// Creates an empty collection; names are compared without case.
        /// </summary>
        public DbCollection()
            : base(StringComparer.InvariantCultureIgnoreCase)
        {
        }

        /// <summary>
        /// The key of an item is its name.
        /// </summary>
        protected override string GetKeyForItem(DbItem item)
        {
            return item.Name;
        }
    }
}
