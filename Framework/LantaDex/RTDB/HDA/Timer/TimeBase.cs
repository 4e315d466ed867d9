namespace LantaDex.RTDB.HDA.Timer
{
    /// <summary>
    /// The unit of a cycle rule's period.
    /// </summary>
    public enum TimeBase
    {
        Millisecond,
        Sec, Second = Sec,
        Min, Minute = Min,
        Hour,
        Day
    }
}
