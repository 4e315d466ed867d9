namespace LantaDex.HMI.Charts.Axis
{
    /// <summary>
    /// A value axis.
    /// </summary>
    public class HMINumericalAxis
    {
        /// <summary>
        /// The axis title.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// The smallest value shown.
        /// </summary>
        public double Minimum { get; set; }

        /// <summary>
        /// The largest value shown.
        /// </summary>
        public double Maximum { get; set; } = 100;

        /// <summary>
        /// The step between labels.
        /// </summary>
        public double Interval { get; set; } = 10;

        /// <summary>
        /// Whether grid lines are drawn.
        /// </summary>
        public bool IsShowGridLines { get; set; } = true;

        /// <summary>
        /// Whether the axis is drawn.
        /// </summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// The expression of the maximum.
        /// </summary>
        public string VarExpMax { get; set; }

        /// <summary>
        /// Whether the series show their own value axes.
        /// </summary>
        public bool IsShowMultiNumAxis { get; set; }

        /// <summary>
        /// The expression of the minimum.
        /// </summary>
        public string VarExpMin { get; set; }

        /// <summary>
        /// The expressions of the range; null when neither is set.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIMaxMinExpression MaxMinExpression
        {
            get
            {
                return string.IsNullOrEmpty(VarExpMax) && string.IsNullOrEmpty(VarExpMin) ? null
                    : new HMIMaxMinExpression { MaxinumVariablePath = VarExpMax, MininumVariablePath = VarExpMin };
            }
        }
    }

    /// <summary>
    /// The expressions of an axis' range.
    /// </summary>
    public class HMIMaxMinExpression
    {
        public string MaxinumVariablePath { get; set; }

        public string MininumVariablePath { get; set; }
    }
}
