namespace LantaDex.HMI.Charts.Extension.Model
{
    /// <summary>
    /// A time axis.
    /// </summary>
    public class DateTimeAxisModel : AxisModel
    {
        /// <summary>
        /// The label format.
        /// </summary>
        public string ExtendLabelFormat { get; set; }
    }
}
