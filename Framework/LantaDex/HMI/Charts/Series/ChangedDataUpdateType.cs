namespace LantaDex.HMI.Charts.Series
{
    /// <summary>
    /// When an XY series takes a new point.
    /// </summary>
    public enum ChangedDataUpdateType
    {
        /// <summary>
        /// Auto
        /// </summary>
        Auto,
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// XValue
        /// </summary>
        XValue,
        /// <summary>
        /// YValue
        /// </summary>
        YValue
    }
}
