using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// 报警分组: an alarm group with its child groups and alarms, as the web script editor shows it.
    /// </summary>
    public class AlarmGroup
    {
        /// <summary>
        /// 分组名称
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_AlarmGroup_Name")]
        public string Name { get; set; }

        /// <summary>
        /// 子分组
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_AlarmGroup_ChildGroups")]
        public AlarmGroupCollection ChildGroups { get; set; }

        /// <summary>
        /// 子报警
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_AlarmGroup_ChildAlarms")]
        public AlarmCollection ChildAlarms { get; set; }
    }
}
