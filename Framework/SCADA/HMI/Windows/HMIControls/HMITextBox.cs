using System.Windows;
using System.Windows.Controls;
using LantaDex.HMI.Core.Common;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A text box.
    /// </summary>
    public class HMITextBox : HMIControl
    {
        private string _text;
        private bool _acceptsReturn;

        /// <summary>
        /// The text.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string Text { get { return _text; } set { _text = value; Draw(); } }

        /// <summary>
        /// Whether several lines may be typed.
        /// </summary>
        public bool AcceptsReturn { get { return _acceptsReturn; } set { _acceptsReturn = value; Draw(); } }

        /// <summary>
        /// A text box with the text.
        /// </summary>
        protected override FrameworkElement CreateControl()
        {
            return new TextBox { Text = MultiLanguageHelper.DevGetResValue(Text), AcceptsReturn = AcceptsReturn };
        }
    }
}
