using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Core.HMI.Core.CustomType;

namespace LantaDex.HMI.Gauges
{
    /// <summary>
    /// A linear gauge: a pointer along a scale, and a bar, each driven by an expression.
    /// </summary>
    public class HMILineGauge : HMIAdvancedControl
    {
        public double Minimum { get; set; }

        public double Maximum { get; set; } = 100;

        /// <summary>
        /// The expression of the value.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string VarValueExpression { get; set; }

        /// <summary>
        /// The value's expression, as an expression object.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIVarExpression LineVarValueExpression
        {
            get { return new HMIVarExpression(VarValueExpression); }
            set { VarValueExpression = value == null ? null : value.Expression; }
        }
    }
}
