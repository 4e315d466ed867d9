using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DIAView.Common.CrossReferenceModel.ScriptHelper
{
    /// <summary>
    /// Where a reference stands in a text: its characters, its line and column (from 1).
    /// </summary>
    public class ScriptInfo
    {
        /// <summary>
        /// The referenced name as written.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// The first character of the reference in the text.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The characters of the reference in the text.
        /// </summary>
        public int Length { get; set; }

        public int LineNum { get; set; }

        public int ColumnNum { get; set; }

        /// <summary>
        /// The line of the text holding the reference.
        /// </summary>
        public string CurrentLine { get; set; }

        public int TotalRows { get; set; }
    }

    /// <summary>
    /// A variable named in a text.
    /// </summary>
    public class VariableTextInfo : ScriptInfo
    {
        // A dotted name (at least two parts), not part of a longer word and not in a string literal.
        private static readonly Regex DottedName = new Regex(@"(?<![\w.""])[\p{L}_][\p{L}\p{Nd}_]*(\.[\p{L}_][\p{L}\p{Nd}_]*)+(?![\w(])");
        private static readonly Regex StringLiteral = new Regex(@"""[^""\r\n]*""");

        /// <summary>
        /// The property of the variable the text reads (e.g. "Quality"), when the name was a property's.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// The name is built by joining strings in a script, so it can't be checked.
        /// </summary>
        public bool IsSplicedString { get; set; }

        /// <summary>
        /// The variables named in the text: the whole text when wholeText, else each dotted name outside string
        /// literals and comments.
        /// </summary>
        public static List<VariableTextInfo> Find(string text, bool wholeText)
        {
            var result = new List<VariableTextInfo>();
            if (string.IsNullOrWhiteSpace(text))
            {
                return result;
            }
            if (wholeText)
            {
                result.Add(new VariableTextInfo { Value = text.Trim(), Index = text.IndexOf(text.Trim()), Length = text.Trim().Length, LineNum = 0, TotalRows = 1, CurrentLine = text });
                return result;
            }
            string[] lines = text.Split('\n');
            int offset = 0;
            for (int l = 0; l < lines.Length; l++)
            {
                string line = lines[l];
                string code = StringLiteral.Replace(line, m => new string(' ', m.Length));
                int comment = code.IndexOf('\'');
                if (comment >= 0)
                {
                    code = code.Substring(0, comment);
                }
                foreach (Match m in DottedName.Matches(code))
                {
                    result.Add(new VariableTextInfo
                    {
                        Value = m.Value,
                        Index = offset + m.Index,
                        Length = m.Length,
                        LineNum = l + 1,
                        ColumnNum = m.Index + 1,
                        CurrentLine = line.TrimEnd('\r'),
                        TotalRows = lines.Length
                    });
                }
                offset += line.Length + 1;
            }
            return result;
        }
    }
}
