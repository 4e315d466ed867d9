/*
 * Holds one sheet's query window with its interval and rule settings. isDefineTime separates a
 * user-chosen range from a preset recent range, and in the toolbar only chart sheets get a
 * ChartItem, whose window is derived from it.
 */
using System;
using LantaDex.ReportComponent.Views;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// 工具栏中自定义的时间
    /// </summary>
    public class ToolQueryTime
    {
        /// <summary>
        /// Both times default to the moment of construction, so an unset window is empty.
        /// </summary>
        private DateTime _endTime = DateTime.Now;
        private DateTime _startTime = DateTime.Now;

        public ToolQueryTime()
        { }

        public DateTime EndTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        public ReportItem ChartItem { get; set; }

        public long InternelTime
        {
            get;
            set;
        }

        public DateTime StartTime
        {
            get { return _startTime; }
            set { _startTime = value; }
        }

        public int Index
        {
            get;
            set;
        }

        /// <summary>
        /// 只有是自定义的时候文本框中的值才有意义
        /// </summary>
        public int IntervalText
        {
            get;
            set;
        }

        /// <summary>
        /// 是否是起始时间和结束时间的选择
        /// </summary>
        public bool isDefineTime
        {
            get;
            set;
        }

        public int startIndex
        {
            get;
            set;
        }

        public string RuleName
        {
            get;
            set;
        }
    }
}
