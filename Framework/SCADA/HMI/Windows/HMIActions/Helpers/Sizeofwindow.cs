namespace SCADA.HMI.Windows.HMIActions.Helpers
{
    /// <summary>
    /// Size of the input keyboard window.
    /// </summary>
    public enum Sizeofwindow
    {
        /// <summary>
        /// Adapt
        /// </summary>
        Adapt,
        /// <summary>
        /// Full
        /// </summary>
        Full,
        /// <summary>
        /// Custom
        /// </summary>
        Custom
    }
}
