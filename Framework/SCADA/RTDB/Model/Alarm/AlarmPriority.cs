using System;

namespace SCADA.RTDB.Model.Alarm
{
    /// <summary>
    /// Alarm priority levels (bit flags, so a filter can hold several).
    /// </summary>
    [Flags]
    public enum AlarmPriority
    {
    }
}
