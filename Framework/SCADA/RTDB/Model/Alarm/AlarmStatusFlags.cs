using System;

namespace SCADA.RTDB.Model.Alarm
{
    /// <summary>
    /// The states of an alarm, as bits.
    /// </summary>
    [Flags]
    public enum AlarmStatusFlags
    {
        None = 0,
        AlarmActive = 1, Enter = AlarmActive,
        AlarmConfirmed = 2, Confirm = AlarmConfirmed,
        Leave = 4,
        Disabled = 8,
        OperatorSuppress = 16
    }
}
