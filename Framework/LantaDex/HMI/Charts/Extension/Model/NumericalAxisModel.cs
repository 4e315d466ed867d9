namespace LantaDex.HMI.Charts.Extension.Model
{
    /// <summary>
    /// A value axis.
    /// </summary>
    public class NumericalAxisModel : AxisModel
    {
        /// <summary>
        /// The smallest value shown.
        /// </summary>
        public double? ExtendMinimum { get; set; } = 0;

        /// <summary>
        /// The largest value shown.
        /// </summary>
        public double? ExtendMaximum { get; set; } = 100;

        /// <summary>
        /// The expression of the smallest value.
        /// </summary>
        public string VarExpMin { get; set; }

        /// <summary>
        /// The expression of the largest value.
        /// </summary>
        public string VarExpMax { get; set; }
    }
}
