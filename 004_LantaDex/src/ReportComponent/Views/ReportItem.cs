using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;

namespace LantaDex.ReportComponent.Views
{
    /// <summary>The report kinds of the report wizard, in the order of its list (from 1).</summary>
    public enum ReportTypeEnum
    {
        No = 0,
        Class = 1,
        Day = 2,
        Week = 3,
        Month = 4,
        Quarter = 5,
        Year = 6,
        HalfYear = 7
    }

    /// <summary>The values of the report wizard, in the order of its list.</summary>
    public enum ValueTypeEnum
    {
        Average,
        Max,
        Min,
        Basic
    }

    /// <summary>The time units of the report wizard, in the order of its list.</summary>
    public enum TimeUnitEnum
    {
        Second,
        Minute,
        Hour,
        Day,
        Month
    }

    /// <summary>The row and column statistics of the report wizard; the names are Excel's.</summary>
    public enum StatisticalMethodEnum
    {
        Average,
        Sum,
        Max,
        Min
    }

    /// <summary>The chart kinds of the report wizard.</summary>
    public enum SeriesTypeEnum
    {
        Column,
        StackColumn,
        StackColumn100,
        Bar,
        StackBar,
        StackBar100,
        Line,
        Spline,
        Area,
        Area100,
        Pie,
        Scatter
    }

    /// <summary>
    /// The settings of the report wizard. Formula gives them as the text
    /// TypeName(value,chart,row,column,width,height,count,start,unit,header,x,y) that the report's
    /// settings cell keeps and DiaViewMainControl.GetReportItem reads back.
    /// </summary>
    public class ReportItem
    {
        public ReportItem()
        {
            VariablePaths = new List<string>();
            RowStatistic = new List<StatisticalMethodEnum>();
            ColumnStatistic = new List<StatisticalMethodEnum>();
        }

        public ReportTypeEnum ReportType { get; set; }

        public ValueTypeEnum ValueType { get; set; }

        public SeriesTypeEnum ChartType { get; set; }

        /// <summary>First data row, 1-based.</summary>
        public int RowIndex { get; set; }

        /// <summary>Time column, 1-based.</summary>
        public int ColumnIndex { get; set; }

        /// <summary>The chart's size.</summary>
        public Size Size { get; set; }

        /// <summary>Number of time steps.</summary>
        public int TimeCount { get; set; }

        public DateTime StartTime { get; set; }

        public TimeUnitEnum TimeUnit { get; set; }

        /// <summary>The chart's title.</summary>
        public string Header { get; set; }

        public string XLabel { get; set; }

        public string YLabel { get; set; }

        /// <summary>The variables reported, one column each.</summary>
        public List<string> VariablePaths { get; set; }

        /// <summary>The statistics added as columns after the variables.</summary>
        public List<StatisticalMethodEnum> RowStatistic { get; set; }

        /// <summary>The statistics added as rows below the data.</summary>
        public List<StatisticalMethodEnum> ColumnStatistic { get; set; }

        /// <summary>
        /// The settings as text (see the class remarks).
        /// </summary>
        public string Formula
        {
            get
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}({1},{2},{3},{4},{5},{6},{7},{8:yyyy-MM-dd HH:mm:ss},{9},{10},{11},{12})",
                    ReportType, ValueType, ChartType, RowIndex, ColumnIndex, Size.Width, Size.Height, TimeCount, StartTime, TimeUnit,
                    Header, XLabel, YLabel);
            }
        }
    }
}
