namespace LantaDex.HMI.Charts.Extension.Model
{
    /// <summary>
    /// An axis of a column chart.
    /// </summary>
    public class HMIAxisExt
    {
        /// <summary>
        /// The axis settings.
        /// </summary>
        public AxisModel AxisModel { get; set; }
    }
}
