using System.Collections.Generic;
using System.Text.RegularExpressions;
using DIAView.Common.CrossReferenceModel.ScriptHelper;

namespace ScriptEngine
{
    /// <summary>
    /// A call of a function (or a Sub) found in a script.
    /// </summary>
    public class FunctionInfo
    {
        /// <summary>
        /// The name called, e.g. "Module1.Run" or "Run".
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Where the name starts in the script, and its length.
        /// </summary>
        public int Index { get; set; }

        public int Length { get; set; }

        /// <summary>
        /// The line (from 1) and column (from 1) of the name.
        /// </summary>
        public int LineNum { get; set; }

        public int ColumnNum { get; set; }

        /// <summary>
        /// The whole line the call is on.
        /// </summary>
        public string CurrentLineContent { get; set; }
    }

    /// <summary>
    /// A reference to a global function, as a cross-reference script position.
    /// </summary>
    public class RefScriptInfo : ScriptInfo
    {
        public RefScriptInfo(FunctionInfo functionInfo)
        {
            FunctionInfo = functionInfo;
            Value = functionInfo.Name;
            Index = functionInfo.Index;
            Length = functionInfo.Length;
            LineNum = functionInfo.LineNum;
            ColumnNum = functionInfo.ColumnNum;
            CurrentLine = functionInfo.CurrentLineContent;
        }

        /// <summary>
        /// The call found.
        /// </summary>
        public FunctionInfo FunctionInfo { get; }
    }

    /// <summary>
    /// Finds the function calls of VBScript texts: "Name(", "Module.Name(" and "Call Name", outside strings and
    /// comments (declarations "Sub Name(" are found too; callers tell them apart by their line).
    /// </summary>
    public class RefrenceFucExc
    {
        private static readonly Regex CallRegex = new Regex(@"(?<![\w.])(?:Call\s+)?([A-Za-z_]\w*(?:\.[A-Za-z_]\w*)?)\s*(?=\()|(?<=\bCall\s+)([A-Za-z_]\w*(?:\.[A-Za-z_]\w*)?)", RegexOptions.IgnoreCase);

        /// <summary>
        /// The calls of each script: arguments maps the calls found to the script they are in.
        /// </summary>
        public void MatchRegObjectEx(List<string> scripts, out Dictionary<List<FunctionInfo>, string> arguments)
        {
            arguments = new Dictionary<List<FunctionInfo>, string>();
            var done = new HashSet<string>();
            foreach (var script in scripts)
            {
                if (string.IsNullOrEmpty(script) || !done.Add(script))
                {
                    continue;
                }
                arguments.Add(Match(script), script);
            }
        }

        private static List<FunctionInfo> Match(string script)
        {
            var result = new List<FunctionInfo>();
            var lines = script.Split('\n');
            int offset = 0;
            for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
            {
                var line = lines[lineIndex];
                var code = StripStringsAndComment(line);
                foreach (Match match in CallRegex.Matches(code))
                {
                    var group = match.Groups[1].Success ? match.Groups[1] : match.Groups[2];
                    result.Add(new FunctionInfo
                    {
                        Name = group.Value,
                        Index = offset + group.Index,
                        Length = group.Length,
                        LineNum = lineIndex + 1,
                        ColumnNum = group.Index + 1,
                        CurrentLineContent = line.TrimEnd('\r')
                    });
                }
                offset += line.Length + 1;
            }
            return result;
        }

        // Blanks out string literals and the comment of a line, keeping the positions of the rest.
        private static string StripStringsAndComment(string line)
        {
            var chars = line.ToCharArray();
            bool inString = false;
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == '"')
                {
                    inString = !inString;
                    chars[i] = ' ';
                }
                else if (inString)
                {
                    chars[i] = ' ';
                }
                else if (chars[i] == '\'')
                {
                    for (int j = i; j < chars.Length; j++) chars[j] = ' ';
                    break;
                }
            }
            return new string(chars);
        }
    }
}
