using System;
using System.Collections.ObjectModel;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// The alarms of an alarm group, by name.
    /// </summary>
    public class AlarmCollection : KeyedCollection<string, AlarmBase>
    {
        /// <summary>
        /// Creates an empty collection; names are compared without case.
        /// </summary>
        public AlarmCollection()
            : base(StringComparer.InvariantCultureIgnoreCase)
        {
        }

        /// <summary>
        /// The key of an item is its name.
        /// </summary>
        protected override string GetKeyForItem(AlarmBase item)
        {
            return item.Name;
        }
    }
}
