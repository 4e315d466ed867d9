namespace DiaView.Compiler
{
    /// <summary>
    /// Kind of a token of a VBScript text.
    /// </summary>
    public enum TokenKind
    {
        Identifier,
        Number,
        String,
        Operator,
        NewLine,
        End
    }

    /// <summary>
    /// A token of a VBScript text.
    /// </summary>
    public class Token
    {
        /// <summary>
        /// The kind of the token.
        /// </summary>
        public TokenKind Kind { get; set; }

        /// <summary>
        /// The text of the token (a string without its quotes).
        /// </summary>
        public string Val { get; set; }

        /// <summary>
        /// The line of the token, from 1.
        /// </summary>
        public int Line { get; set; }

        /// <summary>
        /// The text of the token.
        /// </summary>
        public override string ToString()
        {
            return Val;
        }
    }
}
