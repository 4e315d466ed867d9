namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Kind of a value of an analog value string animation.
    /// </summary>
    public enum DisplayItemType
    {
        /// <summary>
        /// String
        /// </summary>
        String,
        /// <summary>
        /// Number
        /// </summary>
        Number,
        /// <summary>
        /// Text
        /// </summary>
        Text,
        /// <summary>
        /// Expression
        /// </summary>
        Expression
    }
}
