using System.Windows.Media;
using LantaDex.HMI.Charts.Series;

namespace LantaDex.HMI.Charts.Extension.Series
{
    /// <summary>
    /// A series of a custom or column chart.
    /// </summary>
    public class SeriesModel
    {
        /// <summary>
        /// The series name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// The series colour.
        /// </summary>
        public Brush Interior { get; set; }

        /// <summary>
        /// How the series is drawn.
        /// </summary>
        public HMISeriesType SeriesType { get; set; }

        /// <summary>
        /// Whether the series is drawn.
        /// </summary>
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// The series' own vertical axis.
        /// </summary>
        public LantaDex.HMI.Charts.Extension.Model.HMIAxisConfig YResetAxisConfig { get; set; } = new LantaDex.HMI.Charts.Extension.Model.HMIAxisConfig { AxisConfig = new LantaDex.HMI.Charts.Extension.Model.NumericalAxisModel() };
    }
}
