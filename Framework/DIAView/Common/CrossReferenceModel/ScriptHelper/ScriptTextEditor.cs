using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DIAView.Common.CrossReferenceModel.Model;

namespace DIAView.Common.CrossReferenceModel.ScriptHelper
{
    /// <summary>
    /// Finds the names a script, expression or list text uses (variables, IO tags, security areas,
    /// panel variables), with their places, and writes new names in their places.
    /// </summary>
    public static class ScriptTextEditor
    {
        private static readonly Regex Word = new Regex(@"(?<![\w.""])[\p{L}_][\p{L}\p{Nd}_]*(?![\w.(])");

        /// <summary>
        /// The variables (dotted names) of the text.
        /// </summary>
        public static List<VariableTextInfo> SearchVariable(string text)
        {
            return VariableTextInfo.Find(text, false);
        }

        /// <summary>
        /// The IO tags ("IO.device.tag") of the text.
        /// </summary>
        public static List<TextInfo> SearchIOTag(string text)
        {
            return VariableTextInfo.Find(text, false).Where(v => v.Value.StartsWith("IO.", StringComparison.OrdinalIgnoreCase))
                .Select(v => new TextInfo { Value = v.Value, Index = v.Index, Length = v.Length, LineNum = v.LineNum, ColumnNum = v.ColumnNum, CurrentLine = v.CurrentLine, TotalRows = v.TotalRows })
                .ToList();
        }

        /// <summary>
        /// The security areas of a comma-separated list.
        /// </summary>
        public static List<TextInfo> SearchSecurityArea(string text)
        {
            var result = new List<TextInfo>();
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }
            int index = 0;
            foreach (string part in text.Split(','))
            {
                string area = part.Trim();
                if (area.Length > 0)
                {
                    result.Add(new TextInfo { Value = area, Index = index + part.IndexOf(area, StringComparison.Ordinal), Length = area.Length, LineNum = 1, ColumnNum = index + 1, CurrentLine = text, TotalRows = 1 });
                }
                index += part.Length + 1;
            }
            return result;
        }

        /// <summary>
        /// The single names (a panel's own variables) of the text.
        /// </summary>
        public static List<ScriptInfo> SearchFaceplateVariable(string text)
        {
            var result = new List<ScriptInfo>();
            if (string.IsNullOrEmpty(text))
            {
                return result;
            }
            foreach (Match m in Word.Matches(text))
            {
                result.Add(new TextInfo { Value = m.Value, Index = m.Index, Length = m.Length, LineNum = 1, ColumnNum = m.Index + 1, CurrentLine = text, TotalRows = 1 });
            }
            return result;
        }

        /// <summary>
        /// Writes newValue in the place of each name found in the text (the last first, so the
        /// earlier places stay right).
        /// </summary>
        public static void ReplaceContent(List<ScriptInfo> infos, string newValue, ref string text)
        {
            string result = text ?? string.Empty;
            foreach (var info in infos.Where(i => i != null).OrderByDescending(i => i.Index))
            {
                result = CrossRefMap.ReplaceOne(result, info, newValue);
            }
            text = result;
        }
    }
}
