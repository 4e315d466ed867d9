/*
 * Parses formula-like tag strings into variable paths and fields. ParseHistoryVariableUtil
 * recognizes GetHisData and GetDataAccess tags and splits their quoted argument on commas into a
 * field and a type; it also pulls the path out of a prefixed GetNumValue tag.
 * ParseRealTimeVariableUtil pulls the path out of an unprefixed GetNumValue tag. Every parser uses
 * the first "(" and the first ")" and trims only double quotes from the ends of the argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.RENNOTIX.BB
{
    /// <summary>
    /// 变量解析工具类（历史）
    /// </summary>
    internal static class ParseHistoryVariableUtil
    {
        #region 变量
        /// <summary>
        /// Function names accepted by IsContainTag and GetSplitParams. The comparison is exact and
        /// case-sensitive.
        /// </summary>
        private static readonly List<string> _nameTags = new List<string> { "GetHisData", "GetDataAccess" };
        #endregion

        #region GetVariablePathFromTag
        /// <summary>
        /// Drops the first character, then requires the function name GetNumValue. For example,
        /// "#GetNumValue("A.B")" gives A.B, and a one-character tag gives "".
        /// </summary>
        public static string GetVariablePathFromTag(string nameTag)
        {
            if (string.IsNullOrEmpty(nameTag))
            {
                return "";
            }

            //去除"#"或开头处理
            nameTag = nameTag.Substring(1);
            int leftParens = nameTag.IndexOf("(");
            if (leftParens < 0)
            {
                return "";
            }
            string funName = nameTag.Substring(0, leftParens).TrimEnd();
            if (funName != "GetNumValue")
            {
                return "";
            }
            //去除函数名(需另外判断)
            int rightParens = nameTag.IndexOf(")");
            if (rightParens < 0)
            {
                return "";
            }
            // Returns "" when the first ")" comes before the first "(".
            if ((rightParens-leftParens-1)<0)
            {
                return "";
            }
            string innerTag = nameTag.Substring(leftParens + 1, rightParens - leftParens - 1);
            // Only double quotes are trimmed, so a single-quoted argument keeps its quotes.
            string tagPath = innerTag.TrimEnd('"').TrimStart('"');
            return tagPath;
        }
        #endregion

        #region IsContainTag
        /// <summary>
        /// Unlike GetVariablePathFromTag, this strips no prefix, so a tag that starts with '#' or
        /// '=' never matches.
        /// </summary>
        static public bool IsContainTag(string nameTag)
        {
            if (string.IsNullOrEmpty(nameTag))
            {
                return false;
            }
           
            int leftParens = nameTag.IndexOf("(");
            if (leftParens < 0)
            {
                return false;
            }
            string funName = nameTag.Substring(0, leftParens).TrimEnd();
            if (!_nameTags.Contains(funName))
            {
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// For example, GetHisData("A.B,Avg") gives A.B, and GetDataAccess("x,A.B,Float") gives
        /// A.B. GetDataAccess reads the second part, so its argument needs at least two
        /// comma-separated parts.
        /// </summary>
        public static string GetFieldFromTag(string nameTag)
        {
            string funName =string.Empty;
            var splitParams = GetSplitParams(nameTag, out funName);
            if (splitParams!=null && splitParams.Length!=0)
            {
                // Compared here ignoring case, though the name already matched case-sensitively.
                if (funName.ToLower()=="GetDataAccess".ToLower())
                {
                    return splitParams[1];
                }
                else
                {
                    return splitParams[0];
                }
            } 
            return null;
        }

        
        /// <summary>
        /// Returns the last comma-separated part: GetHisData("A.B,Avg") gives Avg, and a
        /// single-part argument returns that same part.
        /// </summary>
        public static string GetFieldTypeFromTag(string nameTag)
        {
            string funName =string.Empty;
            var splitParams = GetSplitParams(nameTag,out funName);
            if (splitParams != null && splitParams.Length != 0)
            {
                return splitParams[splitParams.Length - 1];
            }

            return null;
        }


        /// <summary>
        /// Returns null when the name is not accepted, when there is no ")", when ")" comes before
        /// "(", or when the argument has no double quote. The split ignores quotes and does not
        /// trim spaces, so "A.B, Avg" gives " Avg".
        /// </summary>
        private static string[] GetSplitParams(string nameTag,out string funName)
        {
            int leftParens = 0;
            if (!IsContainTag(nameTag, out leftParens, out funName))
            {
                return null;
            }
            int rightParens = nameTag.IndexOf(")");
            if (rightParens < 0)
            {
                return null;
            }
            if ((rightParens - leftParens - 1) < 0)
            {
                return null;
            }
            string innerTag = nameTag.Substring(leftParens + 1, rightParens - leftParens - 1);
            if (!innerTag.Contains('"'))
            {
                return null;
            }
            string[] splits = innerTag.TrimEnd('"').TrimStart('"').Split(',');

            return splits;
        }

        #region IsContainTag IsContainTag
        /// <summary>
        /// Same test as the public IsContainTag, but it also hands back the "(" index and the
        /// function name so GetSplitParams can reuse them.
        /// </summary>
        static private bool IsContainTag(string nameTag,out int leftParens,out string funName)
        {
            leftParens = 0;
            funName = "";
            if (string.IsNullOrEmpty(nameTag))
            {
                return false;
            }
           
            leftParens = nameTag.IndexOf("(");
            if (leftParens < 0)
            {
                return false;
            }
            funName = nameTag.Substring(0, leftParens).TrimEnd();
            if (!_nameTags.Contains(funName))
            {
                return false;
            }
            return true;
        }
        #endregion 
    }

    /// <summary>
    /// 变量解析工具类（实时）
    /// </summary>
    internal class ParseRealTimeVariableUtil
    {
        private static readonly List<string> _nameTags = new List<string> { "GetNumValue" };

        #region GetFieldFromTag
        /// <summary>
        /// Expects the tag to have no prefix: "GetNumValue("A.B")" gives A.B, while
        /// "#GetNumValue("A.B")" reads the name as #GetNumValue and gives "".
        /// </summary>
        static public string GetFieldFromTag(string nameTag)
        {
            if (string.IsNullOrEmpty(nameTag))
            {
                return "";
            }

            int leftParens = nameTag.IndexOf("(");
            if (leftParens < 0)
            {
                return "";
            }
            string funName = nameTag.Substring(0, leftParens).TrimEnd();
            if (!_nameTags.Contains(funName))
            {
                return "";
            }
            //去除函数名(需另外判断)
            int rightParens = nameTag.IndexOf(")");
            if (rightParens < 0)
            {
                return "";
            }
            if ((rightParens - leftParens - 1) < 0)
            {
                return "";
            }
            string innerTag = nameTag.Substring(leftParens + 1, rightParens - leftParens - 1);
            // Only double quotes are trimmed from the ends, and nothing else in the argument is
            // changed.
            string tagPath = innerTag.TrimEnd('"').TrimStart('"');
            return tagPath;
        }
        #endregion
    }
}
