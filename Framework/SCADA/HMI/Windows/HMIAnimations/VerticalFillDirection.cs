namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Direction of a vertical fill.
    /// </summary>
    public enum VerticalFillDirection
    {
        /// <summary>
        /// BottomToTop
        /// </summary>
        BottomToTop,
        /// <summary>
        /// TopToBottom
        /// </summary>
        TopToBottom,
        /// <summary>
        /// CenterToSides
        /// </summary>
        CenterToSides
    }
}
