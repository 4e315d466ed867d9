using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// 报警基类: an alarm as the web script editor shows it.
    /// </summary>
    public abstract class AlarmBase
    {
        /// <summary>
        /// 报警名称
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_AlarmBase_Name")]
        public string Name { get; set; }
    }
}
