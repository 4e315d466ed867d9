namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// 模拟量报警
    /// </summary>
    public class AnalogAlarm : AlarmBase
    {
    }
}
