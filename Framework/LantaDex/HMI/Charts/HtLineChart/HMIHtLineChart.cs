using LantaDex.HMI.Core.HMI.Core.CustomType;
using System.Windows.Media;
using LantaDex.HMI.Charts.Axis;
using LantaDex.HMI.Charts.Series;
using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.HMI.Charts.HtLineChart
{
    /// <summary>
    /// The history trend chart.
    /// </summary>
    public class HMIHtLineChart : HMIAdvancedControl
    {
        /// <summary>
        /// The chart title.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string Header { get; set; }

        /// <summary>
        /// Whether the legend is shown.
        /// </summary>
        public bool IsShowLegend { get; set; } = true;

        /// <summary>
        /// Whether the limit lines are shown.
        /// </summary>
        public bool IsShowMaxMinLine { get; set; }

        /// <summary>
        /// The expression of the upper limit line.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string MaxLineVarExp { get; set; }

        /// <summary>
        /// The expression of the lower limit line.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string MinLineVarExp { get; set; }

        /// <summary>
        /// The colour of the upper limit line.
        /// </summary>
        public Brush MaxLineColor { get; set; }

        /// <summary>
        /// The colour of the lower limit line.
        /// </summary>
        public Brush MaxMinLineColor { get; set; }

        /// <summary>
        /// The time axis.
        /// </summary>
        public HMIDateTimeAxis DatetimeAxis { get; set; } = new HMIDateTimeAxis();

        /// <summary>
        /// The value axis.
        /// </summary>
        public HMINumericalAxis NumericalAxis { get; set; } = new HMINumericalAxis();

        /// <summary>
        /// The series.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public HMISeriesCollection SeriesCollection { get; set; } = new HMISeriesCollection();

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
        /// The series (another name of the collection).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public System.Collections.Generic.List<HMIHtLineChartSeries> SeriesList
        {
            get { return System.Linq.Enumerable.ToList(System.Linq.Enumerable.OfType<HMIHtLineChartSeries>(SeriesCollection)); }
        }
    }
}
