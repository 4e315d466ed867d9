using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Core.HMI.Core.CustomType;
using LantaDex.HMI.Gauges.Pointer;

namespace LantaDex.HMI.Gauges
{
    /// <summary>
    /// The circular gauge.
    /// </summary>
    public class HMICircleGauge : HMIAdvancedControl
    {
        /// <summary>
        /// The caption.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// The unit shown with the value.
        /// </summary>
        public string UnitText { get; set; }

        /// <summary>
        /// The value shown at design time.
        /// </summary>
        public double PointerValue { get; set; }

        /// <summary>
        /// The expression of the value; saved as <see cref="CircleVarExpValue"/>.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIVarExpression VarValueExpression { get; set; } = new HMIVarExpression();

        /// <summary>
        /// The text of the value expression.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string CircleVarExpValue
        {
            get { return VarValueExpression == null ? null : VarValueExpression.Expression; }
            set { VarValueExpression = new HMIVarExpression(value); }
        }

        /// <summary>
        /// Whether the tool bar is shown.
        /// </summary>
        public bool IsShowToolBar { get; set; }

        /// <summary>
        /// The scale.
        /// </summary>
        public HMICircularGaugeScale Scale { get; set; } = new HMICircularGaugeScale();

        /// <summary>
        /// The pointer.
        /// </summary>
        public HMICircularGaugePointer Pointer { get; set; } = new HMICircularGaugePointer();
    }
}
