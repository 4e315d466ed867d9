using DIAView.Common.Script;
using System;

namespace LantaDex.HMI.ClientService.Alarm
{
    /// <summary>
    /// Script-facing wrapper that forwards both calls unchanged to the AlarmApplet given at
    /// construction. A null applet fails on the first call.
    /// </summary>
    [Serializable]
    public class AudioAlarmConfig
    {
        private AlarmApplet _alarmApplet;

        public AudioAlarmConfig(AlarmApplet alarmApplet)
        {
            this._alarmApplet = alarmApplet;
        }

        [ScriptVisible]
        public string GetUserCustomContent(int cat,object name,bool isrecovery)
        {
            return this._alarmApplet.GetUserCustomContent(cat, name, isrecovery);
        }

        [ScriptVisible]
        public string SetUserCustomContent(int cat, object name, bool isrecovery, string newValue, bool isloop)
        {
            return this._alarmApplet.SetUserCustomContent(cat, name, isrecovery, newValue, isloop);
        }
    }
}
