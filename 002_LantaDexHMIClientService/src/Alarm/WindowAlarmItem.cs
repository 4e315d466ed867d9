/*
 * Plain settings holder with an AlarmZoom list, alarm type flags, priority, record status, an
 * interval, a window path and the IsModel flag. Each setter assigns only when the new value
 * differs, but nothing else happens on change, so the effect is the same as a plain assignment.
 */
using System.Collections.Generic;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.AlarmHandle;

namespace LantaDex.HMI.ClientService.Alarm
{
    public class WindowAlarmItem
    {
        private List<string> _alarmZoom;

        private AlarmTypeFlags _alarmType;

        private AlarmPriority _priority;

        /// <summary>
        /// No range is enforced; zero or negative values are stored as given.
        /// </summary>
        private int _alarmInterval;

        private AlarmStatusFlags _recordStatus;

        private string _windowPath;

        private bool _isModel;

        public int AlarmInterval
        {
            get { return this._alarmInterval; }
            set
            {
                if (this._alarmInterval != value)
                {
                    this._alarmInterval = value;
                }
            }
        }

        public List<string> AlarmZoom
        {
            // Creates an empty list on the first read, so readers never see null. Setting null
            // clears the list, and the next read creates a fresh empty one.
            get { return (this._alarmZoom ?? (this._alarmZoom = new List<string>())); }
            set
            {
                // This is a reference comparison, so a different list with equal contents still
                // replaces the stored one. The getter hands out the stored list itself, so a
                // caller's edits change this item directly.
                if (this._alarmZoom != value)
                {
                    this._alarmZoom = value;
                }
            }
        }

        public AlarmTypeFlags AlarmType
        {
            get { return this._alarmType; }
            set
            {
                if (this._alarmType != value)
                {
                    this._alarmType = value;
                }
            }
        }

        public AlarmPriority Priority
        {
            get { return this._priority; }
            set
            {
                if (this._priority != value)
                {
                    this._priority = value;
                }
            }
        }

        public AlarmStatusFlags RecordStatus
        {
            get { return this._recordStatus; }
            set
            {
                if (this._recordStatus != value)
                {
                    this._recordStatus = value;
                }
            }
        }

        public string WindowPath
        {
            get { return this._windowPath; }
            set
            {
                // String inequality compares by content, not by reference.
                if (this._windowPath != value)
                {
                    this._windowPath = value;
                }
            }
        }

        public bool IsModel
        {
            get { return this._isModel; }
            set
            {
                if (this._isModel != value)
                {
                    this._isModel = value;
                }
            }
        }
    }
}
