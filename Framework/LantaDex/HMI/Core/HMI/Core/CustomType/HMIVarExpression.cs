namespace LantaDex.HMI.Core.HMI.Core.CustomType
{
    /// <summary>
    /// An expression over variables, as a property value.
    /// </summary>
    public class HMIVarExpression
    {
        /// <summary>
        /// Creates an empty expression.
        /// </summary>
        public HMIVarExpression()
        {
        }
        
        /// <summary>
        /// Creates the expression of the given text.
        /// </summary>
        public HMIVarExpression(string expression)
        {
            Expression = expression;
        }

        /// <summary>
        /// The expression text.
        /// </summary>
        public string Expression { get; set; }

        /// <summary>
        /// The expression as scripts write it.
        /// </summary>
        public string ScriptExpression
        {
            get { return Expression; }
        }
        
        /// <summary>
        /// The expression text.
        /// </summary>
        public string toString()
        {
            return Expression;
        }
        
        /// <summary>
        /// The expression text.
        /// </summary>
        public override string ToString()
        {
            return Expression;
        }
    }
}
