using System.Windows.Media;
using LantaDex.ChartsComponent;

namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// A series of a trend or XY chart.
    /// </summary>
    public class HMISeries
    {
        /// <summary>
        /// The series name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Whether the series is drawn.
        /// </summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// The series colour.
        /// </summary>
        public Brush Interior { get; set; }

        /// <summary>
        /// The variable expression of the values (X values for XY series).
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public string VarExp { get; set; }

        /// <summary>
        /// How the series is drawn.
        /// </summary>
        public ChartSeriesType ChartSeriesType { get; set; } = ChartSeriesType.FastLine;

        /// <summary>
        /// The series' own vertical axis.
        /// </summary>
        public LantaDex.HMI.Charts.Axis.HMINumericalAxisExtend FixAxisConfig { get; set; } = new LantaDex.HMI.Charts.Axis.HMINumericalAxisExtend();
    }
}
