using System.Collections.Generic;
using LantaDex.HMI.Charts.Axis;
using LantaDex.HMI.Charts.Series;
using LantaDex.HMI.Core.HMI.Core;

namespace LantaDex.RENNOTIX.TB.TrendChart
{
    /// <summary>
    /// A trend chart: series of values over time.
    /// </summary>
    public class HMITrendChart : HMIAdvancedControl
    {
        public string Header { get; set; }

        public HMIDateTimeAxis DateTimeAxis { get; set; } = new HMIDateTimeAxis();

        public HMINumericalAxis NumericalAxis { get; set; } = new HMINumericalAxis();

        /// <summary>
        /// The series.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<HMITrendChartSeries> SeriesList { get; } = new List<HMITrendChartSeries>();
    }

    /// <summary>
    /// A series of a trend chart, with its own value axis.
    /// </summary>
    public class HMITrendChartSeries : HMISeries
    {
        public HMINumericalAxis MultiNumAxis { get; set; } = new HMINumericalAxis();
    }
}
