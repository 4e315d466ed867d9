using LantaDex.ChartsComponent;

namespace LantaDex.HMI.Charts.Extension.Model
{
    /// <summary>
    /// An axis of a custom chart: its value kind and settings.
    /// </summary>
    public class HMIAxisConfig
    {
        /// <summary>
        /// The kind of the values.
        /// </summary>
        public ChartValueType Axis { get; set; }

        /// <summary>
        /// The axis settings.
        /// </summary>
        public AxisModel AxisConfig { get; set; }
    }
}
