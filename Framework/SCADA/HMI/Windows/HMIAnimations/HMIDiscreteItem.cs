using SCADA.HMI.Windows.HMIAnimations.Helpers;

namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// One row of a discrete animation table.
    /// </summary>
    public class HMIDiscreteItem
    {
        /// <summary>
        /// The value the expression is compared with.
        /// </summary>
        public double ExpressionValue { get; set; }

        /// <summary>
        /// The comparison.
        /// </summary>
        public AnimationEnum.Operate Operate { get; set; }

        /// <summary>
        /// The property value taken when the comparison holds.
        /// </summary>
        public object Value { get; set; }
    }
}
