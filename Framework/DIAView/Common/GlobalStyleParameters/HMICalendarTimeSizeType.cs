namespace DIAView.Common.GlobalStyleParameters
{
    /// <summary>
    /// Size of the calendar and time pickers of HMI screens.
    /// </summary>
    public enum HMICalendarTimeSizeType
    {
        Small,
        Middle,
        Large
    }
}
