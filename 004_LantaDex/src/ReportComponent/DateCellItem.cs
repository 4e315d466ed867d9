using System;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// 时间数据项
    /// </summary>
    public class DateCellItem
    {
        /// <summary>
        /// 第一个时间数据项的位置
        /// </summary>
        public RowColumnIndex FirstCellLocation { get; set; }

        /// <summary>
        /// 时间数据项的行数
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// 时间数据项的开始时间
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// 时间数据项的时间差
        /// </summary>
        public TimeSpan Interval { get; set; }

        /// <summary>
        /// 时间数据项插入的值类型
        /// </summary>
        public ReportComponent.Views.ValueTypeEnum ValueType { get; set; }

        /// <summary>
        /// 统计图数据项
        /// </summary>
        public ChartItem ChartItem { get; set; }
    }

    /// <summary>
    ///统计图数据项
    /// </summary>
    public class ChartItem
    {
        /// <summary>
        /// 统计图的类型
        /// </summary>
        public ReportComponent.Views.SeriesTypeEnum ChartType { get; set; }

        /// <summary>
        /// 统计图宽度
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// 统计图高度
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// 统计图插入到工作表的行位置
        /// </summary>
        public int Start { get; set; }

        /// <summary>
        /// 统计图插入到工作表的列位置
        /// </summary>
        public int End { get; set; }
    }
}
