/*
 * Event-driven user script. Its Expression is kept in the DataCenter under the script's
 * AbsolutePath: reads fetch it from there, and writes go through UpdateObjectValue.
 */
using LantaDex.HMI.ClientService.Service;
using DIAView.Common.Script;
using System;

namespace LantaDex.HMI.ClientService.UserScript
{
    /// <summary>
    /// 事件脚本
    /// </summary>
    [Serializable]
    public class EventScript : UserScript
    {
        private string _expression;

        #region properties

        [ScriptVisible]
        public string Expression
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(this.AbsolutePath, "Expression"); }
            set { UpdateObjectValue("Expression", value); }
        }

        #endregion

        #region constructors

        public EventScript(UserScriptApplet applet) : base(applet)
        {
        }

        #endregion
    }
}
