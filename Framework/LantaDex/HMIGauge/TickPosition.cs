namespace LantaDex.HMIGauge
{
    /// <summary>
    /// Where the ticks and labels of a gauge are drawn.
    /// </summary>
    public enum TickPosition
    {
        /// <summary>
        /// Inside
        /// </summary>
        Inside,
        /// <summary>
        /// Outside
        /// </summary>
        Outside,
        /// <summary>
        /// Cross
        /// </summary>
        Cross
    }
}
