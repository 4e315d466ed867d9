using System.Windows;

namespace LantaDex.HMI.Charts.Extension.Model
{
    /// <summary>
    /// The settings of an axis of a custom or column chart.
    /// </summary>
    public class AxisModel
    {
        /// <summary>
        /// The axis title (written as DevTextInfo).
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public string ExtendHeader { get; set; }

        /// <summary>
        /// The axis title as a text object, over ExtendHeader.
        /// </summary>
        public LantaDex.HMI.Charts.Axis.DevTextInfo DevTextInfo
        {
            get { return new LantaDex.HMI.Charts.Axis.DevTextInfo { Text = ExtendHeader }; }
            set { ExtendHeader = value == null ? null : value.Text; }
        }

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
