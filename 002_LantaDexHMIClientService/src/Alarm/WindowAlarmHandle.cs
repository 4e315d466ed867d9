/*
 * Gives scripts a handle on the alarm window configuration stored under the fixed path
 * WindowAlarmConfig. Enable reads that entry from the DataCenter singleton. SaveAlarmConfig
 * delegates persistence to the AlarmApplet passed to the constructor.
 */
using System.Collections.Generic;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Service;
using System;

namespace LantaDex.HMI.ClientService.Alarm
{
    public class WindowAlarmHandle : ProxyBase
    {
        private AlarmApplet _alarmApplet;

        private bool _enable;

        /// <summary>
        /// Starts empty in the constructor, and nothing in this class adds to it.
        /// </summary>
        public List<WindowAlarmItem> WindowAlarmList { get; set; }

        [ScriptVisible]
        public bool Enable
        {
            get
            {
                var value = DataCenter.GetInstance().GetObjectValue("WindowAlarmConfig", "Enable");
                // A null entry counts as false. The result is cached in _enable, but every read
                // queries the store again rather than using the cache.
                this._enable = value != null && (bool)value;
                return this._enable;
            }
            set { this.UpdateObjectValue("Enable", value); }
        }

        public WindowAlarmHandle(AlarmApplet alarmApplet)
        {
            this._alarmApplet = alarmApplet;
            // Set to the same literal path the Enable getter reads from.
            this.ObjectPath = "WindowAlarmConfig";
            this.WindowAlarmList = new List<WindowAlarmItem>();
        }

        [ScriptVisible]
        public bool SaveAlarmConfig()
        {
            try
            {
                return this._alarmApplet.SaveAlarmWindowConfig();
            }
            catch (Exception ex)
            {
                // Any exception from the applet is logged with its stack trace and reported as
                // false, so callers cannot tell a failure from a save that returned false.
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }
    }
}
