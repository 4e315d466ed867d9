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
        [System.ComponentModel.DefaultValue(null)]
        public string Header { get; set; }

        public HMIDateTimeAxis DateTimeAxis { get; set; } = new HMIDateTimeAxis();

        public HMINumericalAxis NumericalAxis { get; set; } = new HMINumericalAxis();

        /// <summary>
        /// The series (a file holds them under this name, where the multi-language search and replace read them).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content)]
        public List<HMITrendChartSeries> SeriesCollection { get; } = new List<HMITrendChartSeries>();

        /// <summary>
        /// The series (another name of the collection).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public List<HMITrendChartSeries> SeriesList
        {
            get { return SeriesCollection; }
        }
    }

    /// <summary>
    /// A series of a trend chart, with its own value axis.
    /// </summary>
    public class HMITrendChartSeries : HMISeries
    {
        public HMINumericalAxis MultiNumAxis { get; set; } = new HMINumericalAxis();
    }
}
