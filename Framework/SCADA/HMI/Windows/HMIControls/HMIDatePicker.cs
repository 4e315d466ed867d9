using System;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A date picker.
    /// </summary>
    public class HMIDatePicker : HMIControl
    {
        /// <summary>
        /// The date shown.
        /// </summary>
        public DateTime DisplayDate { get; set; } = DateTime.Today;

        /// <summary>
        /// The earliest date offered.
        /// </summary>
        public DateTime? DiaplayDateStart { get; set; }

        /// <summary>
        /// The latest date offered.
        /// </summary>
        public DateTime? DiaplayDateEnd { get; set; }

        /// <summary>
        /// The format of the date.
        /// </summary>
        public string SelectedDateFormate { get; set; }

        /// <summary>
        /// The text shown.
        /// </summary>
        public string Text { get; set; }
    }
}
