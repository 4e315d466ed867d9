using System;

namespace DiaView.PropertyGrid.Events
{
    /// <summary>
    /// A value set in the property grid: the property, and the value before and after (for several
    /// selected objects, a List&lt;object&gt; of the values, one per object).
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(PropertyItem property, object oldValue, object newValue)
        {
            Property = property;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public PropertyItem Property { get; private set; }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }
}
