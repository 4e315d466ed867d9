namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// A value of an analog value string animation: a text or an expression.
    /// </summary>
    public class DisplayItem
    {
        /// <summary>
        /// Whether Value is a text or an expression.
        /// </summary>
        public DisplayItemType Type { get; set; }

        /// <summary>
        /// The text or the expression.
        /// </summary>
        public string Value { get; set; }
    }
}
