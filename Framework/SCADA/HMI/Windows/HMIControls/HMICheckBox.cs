using System;
using System.Windows;
using System.Windows.Controls;
using LantaDex.HMI.Core.Common;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A check box.
    /// </summary>
    public class HMICheckBox : HMIControl
    {
        private bool _isChecked;

        /// <summary>
        /// Whether it is checked.
        /// </summary>
        public bool IsChecked { get { return _isChecked; } set { _isChecked = value; Draw(); } }

        /// <summary>
        /// A check box showing the element's text (its Content), checked as the element is.
        /// </summary>
        protected override FrameworkElement CreateControl()
        {
            return new CheckBox { Content = MultiLanguageHelper.DevGetResValue(Convert.ToString(Content)), IsChecked = IsChecked };
        }
    }
}
