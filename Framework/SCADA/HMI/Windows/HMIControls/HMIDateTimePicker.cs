using System;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A date and time picker.
    /// </summary>
    public class HMIDateTimePicker : HMIControl
    {
        /// <summary>
        /// The date and time chosen.
        /// </summary>
        public DateTime? SelectedDate { get; set; }

        /// <summary>
        /// The text shown.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The format of the date.
        /// </summary>
        public string FormateString { get; set; }

        /// <summary>
        /// The format of the time.
        /// </summary>
        public string TimeFormatString { get; set; }

        /// <summary>
        /// The earliest value accepted.
        /// </summary>
        public string MinValue { get; set; }

        /// <summary>
        /// The latest value accepted.
        /// </summary>
        public string MaxValue { get; set; }
    }
}
