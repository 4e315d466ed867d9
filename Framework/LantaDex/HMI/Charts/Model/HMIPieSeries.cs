using LantaDex.ChartsComponent;

namespace LantaDex.HMI.Charts.Model
{
    /// <summary>
    /// The series settings of a pie chart.
    /// </summary>
    public class HMIPieSeries
    {
        /// <summary>
        /// Where the labels are drawn.
        /// </summary>
        public CircularSeriesLabelPosition LabelPosition { get; set; }

        /// <summary>
        /// Whether the values are shown.
        /// </summary>
        public bool IsAdornmnetShow { get; set; }

        /// <summary>
        /// Whether the labels are shown.
        /// </summary>
        public bool AdornmnetLabel { get; set; }
    }
}
