/*
 * Resolves formula strings of the form Name("p1,p2,...") against a name-keyed table of delegates
 * held by one lazily created shared instance. The text before the first '(' picks the delegate,
 * and GetSplitParams turns the quoted text up to the first ')' into a parameter array that the Get
 * and Parse methods read by position. Both names registered at construction map to
 * GetHisDataForTable, which reads a cell of DtSource, so DtSource must be set before ParseFunction
 * or ParseDtFunction run. PaseFunction instead builds a one-second time window from the parameters
 * and a per-result-set start time stored through SetStartTime.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using LantaDex.ReportComponent.Interfaces;
using System.Collections.Generic;
using LantaDex.ReportComponent.Helper;

namespace LantaDex.ReportComponent.GridFormulas
{
    public class HistoryFunctionEngine
    {
        #region 变量
        /// <summary>
        /// Maps function name to delegate; lookups use the Hashtable's default, case-sensitive
        /// string comparison.
        /// </summary>
        private Hashtable defineFuncs;
        private static HistoryFunctionEngine enginer;
        private ISingleHistoryValue _sigleValue;//历史对象块，用来取数据
        private DataTable _dtSource;
        public Hashtable DefineFuncs
        {
            get { return defineFuncs; }
        }
        #endregion

        /// <summary>
        /// Creates the instance on first call and returns that same instance afterwards, so
        /// registered functions, DtSource and stored start times are shared by every caller.
        /// </summary>
        public static HistoryFunctionEngine GetInstance()
        {
            if (enginer == null)
            {
                enginer = new HistoryFunctionEngine();
            }

            return enginer;
        }

        public void SetSingleHistoryValue(ISingleHistoryValue _history)
        {
            _sigleValue = _history;
        }

        /// <summary>
        /// 用于保存每个表的查询开始时间。比如主从表多结果集的情况
        /// </summary>
        private Dictionary<int, DateTime> timeDic = new Dictionary<int, DateTime>();
        private HistoryFunctionEngine()
        {
            defineFuncs = new Hashtable();
            InitFunctionLib();
        }

        /// <summary>
        /// Registering a name that is already present makes AddFunction throw, so calling this
        /// again on the constructed instance fails on the first name.
        /// </summary>
        public void InitFunctionLib()
        {
            AddFunction("GetHisData", new DataTableForValue(GetHisDataForTable));
            AddFunction("GetDataAccess", new DataTableForValue(GetHisDataForTable));

        }
        public DataTable DtSource
        {
            get { return _dtSource; }
            set { _dtSource = value; }
        }

        /// <summary>
        /// A row past the last, an empty column name or an unknown column yields an empty string,
        /// while a DBNull cell yields "--", so a missing value differs from a missing column.
        /// </summary>
        private string GetHisDataForTable(int rowIndex, string columnName)
        {
            if (rowIndex > _dtSource.Rows.Count - 1)
            {
                return "";
            }
            if (string.IsNullOrEmpty(columnName))
            {
                return "";
            }
            if (!_dtSource.Columns.Contains(columnName))
            {
                return "";
            }
            if (_dtSource.Rows[rowIndex][columnName] != DBNull.Value)
            {
                return _dtSource.Rows[rowIndex][columnName].ToString();
            }
            return "--";
        }
        /// <summary>
        /// Returns null when no history source was given through SetSingleHistoryValue; otherwise
        /// forwards all arguments unchanged.
        /// </summary>
        private string GetHisData(int no, DateTime startTime, DateTime endTime, string tagName, string type)
        {
            if (_sigleValue == null)
            {
                return null;
            }
            return _sigleValue.GetHisData(no, startTime, endTime, tagName, type);
        }

        /// <summary>
        /// Hashtable.Add throws ArgumentException if the name is already registered, so each name
        /// can be added once.
        /// </summary>
        public void AddFunction(string functionName, Delegate func)
        {
            defineFuncs.Add(functionName, func);
        }

        #region 获取Formula值

        /// <summary>
        /// True only when the text has a '(' and the name before it, with trailing spaces removed,
        /// is registered; e.g. GetHisData ("x") gives funName GetHisData and leftParens 11. On a
        /// false result the out values may still hold what was found so far.
        /// </summary>
        public bool IsContainFunc(string nameTag, out int leftParens, out string funName)
        {
            leftParens = 0;
            funName = "";
            if (string.IsNullOrEmpty(nameTag))
            {
                return false;
            }

            leftParens = nameTag.IndexOf('(');
            if (leftParens < 0)
            {
                return false;
            }
            funName = nameTag.Substring(0, leftParens).TrimEnd();
            if (!defineFuncs.ContainsKey(funName))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Same test as the overload above, without returning the '(' position or the name.
        /// </summary>
        public bool IsContainFunc(string nameTag)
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
            if (!defineFuncs.ContainsKey(funName))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns null unless the function is registered, a ')' follows the '(', and the text
        /// between them contains a double quote. Only the first ')' counts. Leading and trailing
        /// quotes are removed before splitting on commas, and items are not trimmed:
        /// GetDataAccess("A, B") gives "A" and " B".
        /// </summary>
        public string[] GetSplitParams(string nameTag, out string funName)
        {
            int leftParens = 0;
            if (!IsContainFunc(nameTag, out leftParens, out funName))
            {
                return null;
            }
            int rightParens = nameTag.IndexOf(')');
            if (rightParens < 0)
            {
                return null;
            }
            // A ')' before the '(' would give a negative length; it is rejected here rather than
            // letting Substring throw.
            if (rightParens - leftParens - 1 < 0)
            {
                return null;
            }
            string strParams = nameTag.Substring(leftParens + 1, rightParens - leftParens - 1);

            if (!strParams.Contains('"'))
            {
                return null;
            }
            return strParams.TrimEnd('"').TrimStart('"').Split(',');
        }

        public string GetField(string nameTag)
        {
            string funName = string.Empty;
            string[] paramArr = GetSplitParams(nameTag, out funName);
            if (paramArr == null || paramArr.Length == 0)
            {
                return null;
            }
            // Case-insensitive match; GetDataAccess formulas carry the field in the second
            // parameter, so they need at least two parameters, while other functions carry it in
            // the first.
            if (funName.ToLower() == "GetDataAccess".ToLower())
            {
                return paramArr[1];
            }
            return paramArr[0];

        }

        public string GetFieldType(string nameTag)
        {
            string funName = string.Empty;
            string[] paramArr = GetSplitParams(nameTag, out funName);
            if (paramArr == null || paramArr.Length == 0)
            {
                return null;
            }

            // The type is always the last parameter, whatever the count.
            return paramArr[paramArr.Length - 1];

        }

        /// <summary>
        /// 设置开始时间
        /// </summary>
        /// <param name="no"></param>
        /// <param name="_startTime"></param>
        public void SetStartTime(int no, DateTime _startTime)
        {
            // Overwrites any earlier start time for the same result-set number, so the latest call
            // wins.
            if (timeDic.ContainsKey(no))
            {
                timeDic[no] = _startTime;
            }
            else
            {
                timeDic.Add(no, _startTime);
            }
        }

        /// <summary>
        /// Accepts exactly two parameters and passes the second as the column name for row drIndex,
        /// e.g. GetHisData("A,Col") reads column Col. Any other count, or a formula GetSplitParams
        /// rejects, gives null.
        /// </summary>
        public string ParseFunction(int no, int drIndex, string nameTag)
        {
            string funName = string.Empty;
            string[] paramArr = GetSplitParams(nameTag, out funName);
            if (string.IsNullOrEmpty(funName))
            {
                return null;
            }

            DataTableForValue func = defineFuncs[funName] as DataTableForValue;
            if (paramArr == null || paramArr.Length != 2)
            {
                return null;
            }
            return func(drIndex, paramArr[1]);
        }

        /// <summary>
        /// Chooses which column of row drIndex to read from the parameters instead of requiring a
        /// fixed count; GetDataAccess is matched here with exact case.
        /// </summary>
        public string ParseDtFunction(int no, int drIndex, string nameTag)
        {
            string funName = string.Empty;
            string[] paramArr = GetSplitParams(nameTag, out funName);
            if (string.IsNullOrEmpty(funName))
            {
                return null;
            }

            DataTableForValue func = defineFuncs[funName] as DataTableForValue;
            if (paramArr == null)
            {
                return null;
            }
            string[] listTag = paramArr[0].Split(':');
            var fieldName = string.Empty;

            if (funName == "GetDataAccess")//特殊情况因为参数不一样，，只能这么取
            {
                fieldName = paramArr[1];
            }
            else
            {
                // With more than seven parameters whose eighth equals ConstStatic.Value, a first
                // parameter "A:B" reads column B and one without exactly one ':' is used whole;
                // every other non-GetDataAccess case reads ConstStatic.TimeColumn.
                if (paramArr.Length > 7 && paramArr[7] == ConstStatic.Value) //值
                {
                    if (listTag.Length == 2)
                    {
                        fieldName = listTag[1];

                    }
                    else
                        fieldName = listTag[0];
                }
                else
                    fieldName = ConstStatic.TimeColumn;//为time的情况
            }

            return func(drIndex, fieldName);
        }

        /// <summary>
        /// Needs exactly eight parameters, read as tag, year, month, day, hour, minute, second and
        /// type, and a registered delegate of type DefineFunctionLibrary; otherwise null. The base
        /// time is the start time stored for no, or the current time when none was set.
        /// </summary>
        public string PaseFunction(int no, string nameTag)
        {
            DateTime mStartTime = DateTime.Now;

            if (timeDic.ContainsKey(no))
            {
                mStartTime = timeDic[no];
            }
            string funName = string.Empty;
            string[] paramArr = GetSplitParams(nameTag, out funName);
            DefineFunctionLibrary func = defineFuncs[funName] as DefineFunctionLibrary;
            if (func == null)
            {
                return null;
            }
            if (paramArr != null && paramArr.Length != 0 && paramArr.Length == 8)
            {
                string mTag = paramArr[0];
                int year = 0;
                int month = 0;
                int day = 0;
                int hour = 0;
                int minute = 0;
                int second = 0;
                int addValue = 0;
                long addAllSecond = 0;

                //设置时间
                if (CalculateExpression(paramArr[1].Replace("Year", mStartTime.Year.ToString()), out year, out addValue))
                {
                    // Each time part may hold its field name as a placeholder for the base time's
                    // value plus an offset; offsets are summed in seconds with a year as 365 days
                    // and a month as 30 days, e.g. "Hour-1" at base hour 10 becomes "10-1", hour
                    // 10 and -3600 seconds.
                    addAllSecond += addValue * 365 * 24 * 3600;
                }
                if (CalculateExpression(paramArr[2].Replace("Month", mStartTime.Month.ToString()), out month, out addValue))
                {
                    addAllSecond += addValue * 30 * 24 * 3600;
                }
                if (CalculateExpression(paramArr[3].Replace("Day", mStartTime.Day.ToString()), out day, out addValue))
                {
                    addAllSecond += addValue * 24 * 3600;
                }
                if (CalculateExpression(paramArr[4].Replace("Hour", mStartTime.Hour.ToString()), out hour, out addValue))
                {
                    addAllSecond += addValue * 3600;
                }
                if (CalculateExpression(paramArr[5].Replace("Minute", mStartTime.Minute.ToString()), out minute, out addValue))
                {
                    addAllSecond += addValue * 60;
                }
                if (CalculateExpression(paramArr[6].Replace("Second", mStartTime.Second.ToString()), out second, out addValue))
                {
                    addAllSecond += addValue;
                }
                // A part that fails to parse stays 0, which for year, month or day makes this
                // constructor throw ArgumentOutOfRangeException; offsets are added after the
                // fields are set, so "Day+3" can cross a month end.
                DateTime startTime = new DateTime(year, month, day, hour, minute, second).AddSeconds(addAllSecond);
                DateTime endTime = startTime.AddSeconds(1);
                return func(no, startTime, endTime, mTag, paramArr[7]);
            }
            return null;
        }

        /// <summary>
        /// Parses "N", "N+k" or "N-k" into value N and signed offset k, returning false for empty
        /// text, an unparsable plain number or a split that does not give exactly two parts. Only
        /// the plain-number branch catches parse errors, so "-5" (split into "" and "5") throws
        /// FormatException.
        /// </summary>
        private bool CalculateExpression(string expression, out int value, out int addValue)
        {
            value = 0;
            addValue = 0;
            if (string.IsNullOrEmpty(expression))
            {
                return false;
            }
            if (!expression.Contains('+') && !expression.Contains('-'))
            {
                try
                {
                    int mValue = int.Parse(expression);
                    value = mValue;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            string[] ExValues = expression.Split('+', '-');
            if (ExValues != null && ExValues.Length == 2)
            {
                int mValue = int.Parse(ExValues[0]);
                int addTime = int.Parse(ExValues[1]);
                // The sign comes from whether '+' appears anywhere in the text.
                if (expression.Contains('+'))
                {
                    value = mValue;
                    addValue = addTime;
                }
                else
                {
                    value = mValue;
                    addValue = -addTime;
                }
                return true;
            }
            return false;
        }



        #endregion
    }
}
