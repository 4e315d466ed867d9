using System.Windows;
using LantaDex.HMI.Core.HMI.Action;
using SCADA.HMI.Windows.HMIActions.Helpers;

namespace SCADA.HMI.Windows.HMIActions
{
    /// <summary>
    /// Asks for a text value.
    /// </summary>
    public class HMIStringValueInputAction : HMIExpressionAction
    {
        /// <summary>
        /// Whether the input is hidden.
        /// </summary>
        public bool IsPassWord { get; set; }

        /// <summary>
        /// Size of the keyboard window.
        /// </summary>
        public Sizeofwindow SizeofWindow { get; set; }
    }
}
