using System.Windows;
using LantaDex.HMI.Core.HMI.Action;
using SCADA.HMI.Windows.HMIActions.Helpers;

namespace SCADA.HMI.Windows.HMIActions
{
    /// <summary>
    /// Asks for an analog value.
    /// </summary>
    public class HMIAnalogValueInputAction : HMIExpressionAction
    {
        /// <summary>
        /// The smallest value accepted.
        /// </summary>
        public double MinValue { get; set; }

        /// <summary>
        /// The largest value accepted.
        /// </summary>
        public double MaxValue { get; set; }

        /// <summary>
        /// Size of the keyboard window.
        /// </summary>
        public Sizeofwindow SizeofWindow { get; set; }
    }
}
