using System;

namespace SCADA.RTDB.Model.Alarm
{
    /// <summary>
    /// The kinds of alarm, as bits: an alarm's AlarmType holds the kinds it raises, an alarm handle the kinds
    /// it acts on. The names in one line are the same kind.
    /// </summary>
    [Flags]
    public enum AlarmTypeFlags
    {
        None = 0,
        LowLow = 1, Low_Low = LowLow, LowLowAlarm = LowLow,
        Low = 2, LowAlarm = Low,
        High = 4, HighAlarm = High,
        HighHigh = 8, High_High = HighHigh, HighHighAlarm = HighHigh,
        LowerDeviation = 16, DeviationLower = LowerDeviation, SmallDeviation = LowerDeviation, SmallDeviationAlarm = LowerDeviation,
        UpperDeviation = 32, DeviationUpper = UpperDeviation, LargeDeviation = UpperDeviation, LargeDeviationAlarm = UpperDeviation,
        RateOfChange = 64, Rate = RateOfChange, RateAlarm = RateOfChange,
        AlarmDeadBand = 128, V = AlarmDeadBand,
        Deviation = 256,
        DevationAlarmDeadBand = 512, VE = DevationAlarmDeadBand,
        Delay = 1024,
        Source = 2048, ON_ALARM = Source, Open1 = Source, DateOrderAlarm = Source,
        Off = 4096, OFF_ALARM = Off, Close1 = Off, NumberOrderAlarm = Off,
        OffToOn = 8192, Displacement = OffToOn, DislocationAlarm = OffToOn,
        OnToOff = 16384, ON_TO_OFF_ALARM = OnToOff,
        Change = OffToOn | OnToOff,
        Expression = 32768, Alarm_Expression = Expression, CUSTOME_RULE = Expression, FalseAlarm = Expression,
        RecordMesasureMode = 65536,
        SkipMeasureMode = 131072,
        CommunicationAlarm = 262144,
        UnCommunicationAlarm = 524288,
        All = 0xFFFFF
    }
}
