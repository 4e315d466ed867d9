using LantaDex.HMI.Core.HMI.Core.CustomType;

namespace LantaDex.HMI.Charts.Axis
{
    /// <summary>
    /// A series' own numerical axis, whose range may follow expressions.
    /// </summary>
    public class HMINumericalAxisExtend : HMINumericalAxis
    {
        /// <summary>
        /// The maximum's expression, as an expression object.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIVarExpression VarExpressionMax
        {
            get { return new HMIVarExpression(VarExpMax); }
            set { VarExpMax = value == null ? null : value.Expression; }
        }

        /// <summary>
        /// The minimum's expression, as an expression object.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIVarExpression VarExpressionMin
        {
            get { return new HMIVarExpression(VarExpMin); }
            set { VarExpMin = value == null ? null : value.Expression; }
        }
    }
}
