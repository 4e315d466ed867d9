using System.Collections.Generic;

namespace DiaView.CodeEditCommon
{
    /// <summary>
    /// One fault found in an expression.
    /// </summary>
    public class ExpressionError
    {
        /// <summary>
        /// Where the fault is (index in the text).
        /// </summary>
        public int Position { get; set; }

        /// <summary>
        /// What is wrong.
        /// </summary>
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Checks the form of condition expressions: quotes closed and brackets paired.
    /// </summary>
    public class ExpressionChecker
    {
        /// <summary>
        /// The faults of the expression; empty when it is well formed.
        /// </summary>
        public List<ExpressionError> CheckExpressionError(string expression)
        {
            var errors = new List<ExpressionError>();
            if (string.IsNullOrWhiteSpace(expression))
            {
                errors.Add(new ExpressionError { Position = 0, ErrorMessage = "The expression is empty." });
                return errors;
            }
            var open = new Stack<int>();
            bool inString = false;
            int stringStart = 0;
            for (int i = 0; i < expression.Length; i++)
            {
                char c = expression[i];
                if (c == '"')
                {
                    inString = !inString;
                    stringStart = i;
                }
                else if (!inString && c == '(')
                {
                    open.Push(i);
                }
                else if (!inString && c == ')')
                {
                    if (open.Count == 0)
                    {
                        errors.Add(new ExpressionError { Position = i, ErrorMessage = "')' at " + (i + 1) + " has no '('." });
                    }
                    else
                    {
                        open.Pop();
                    }
                }
            }
            if (inString)
            {
                errors.Add(new ExpressionError { Position = stringStart, ErrorMessage = "The string at " + (stringStart + 1) + " is not closed." });
            }
            foreach (int position in open)
            {
                errors.Add(new ExpressionError { Position = position, ErrorMessage = "'(' at " + (position + 1) + " is not closed." });
            }
            return errors;
        }
    }
}
