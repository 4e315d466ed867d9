using System;
using System.Collections.ObjectModel;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// The child groups of an alarm group, by name.
    /// </summary>
    public class AlarmGroupCollection : KeyedCollection<string, AlarmGroup>
    {
        /// <summary>
        /// Creates an empty collection; names are compared without case.
        /// </summary>
        public AlarmGroupCollection()
            : base(StringComparer.InvariantCultureIgnoreCase)
        {
        }

        /// <summary>
        /// The key of an item is its name.
        /// </summary>
        protected override string GetKeyForItem(AlarmGroup item)
        {
            return item.Name;
        }
    }
}
