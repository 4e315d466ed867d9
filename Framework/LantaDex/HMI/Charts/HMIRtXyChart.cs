using LantaDex.HMI.Core.HMI.Core.CustomType;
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
        [System.ComponentModel.DefaultValue(null)]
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
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMISeriesCollection SeriesCollection { get; set; } = new HMISeriesCollection();

        /// <summary>
        /// The expression of the maximum line.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string MaxLineVarExp { get; set; }

        /// <summary>
        /// The expression of the minimum line.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string MinLineVarExp { get; set; }

        /// <summary>
        /// The maximum line's expression, as an expression object.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIVarExpression MaxLineVarExpression
        {
            get { return new HMIVarExpression(MaxLineVarExp); }
            set { MaxLineVarExp = value == null ? null : value.Expression; }
        }

        /// <summary>
        /// The minimum line's expression, as an expression object.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMIVarExpression MinLineVarExpression
        {
            get { return new HMIVarExpression(MinLineVarExp); }
            set { MinLineVarExp = value == null ? null : value.Expression; }
        }

        /// <summary>
        /// The horizontal axis.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMINumericalAxis XAxis
        {
            get { return XyChartNumXAxis; }
        }

        /// <summary>
        /// The vertical axis.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public HMINumericalAxis YAxis
        {
            get { return XyChartNumYAxis; }
        }

        /// <summary>
        /// The series drawn.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public System.Collections.Generic.List<HMIXySeries> SeriesList
        {
            get { return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<HMIXySeries>(SeriesCollection)); }
        }

        /// <summary>
        /// The series settings that are not drawn series.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public System.Collections.Generic.List<HMIXySeriesConfig> SeriesListConfig
        {
            get { return System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(System.Linq.Enumerable.OfType<HMIXySeriesConfig>(SeriesCollection), s => !(s is HMIXySeries))); }
        }
    }
}
