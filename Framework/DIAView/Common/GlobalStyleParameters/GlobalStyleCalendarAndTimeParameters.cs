using System;
using System.Windows;

namespace DIAView.Common.GlobalStyleParameters
{
    /// <summary>
    /// The project-wide look of calendar and time pickers.
    /// </summary>
    public static class GlobalStyleCalendarAndTimeParameters
    {
        private static HMICalendarTimeSizeType _calendarTimeSize = HMICalendarTimeSizeType.Middle;

        /// <summary>The size pickers are shown in; a change is told through ValueChanged.</summary>
        public static HMICalendarTimeSizeType CalendarTimeSize
        {
            get { return _calendarTimeSize; }
            set
            {
                if (_calendarTimeSize == value)
                {
                    return;
                }
                var oldValue = _calendarTimeSize;
                _calendarTimeSize = value;
                var handler = ValueChanged;
                if (handler != null)
                {
                    handler(new ValueChangedEventArgs(oldValue, value));
                }
            }
        }

        /// <summary>The picker styles, keyed DateTimePickerStyle_Small/_Middle/_Large.</summary>
        public static ResourceDictionary GlobalDateTimeStyleResourceDictionary { get; set; } = new ResourceDictionary();

        /// <summary>
        /// Raised when a parameter changed.
        /// </summary>
        public static event Action<ValueChangedEventArgs> ValueChanged;
    }

    /// <summary>
    /// A global style parameter's old and new value.
    /// </summary>
    public class ValueChangedEventArgs : EventArgs
    {
        public ValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; private set; }

        public object NewValue { get; private set; }
    }
}
