namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Direction of a horizontal fill.
    /// </summary>
    public enum HorizontalFillDirection
    {
        /// <summary>
        /// LeftToRight
        /// </summary>
        LeftToRight,
        /// <summary>
        /// RightToLeft
        /// </summary>
        RightToLeft,
        /// <summary>
        /// CenterToSides
        /// </summary>
        CenterToSides
    }
}
