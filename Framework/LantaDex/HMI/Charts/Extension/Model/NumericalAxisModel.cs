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
        /// The expression of the smallest value (written in ExtendedKeyValues).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string VarExpMin { get; set; }

        /// <summary>
        /// The expression of the largest value (written in ExtendedKeyValues).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string VarExpMax { get; set; }

        /// <summary>
        /// The expressions of the range as window files hold them, as on HMINumericalAxis; null when neither is set.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string ExtendedKeyValues
        {
            get { return LantaDex.HMI.Charts.Axis.HMINumericalAxis.GetKeyValues(VarExpMax, VarExpMin); }
            set
            {
                VarExpMax = LantaDex.HMI.Charts.Axis.HMINumericalAxis.GetKeyValue(value, "VarExpMax");
                VarExpMin = LantaDex.HMI.Charts.Axis.HMINumericalAxis.GetKeyValue(value, "VarExpMin");
            }
        }
    }
}
