using LantaDex.HMI.Core.HMI.Animation;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Shows one of two texts.
    /// </summary>
    public class HMIDiscreteValueDisplayAnimation : HMIExpressionAnimation
    {
        /// <summary>
        /// Text shown when the expression is true.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string TrueText { get; set; }

        /// <summary>
        /// Text shown when the expression is false.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string FalseText { get; set; }
    }
}
