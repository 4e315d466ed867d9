using System.Windows;

namespace LantaDex.HMI.Charts.Extension.Model
{
    /// <summary>
    /// The settings of an axis of a custom or column chart.
    /// </summary>
    public class AxisModel
    {
        /// <summary>
        /// The axis title.
        /// </summary>
        public string ExtendHeader { get; set; }

        /// <summary>
        /// Whether the axis is drawn.
        /// </summary>
        public Visibility ExtendVisibility { get; set; } = Visibility.Visible;

        /// <summary>
        /// Whether grid lines are drawn.
        /// </summary>
        public bool IsShowChartGridLine { get; set; } = true;

        /// <summary>
        /// The label angle.
        /// </summary>
        public double LabelRotationAngle { get; set; }
    }
}
