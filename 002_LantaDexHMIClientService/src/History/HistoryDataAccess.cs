/*
 * Exposes history queries to scripts through methods marked ScriptVisible that take plain strings
 * and hand them on to the owning HistoryApplet. Record names arrive as one semicolon-separated
 * string, and times arrive as text that DateTime.Parse converts. Results that come back as a
 * DataSet are reduced to their first table, or to null when there is none. Each HistoryApplet
 * creates one instance of this class for itself and registers it for scripts in Start.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Loggers;

namespace LantaDex.HMI.ClientService.History
{
    public class HistoryDataAccess
    {
        /// <summary>
        /// The applet that every method here delegates to for its RPC-backed queries.
        /// </summary>
        private readonly HistoryApplet _historyApplet;

        public HistoryDataAccess(HistoryApplet applet)
        {
            _historyApplet = applet;
        }

        #region Related to History Data

        /// <summary>
        /// 查询服务器上指定时间和变量范围的历史数量
        /// </summary>
        /// <param name="recordNames">变量名列表(变量名以分号分割)</param>
        /// <param name="startTime">开始时间(yyyy-MM-dd HH:mm:ss)</param>
        /// <param name="endTime">结束时间(yyyy-MM-dd HH:mm:ss)</param>
        /// <returns></returns>
        [ScriptVisible]
        public int QueryHtDataCount(string recordNames, string startTime, string endTime)
        {
            // Split keeps empty entries: "T1;T2" gives two names, while "T1;" gives "T1" and an
            // empty name. DateTime.Parse uses the current culture and throws FormatException for
            // text it cannot read, and a null argument throws before any RPC is made.
            return _historyApplet.QueryHtDataCount(recordNames.Split(';').ToList(), DateTime.Parse(startTime),
                                                   DateTime.Parse(endTime));
        }

        /// <summary>
        /// 查询服务器原始历史数据
        /// </summary>
        /// <param name="recordName"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <param name="maxRows"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        [ScriptVisible]
        public DataTable QueryOriginalHistoryData(string recordName, string startTime, string endTime, int maxRows = -1,
                                                  bool asc = true)
        {
            // Wraps the single record name in a list and sends isUsingMerge as false.
            var result = _historyApplet.GetHistoryDataDs(new List<string>{recordName}, DateTime.Parse(startTime), DateTime.Parse(endTime),maxRows,asc,false);
            // A null DataSet or one with no tables gives null; otherwise only the first table is
            // returned and any further tables are dropped.
            if (result == null || result.Tables.Count <= 0)
            {
                return null;
            }

            return result.Tables[0];
        }

        /// <summary>
        /// 查询服务器上指定时间和变量范围的历史周期数据
        /// </summary>
        /// <param name="recordNames">变量名列表(变量名以分号分割)</param>
        /// <param name="startTime">开始时间(yyyy-MM-dd HH:mm:ss)</param>
        /// <param name="endTime">结束时间(yyyy-MM-dd HH:mm:ss)</param>
        /// <param name="cycleRuleName">计算周期</param>
        /// <param name="maxRows"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        [ScriptVisible]
        public DataTable QueryHistoryData(string recordNames, string startTime, string endTime, string cycleRuleName,
                                          int maxRows = -1, bool asc = true)
        {
            // A string fourth argument selects the applet's rule-name overload of GetHistoryData.
            return _historyApplet.GetHistoryData(recordNames.Split(';').ToList(), DateTime.Parse(startTime),
                                                 DateTime.Parse(endTime), cycleRuleName, maxRows, asc);
        }

        /// <summary>
        /// 查询服务器上指定时间和变量范围的历史间隔数据
        /// </summary>
        /// <param name="recordNames">变量名列表(变量名以分号分割)</param>
        /// <param name="startTime">开始时间(yyyy-MM-dd HH:mm:ss)</param>
        /// <param name="endTime">结束时间(yyyy-MM-dd HH:mm:ss)</param>
        /// <returns>合并的历史数据结果集</returns>
        [ScriptVisible]
        public DataTable QueryHistoryData(string recordNames, string startTime, string endTime, long intervalTime)
        {
            // A long fourth argument selects the interval overload, so the unit falls back to its
            // default "ms"; for example, passing 60000 requests a 60000 ms interval.
            return _historyApplet.GetHistoryData(recordNames.Split(';').ToList(), DateTime.Parse(startTime),
                                                 DateTime.Parse(endTime), intervalTime);
        }

        /// <summary>
        /// 查询服务器上指定时间和变量范围的统计历史数据
        /// </summary>
        /// <param name="recordNames">变量名列表(变量名以分号分割)</param>
        /// <param name="startTime">开始时间(yyyy-MM-dd HH:mm:ss)</param>
        /// <param name="endTime">结束时间(yyyy-MM-dd HH:mm:ss)</param>
        /// <returns></returns>
        [ScriptVisible]
        public DataTable QueryStatisticData(string recordNames, string startTime, string endTime)
        {
            var result = _historyApplet.QueryStatisticData(recordNames.Split(';').ToList(), DateTime.Parse(startTime),
                                                           DateTime.Parse(endTime));
            if (result == null || result.Tables.Count <= 0)
            {
                return null;
            }

            return result.Tables[0];
        }

        /// <summary>
        /// 查询服务器原始统计历史数据
        /// </summary>
        /// <param name="recordName"></param>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        /// <returns></returns>
        [ScriptVisible]
        public DataTable QueryOriginalStatisticData(string recordName, string startTime, string endTime)
        {
            // Applies the same first-table reduction as QueryStatisticData, but for a single
            // record name.
            var result = _historyApplet.QueryOriginalStatisticData(new List<string> {recordName}, DateTime.Parse(startTime), DateTime.Parse(endTime));
            return result == null || result.Tables.Count <= 0 ? null : result.Tables[0];
        }

        /// <summary>
        /// 查询服务器上指定时间和变量范围的历史间隔数据
        /// </summary>
        /// <param name="recordNames">变量名列表(变量名以分号分割)</param>
        /// <param name="startTime">开始时间(yyyy-MM-dd HH:mm:ss)</param>
        /// <param name="endTime">结束时间(yyyy-MM-dd HH:mm:ss)</param>
        /// <returns>合并的历史数据结果集</returns>
        [ScriptVisible]
        public DataSet QueryHistoryIntervalData(string recordNames, string startTime, string endTime, long intervalTime)
        {
            // Unlike the other wrappers, this one returns the whole DataSet, with the unit fixed
            // at "ms" and the sampling type at 0.
            return _historyApplet.GetHistoryIntervalData(recordNames.Split(';').ToList(), DateTime.Parse(startTime),
                                                         DateTime.Parse(endTime), intervalTime, "ms", 0);
        }
        #endregion
    }
}
