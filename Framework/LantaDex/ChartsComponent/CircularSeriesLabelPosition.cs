namespace LantaDex.ChartsComponent
{
    /// <summary>
    /// Where the labels of a pie are drawn.
    /// </summary>
    public enum CircularSeriesLabelPosition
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
        /// OutsideExtended
        /// </summary>
        OutsideExtended
    }
}
