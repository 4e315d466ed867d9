using LantaDex.HMI.Core.HMI.Action;
using SCADA.HMI.Windows.HMIActions.Helpers;

namespace SCADA.HMI.Windows.HMIActions
{
    /// <summary>
    /// Writes a value while a button is used.
    /// </summary>
    public class HMIButtonInputAction : HMIExpressionAction
    {
        /// <summary>
        /// The value written.
        /// </summary>
        public double Value { get; set; }

        /// <summary>
        /// What the button does.
        /// </summary>
        public ActionEnum.InputAction Action { get; set; }
    }
}
