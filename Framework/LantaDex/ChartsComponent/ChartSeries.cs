using System.Collections;
using System.Windows.Media;

namespace LantaDex.ChartsComponent
{
    /// <summary>
    /// The legend of a chart.
    /// </summary>
    public class ChartLegend : System.Windows.Controls.Control
    {
    }

    /// <summary>
    /// The mark of a series in the legend.
    /// </summary>
    public enum ChartLegendIcon
    {
        Rectangle,
        Circle,
        SeriesType
    }

    /// <summary>
    /// A series of a chart: its items, the item properties holding x and y, its legend label, mark
    /// and colour.
    /// </summary>
    public abstract class ChartSeries
    {
        public IEnumerable ItemsSource { get; set; }

        /// <summary>Name of the item property holding the x value.</summary>
        public string XBindingPath { get; set; }

        /// <summary>Name of the item property holding the y value.</summary>
        public string YBindingPath { get; set; }

        /// <summary>The series name in the legend.</summary>
        public string Label { get; set; }

        public ChartLegendIcon LegendIcon { get; set; }

        /// <summary>The fill or line colour.</summary>
        public Brush Interior { get; set; }
    }

    public class ColumnSeries : ChartSeries
    {
    }

    public class StackingColumnSeries : ChartSeries
    {
    }

    public class StackingColumn100Series : ChartSeries
    {
    }

    public class BarSeries : ChartSeries
    {
    }

    public class StackingBarSeries : ChartSeries
    {
    }

    public class StackingBar100Series : ChartSeries
    {
    }

    public class LineSeries : ChartSeries
    {
    }

    public class SplineSeries : ChartSeries
    {
    }

    public class PieSeries : ChartSeries
    {
    }

    public class AreaSeries : ChartSeries
    {
    }

    public class StackingArea100Series : ChartSeries
    {
    }

    public class ScatterSeries : ChartSeries
    {
    }
}
