using System;
using System.Windows;
using System.Windows.Controls;
using LantaDex.HMI.Core.Common;

namespace SCADA.HMI.Windows.HMIControls
{
    /// <summary>
    /// A button.
    /// </summary>
    public class HMIButton : HMIControl
    {
        /// <summary>
        /// A button showing the element's text (its Content).
        /// </summary>
        protected override FrameworkElement CreateControl()
        {
            return new Button { Content = MultiLanguageHelper.DevGetResValue(Convert.ToString(Content)) };
        }
    }
}
