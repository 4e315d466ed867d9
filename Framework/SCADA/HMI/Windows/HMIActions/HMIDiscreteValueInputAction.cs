using LantaDex.HMI.Core.HMI.Action;

namespace SCADA.HMI.Windows.HMIActions
{
    /// <summary>
    /// Asks for a discrete value.
    /// </summary>
    public class HMIDiscreteValueInputAction : HMIExpressionAction
    {
        /// <summary>
        /// Text of the true choice.
        /// </summary>
        public string TrueValueText { get; set; }

        /// <summary>
        /// Text of the false choice.
        /// </summary>
        public string FalseValueText { get; set; }
    }
}
