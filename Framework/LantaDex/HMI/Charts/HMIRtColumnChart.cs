using System;
using System.Windows.Media;
using LantaDex.HMI.Charts.Extension.Model;
using LantaDex.HMI.Charts.Extension.Series;
using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.Charts
{
    /// <summary>
    /// The real-time column chart.
    /// </summary>
    public class HMIRtColumnChart : HMIAdvancedControl
    {
        /// <summary>
        /// The chart title.
        /// </summary>
        public string ChartHeader { get; set; }

        /// <summary>
        /// The refresh interval.
        /// </summary>
        public TimeSpan RefreshTime { get; set; } = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Whether the legend is shown.
        /// </summary>
        public bool IsShowLegend { get; set; } = true;

        /// <summary>
        /// Whether the limit lines are shown.
        /// </summary>
        public bool IsShowMaxMinLine { get; set; }

        /// <summary>
        /// The colour of the upper limit line.
        /// </summary>
        public Brush MaxMinLineColor { get; set; }

        /// <summary>
        /// The colour of the lower limit line.
        /// </summary>
        public Brush MinLineColor { get; set; }

        /// <summary>
        /// The category axis.
        /// </summary>
        public ChartAxis XAxis { get; set; } = new ChartAxis { AxisModel = new CategoryAxisModel() };

        /// <summary>
        /// The value axis.
        /// </summary>
        public ChartAxis YAxis { get; set; } = new ChartAxis { AxisModel = new NumericalAxisModel() };

        /// <summary>
        /// The series.
        /// </summary>
        public SeriesModelCollection SeriesModelCollection { get; set; } = new SeriesModelCollection();
    }
}
