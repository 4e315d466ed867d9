using System;
using System.Windows;
using System.Windows.Controls;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A date and time picker.
    /// </summary>
    public class HMIDateTimePicker : HMIControl
    {
        private DateTime? _selectedDate;
        private string _text;

        /// <summary>
        /// The date and time chosen.
        /// </summary>
        public DateTime? SelectedDate { get { return _selectedDate; } set { _selectedDate = value; Draw(); } }

        /// <summary>
        /// The text shown.
        /// </summary>
        public string Text { get { return _text; } set { _text = value; Draw(); } }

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

        /// <summary>
        /// A date picker with the date and time chosen, showing the text when there is one.
        /// </summary>
        protected override FrameworkElement CreateControl()
        {
            var picker = new DatePicker { SelectedDate = SelectedDate };
            if (!string.IsNullOrEmpty(Text))
            {
                picker.Text = Text;
            }
            return picker;
        }
    }
}
