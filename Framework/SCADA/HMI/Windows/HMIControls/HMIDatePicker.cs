using System;
using System.Windows;
using System.Windows.Controls;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A date picker.
    /// </summary>
    public class HMIDatePicker : HMIControl
    {
        private DateTime _displayDate = DateTime.Today;
        private string _text;

        /// <summary>
        /// The date shown.
        /// </summary>
        public DateTime DisplayDate { get { return _displayDate; } set { _displayDate = value; Draw(); } }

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
        public string Text { get { return _text; } set { _text = value; Draw(); } }

        /// <summary>
        /// A date picker at the date shown, with the text.
        /// </summary>
        protected override FrameworkElement CreateControl()
        {
            return new DatePicker { DisplayDate = DisplayDate, Text = Text };
        }
    }
}
