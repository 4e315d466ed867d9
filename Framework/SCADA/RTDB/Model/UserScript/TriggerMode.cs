namespace SCADA.RTDB.Model.UserScript
{
    /// <summary>
    /// When an event script or a storage condition fires.
    /// </summary>
    public enum TriggerMode
    {
        Change,
        ChangeToTrue,
        ChangeToFalse,
        KeepTheTrue,
        KeepTheFalse,
        HistOnStart,
        HistOnStop,
        HistOneShot,
        HistPeriodic,
        HistWeekly,
        HistMonthly,
        HistConditionChange,
        HistConditionChangeToTrue,
        HistConditionChangeToFalse,
        HistConditionKeepTheTrue,
        HistConditionKeepTheFalse
    }
}
