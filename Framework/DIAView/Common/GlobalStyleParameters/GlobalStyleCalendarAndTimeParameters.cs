using System.Windows;

namespace DIAView.Common.GlobalStyleParameters
{
    /// <summary>
    /// The project-wide look of calendar and time pickers.
    /// </summary>
    public static class GlobalStyleCalendarAndTimeParameters
    {
        /// <summary>The size pickers are shown in.</summary>
        public static HMICalendarTimeSizeType CalendarTimeSize { get; set; } = HMICalendarTimeSizeType.Middle;

        /// <summary>The picker styles, keyed DateTimePickerStyle_Small/_Middle/_Large.</summary>
        public static ResourceDictionary GlobalDateTimeStyleResourceDictionary { get; set; } = new ResourceDictionary();
    }
}
