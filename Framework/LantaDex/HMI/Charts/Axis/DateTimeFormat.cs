namespace LantaDex.HMI.Charts.Axis
{
    /// <summary>
    /// Format of the labels of a time axis.
    /// </summary>
    public enum DateTimeFormat
    {
        /// <summary>
        /// TwentyFourHour
        /// </summary>
        TwentyFourHour,
        /// <summary>
        /// FullDateTime
        /// </summary>
        FullDateTime
    }
}
