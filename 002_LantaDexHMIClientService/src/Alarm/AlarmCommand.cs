/*
 * Exposes alarm operations of an AlarmApplet to scripts, at the access levels named by
 * ScriptVisible. Alarm counts, configuration saving, the alarm message window flag and history or
 * realtime count queries are all forwarded to that applet. Failures are turned into plain values:
 * false from the save, -1 from the count queries.
 */
using System;
using System.Data;
using DIAView.Common.DataMember;
using DIAView.Common.Log;
using DIAView.Common.Script;

namespace LantaDex.HMI.ClientService.Alarm
{
    [Serializable]
    public class AlarmCommand
    {
        /// <summary>
        /// Every member forwards to this applet. It is set only by the constructor.
        /// </summary>
        private readonly AlarmApplet _alarmApplet;

        [ScriptVisible(ScriptVisibleLevel.Program)]
        public int AlarmCount => _alarmApplet.GetAlarmCount();

        [ScriptVisible(ScriptVisibleLevel.Program)]
        public int AckedAlarmCount => _alarmApplet.GetAckedAlarmCount();

        [ScriptVisible(ScriptVisibleLevel.Program)]
        public int AllAlarmCount => _alarmApplet.GetAllAlarmCount();

        public bool RecheckAlarm(string alarmPaths)
        {
            return _alarmApplet.RecheckAlarm(alarmPaths);
        }


        public AlarmCommand(AlarmApplet alarmApplet)
        {
            _alarmApplet = alarmApplet;
        }

        [ScriptVisible]
        public bool SaveAlarmConfig()
        {
            try
            {
                return _alarmApplet.SaveAlarmConfig();
            }
            catch (Exception)
            {
                return false;
            }
        }

        [ScriptVisible(ScriptVisibleLevel.Operator)]
        public bool AlarmMsgWindowState
        {
            // When no alarm window config exists, the flag reads as false.
            get
            {
                var ret = _alarmApplet.GetAlarmWindowConfig()?.Enable;
                return ret ?? false;
            }
            set
            {
                // With no config the assignment is dropped. The config is fetched again to write
                // Enable.
                if (_alarmApplet.GetAlarmWindowConfig()!=null)
                {
                    _alarmApplet.GetAlarmWindowConfig().Enable = value;
                }
            }
        }

        [ScriptVisible(ScriptVisibleLevel.Operator)]
        public int GetHistoryAlarmCount(string dateFrom, string dateTo, string alarmGroup, string alarmType,
            string alarmLevel, string recordType)
        {
            // Filter values pass through as strings; this method parses or validates none of them.
            var alarmQuery = new AlarmQuery();
            alarmQuery.DateFrom = dateFrom;
            alarmQuery.DateTo = dateTo;
            alarmQuery.AlarmGroup = alarmGroup;
            alarmQuery.AlarmType = alarmType;
            alarmQuery.AlarmLevel = alarmLevel;
            alarmQuery.RecordType = recordType;
            var result = _alarmApplet.GetHistoryAlarmCount(alarmQuery);
            // A failed query returns -1, which callers can tell apart from a real count of 0.
            if (result.Succeed)
            {
                return result.Value;
            }
            return -1;
        }


        [ScriptVisible(ScriptVisibleLevel.Operator)]
        public int GetRealtimeAlarmCount(string alarmGroup, string alarmType,
            string alarmLevel, string recordType)
        {
            // Same as the history count but without a date range, so DateFrom and DateTo stay
            // unset.
            var alarmQuery = new AlarmQuery();
            alarmQuery.AlarmGroup = alarmGroup;
            alarmQuery.AlarmType = alarmType;
            alarmQuery.AlarmLevel = alarmLevel;
            alarmQuery.RecordType = recordType;
            var result = _alarmApplet.GetRealtimeAlarmCount(alarmQuery);
            if (result.Succeed)
            {
                return result.Value;
            }
            return -1;
        }

        public DataTable GetHistoryAlarmItemDataTable(DateTime startTime, DateTime endTime)
        {
            return _alarmApplet.GetHistoryAlarmItemDataTable(startTime,endTime);
        }
    }
}
