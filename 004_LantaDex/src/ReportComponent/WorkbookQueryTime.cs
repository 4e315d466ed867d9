/*
 * Maps each sheet index to its query time; the toolbar clears and refills this map on each
 * rebuild.
 */
using System.Collections.Generic;
using LantaDex.ReportComponent.Views;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// 文件查询的时间数据传递
    /// 时间被定义了就是toolQueryTime
    /// 时间没有被定义的时候就是最新数据
    /// </summary>
    public class WorkbookQueryTime
    {
        public Dictionary<int, ToolQueryTime> QueryTimes
        {
            get { return queryTimes; }
            set { queryTimes = value; }
        }

        /// <summary>
        /// Starts empty rather than null, so callers can add entries at once.
        /// </summary>
        private Dictionary<int, ToolQueryTime> queryTimes = new Dictionary<int, ToolQueryTime>();
    }
}
