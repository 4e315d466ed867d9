namespace SCADA.HMI.Windows.HMIAnimations
{
    /// <summary>
    /// Flowing speed of a pipe.
    /// </summary>
    public enum FlowingSpeed
    {
        /// <summary>
        /// Static
        /// </summary>
        Static,
        /// <summary>
        /// LowSpeed
        /// </summary>
        LowSpeed,
        /// <summary>
        /// MediumLowSpeed
        /// </summary>
        MediumLowSpeed,
        /// <summary>
        /// MediumSpeed
        /// </summary>
        MediumSpeed,
        /// <summary>
        /// MediumHighSpeed
        /// </summary>
        MediumHighSpeed,
        /// <summary>
        /// HighSpeed
        /// </summary>
        HighSpeed,
        /// <summary>
        /// OriginSpeed
        /// </summary>
        OriginSpeed
    }
}
