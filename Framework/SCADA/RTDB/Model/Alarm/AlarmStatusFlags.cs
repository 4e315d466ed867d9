using System;

namespace SCADA.RTDB.Model.Alarm
{
    /// <summary>
    /// States of an alarm (bit flags).
    /// </summary>
    [Flags]
    public enum AlarmStatusFlags
    {
    }
}
