/*
 * Keeps one lazily created, shared table of named RtVFunctionLibrary delegates and resolves
 * formulas of the form Name("tag") against it. The name is the text before the first '(' with
 * trailing spaces removed, and the argument is the text between the first '(' and the first ')'
 * with surrounding quotes stripped. GetObjectField returns that argument, ParseFunction passes it
 * to the registered delegate, and both return an empty string for malformed or unregistered
 * formulas.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LantaDex.ReportComponent.Interfaces;
namespace LantaDex.ReportComponent.GridFormulas
{
    public class RTVFunctionEngine
    {
        #region 变量
        private Hashtable rtFunctions;
        private static RTVFunctionEngine enginer;
        public Hashtable TtFunctions
        {
            get { return rtFunctions; }
        }
        #endregion

        /// <summary>
        /// Created on first call; later calls return the same instance and its registered
        /// functions.
        /// </summary>
        public static RTVFunctionEngine GetInstance()
        {
            if (enginer == null)
            {
                enginer = new RTVFunctionEngine();
            }

            return enginer;
        }

        private RTVFunctionEngine()
        {
            rtFunctions = new Hashtable();
            InitFunctionLib();
        }

        /// <summary>
        /// True only when a '(' exists and the trimmed name before it is a registered key; the
        /// match is case-sensitive.
        /// </summary>
        public bool IsContainFuncs(string nameTag)
        {
            if (string.IsNullOrEmpty(nameTag))
            {
                return false;
            }

            int leftParens = nameTag.IndexOf('(');
            if (leftParens < 0)
            {
                return false;
            }
            string funName = nameTag.Substring(0, leftParens).TrimEnd();
            if (!rtFunctions.ContainsKey(funName))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Calling this again throws because AddFunction rejects a name already present.
        /// </summary>
        public void InitFunctionLib()
        {
            AddFunction("GetNumValue", new RtVFunctionLibrary(GetRTVValue));
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException on a duplicate name.
        /// </summary>
        public void AddFunction(string functionName, RtVFunctionLibrary func)
        {
            rtFunctions.Add(functionName, func);
        }

        private string GetRTVValue(string name)
        {
            return null;
        }

        #region 获取对象表达式

        /// <summary>
        /// 获取对象类型
        /// GetGridObject("Grid1")
        /// </summary>
        /// <param name="nameTag"></param>
        /// <returns></returns>
        public string GetObjectField(string nameTag)
        {
            // Only registered names pass, e.g. GetNumValue("T1") returns T1; GetNumValue() returns
            // an empty string, since nothing lies between the parentheses.
            if (string.IsNullOrEmpty(nameTag))
            {
                return "";
            }

            int leftParens = nameTag.IndexOf('(');
            if (leftParens < 0)
            {
                return "";
            }
            string funName = nameTag.Substring(0, leftParens).TrimEnd();
            if (!rtFunctions.ContainsKey(funName))
            {
                return "";
            }
            int rightParens = nameTag.IndexOf(')');
            if (rightParens < 0)
            {
                return "";
            }
            if (rightParens - leftParens - 1 < 0)
            {
                return "";
            }
            string tagName = nameTag.Substring(leftParens + 1, rightParens - leftParens - 1);
            // Removes every leading and trailing quote but keeps inner ones, so "a"b" becomes a"b.
            return tagName.TrimEnd('"').TrimStart('"');
        }

        public string ParseFunction(string nameTag)
        {
            if (string.IsNullOrEmpty(nameTag))
            {
                return "";
            }

            int leftParens = nameTag.IndexOf('(');
            if (leftParens < 0)
            {
                return "";
            }
            string funName = nameTag.Substring(0, leftParens).TrimEnd();
            if (!rtFunctions.ContainsKey(funName))
            {
                return "";
            }
            int rightParens = nameTag.IndexOf(')');
            if (rightParens < 0)
            {
                return "";
            }
            if (rightParens - leftParens - 1 < 0)
            {
                return "";
            }
            string TagName = nameTag.Substring(leftParens + 1, rightParens - leftParens - 1);
            // The stripped argument is handed to the delegate and its result is returned
            // unchanged.
            return (rtFunctions[funName] as RtVFunctionLibrary).Invoke(TagName.TrimEnd('"').TrimStart('"'));
        }
        #endregion

        #region 从数据表获取字段列表
        /// <summary>
        /// 根据表名列表从数据库中获取表列表
        /// </summary>
        /// <param name="tableNames"></param>
        /// <returns></returns>
        public Dictionary<string, List<string>> GetFieldsFromDbTables(List<string> tableNames)
        {
            return null;
        }
        #endregion
    }
}
