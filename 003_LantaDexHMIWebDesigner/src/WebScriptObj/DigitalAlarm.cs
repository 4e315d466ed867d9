using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// 数字报警
    /// </summary>
    public class DigitalAlarm: AlarmBase
    {
        /// <summary>
        /// 闭合报警内容
        /// </summary>
        [ScriptVisible(Description = "ScriptDes_DigitalAlarm_OnAlarmContent")]
        public string OnAlarmContent { get; set; }

        /// <summary>
        /// 断开报警内容
        /// </summary>
        [ScriptVisible(Description = "ScriptDes_DigitalAlarm_OffAlarmContent")]
        public string OffAlarmContent { get; set; }

        /// <summary>
        /// 从闭合到断开报警内容
        /// </summary>
        [ScriptVisible(Description = "ScriptDes_DigitalAlarm_OnToOffAlarmContent")]
        public string OnToOffAlarmContent { get; set; }

        /// <summary>
        /// 从断开到闭合报警内容
        /// </summary>
        [ScriptVisible(Description = "ScriptDes_DigitalAlarm_OffToOnAlarmContent")]
        public string OffToOnAlarmContent { get; set; }
    }
}
