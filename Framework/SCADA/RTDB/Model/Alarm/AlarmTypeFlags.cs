using System;

namespace SCADA.RTDB.Model.Alarm
{
    /// <summary>
    /// The kinds of alarm a variable raises (bit flags).
    /// </summary>
    [Flags]
    public enum AlarmTypeFlags
    {
    }
}
