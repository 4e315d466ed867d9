namespace LantaDex.HMI.Core.HMI.Core.CustomType
{
    /// <summary>
    /// A variable expression of an advanced control (a chart's series or category, a gauge's value).
    /// </summary>
    public class HMIVariableExpression : HMIVarExpression
    {
        public HMIVariableExpression()
        {
        }

        public HMIVariableExpression(string expression) : base(expression)
        {
        }
    }
}
