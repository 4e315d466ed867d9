using System.Windows;
using System.Windows.Controls;
using LantaDex.HMI.Core.Common;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A label.
    /// </summary>
    public class HMILabel : HMIControl
    {
        private string _text;

        /// <summary>
        /// The text.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string Text { get { return _text; } set { _text = value; Draw(); } }

        /// <summary>
        /// A label showing the text.
        /// </summary>
        protected override FrameworkElement CreateControl()
        {
            return new Label { Content = MultiLanguageHelper.DevGetResValue(Text) };
        }
    }
}
