using System;
using System.Collections.Generic;

namespace LantaDex.HMI.ExtendPropertyEditor.ViewModel.Event
{
    /// <summary>
    /// The old and new value of one setting of an extended property.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// The value before the edit.
        /// </summary>
        public object OldValue { get; set; }

        /// <summary>
        /// The value after the edit.
        /// </summary>
        public object NewValue { get; set; }
    }

    /// <summary>
    /// An edit of an extended property: its name before and after, and each changed setting (by the
    /// ExtendProperty member it sets, e.g. "Value").
    /// </summary>
    public class ExtendPropertyEventArgs : EventArgs
    {
        /// <summary>
        /// The property's name before the edit.
        /// </summary>
        public string OldName { get; set; }

        /// <summary>
        /// The property's name after the edit.
        /// </summary>
        public string NewName { get; set; }

        /// <summary>
        /// The changed settings, by member name.
        /// </summary>
        public Dictionary<string, ValueChangedEventArgs> ArgsDic { get; } = new Dictionary<string, ValueChangedEventArgs>();
    }
}
