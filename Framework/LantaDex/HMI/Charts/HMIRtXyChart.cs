using System;
using System.Windows.Media;
using LantaDex.HMI.Charts.Axis;
using LantaDex.HMI.Charts.Series;
using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.Charts
{
    /// <summary>
    /// The real-time XY chart.
    /// </summary>
    public class HMIRtXyChart : HMIAdvancedControl
    {
        /// <summary>
        /// The chart title.
        /// </summary>
        public string Header { get; set; }

        /// <summary>
        /// The refresh interval.
        /// </summary>
        public TimeSpan RefreshTime { get; set; } = TimeSpan.FromSeconds(5);

        /// <summary>
        /// The number of points kept.
        /// </summary>
        public int DataSize { get; set; } = 20;

        /// <summary>
        /// Whether the axis maximum follows the values.
        /// </summary>
        public bool IsMaxValueChanged { get; set; }

        /// <summary>
        /// Whether the legend is shown.
        /// </summary>
        public bool IsShowLegend { get; set; } = true;

        /// <summary>
        /// Whether the limit lines are shown.
        /// </summary>
        public bool IsShowMaxMinLine { get; set; }

        /// <summary>
        /// The colour of the limit lines.
        /// </summary>
        public Brush MaxMinLineColor { get; set; }

        /// <summary>
        /// The X axis.
        /// </summary>
        public HMINumericalAxis XyChartNumXAxis { get; set; } = new HMINumericalAxis();

        /// <summary>
        /// The Y axis.
        /// </summary>
        public HMINumericalAxis XyChartNumYAxis { get; set; } = new HMINumericalAxis();

        /// <summary>
        /// The series.
        /// </summary>
        public HMISeriesCollection SeriesCollection { get; set; } = new HMISeriesCollection();
    }
}
