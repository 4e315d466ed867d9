using System;
using System.Collections.Generic;

namespace DIAView.Common.CrossReferenceModel.Common
{
    /// <summary>
    /// Helpers of reference dictionaries.
    /// </summary>
    public static class Helper
    {
        /// <summary>
        /// Adds the value to the list kept under the key (making the list when there is none).
        /// </summary>
        public static void AddKeyValue<TKey, TValue>(this IDictionary<TKey, List<TValue>> dic, TKey key, TValue value)
        {
            List<TValue> list;
            if (!dic.TryGetValue(key, out list))
            {
                list = new List<TValue>();
                dic[key] = list;
            }
            list.Add(value);
        }

        /// <summary>
        /// Adds each list of other to the list kept under the same key.
        /// </summary>
        public static void Merge<TKey, TValue>(this IDictionary<TKey, List<TValue>> dic, IDictionary<TKey, List<TValue>> other)
        {
            if (other == null)
            {
                return;
            }
            foreach (var pair in other)
            {
                foreach (var value in pair.Value)
                {
                    AddKeyValue(dic, pair.Key, value);
                }
            }
        }

        /// <summary>
        /// Whether a text of that kind is a variable path as a whole.
        /// </summary>
        public static bool IsVariable(Model.CrossRefType? type)
        {
            return Model.CrossRefModel.IsWholeTextVariable(type);
        }

        /// <summary>
        /// Whether a text of that kind is a script or an expression (searched as raw text).
        /// </summary>
        public static bool IsScriptOrExpression(Model.CrossRefType? type)
        {
            switch (type ?? Model.CrossRefType.None)
            {
                case Model.CrossRefType.Expression:
                case Model.CrossRefType.EXPRESSION:
                case Model.CrossRefType.Formula:
                case Model.CrossRefType.Script:
                case Model.CrossRefType.ScriptText:
                case Model.CrossRefType.EnbededScript:
                case Model.CrossRefType.WindowScript:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True when the text is a dotted name that may be a variable path.
        /// </summary>
        public static bool IsVariable(string text)
        {
            return !string.IsNullOrWhiteSpace(text) && ScriptHelper.VariableTextInfo.Find(text, false).Count == 1
                && ScriptHelper.VariableTextInfo.Find(text, false)[0].Value == text.Trim();
        }
    }

    /// <summary>
    /// Helpers of dotted paths.
    /// </summary>
    public static class PathHelper
    {
        /// <summary>
        /// The last segment of a dotted path ("A.B.C" gives "C").
        /// </summary>
        public static string LastStr(string path)
        {
            if (path == null)
            {
                return null;
            }
            int dot = path.LastIndexOf('.');
            return dot < 0 ? path : path.Substring(dot + 1);
        }
    }
}
