/*
 * Builds three lazily cached, shared lists of selector entries: one for alarm types, one for
 * priorities and one for record statuses. Each entry pairs an enum value with its display string,
 * taken from the matching string dictionary. A getter returns the cached list, or fills it on
 * first read. A setter replaces the list outright, and setting null makes the next read rebuild it
 * from the dictionary. AlarmSelector is the entry type: the enum value sits in Name, the text in
 * DisplayName, and each change raises a property notification.
 */
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.AlarmHandle;
using System;
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common
{
    /// <summary>
    /// Holds the lists in static fields, so every caller shares the same instances, and a change to
    /// one list is seen everywhere.
    /// </summary>
    static class AlarmHandleResource
    {
        private static List<AlarmSelector<AlarmTypeFlags>> _type;
        private static List<AlarmSelector<AlarmPriority>> _level;
        private static List<AlarmSelector<AlarmStatusFlags>> _record;
        public static List<AlarmSelector<AlarmTypeFlags>> Type
        {
            // The ?? falls through to InitType only while _type is null; after that the same list
            // object is returned on each read.
            get { return _type ?? InitType(); }
            set { _type = value; }
        }
        public static List<AlarmSelector<AlarmPriority>> Level
        {
            get { return _level ?? InitLevel(); }
            set { _level = value; }
        }
        public static List<AlarmSelector<AlarmStatusFlags>> Record
        {
            get { return _record ?? InitRecord(); }
            set { _record = value; }
        }
        private static List<AlarmSelector<AlarmTypeFlags>> InitType()
        {
            // Assigns the field before filling it, so the list returned here is the one later
            // reads see; entries follow the dictionary's enumeration order.
            _type = new List<AlarmSelector<AlarmTypeFlags>>();
            foreach (KeyValuePair<AlarmTypeFlags, string> keyValuePair in AlarmTypeString.AlarmTypeDictionary)
            {
                AlarmSelector<AlarmTypeFlags> alarmSelector = new AlarmSelector<AlarmTypeFlags>()
                {
                    DisplayName = keyValuePair.Value,
                    Name = keyValuePair.Key
                };
                _type.Add(alarmSelector);
            }
            return _type;
        }
        private static List<AlarmSelector<AlarmPriority>> InitLevel()
        {
            // Same pattern as InitType, with one entry per priority in AlarmPriorityDictionary.
            _level = new List<AlarmSelector<AlarmPriority>>();
            foreach (KeyValuePair<AlarmPriority, string> keyValuePair in AlarmPriorityString.AlarmPriorityDictionary)
            {
                AlarmSelector<AlarmPriority> alarmSelector = new AlarmSelector<AlarmPriority>()
                {
                    DisplayName = keyValuePair.Value,
                    Name = keyValuePair.Key
                };
                _level.Add(alarmSelector);
            }
            return _level;
        }
        private static List<AlarmSelector<AlarmStatusFlags>> InitRecord()
        {
            // Statuses come from RecordStatusModel rather than a string class, but the build steps
            // match the other two lists.
            _record = new List<AlarmSelector<AlarmStatusFlags>>();
            foreach (KeyValuePair<AlarmStatusFlags, string> keyValuePair in RecordStatusModel.AlarmStatusDictionary)
            {
                AlarmSelector<AlarmStatusFlags> alarmSelector = new AlarmSelector<AlarmStatusFlags>()
                {
                    DisplayName = keyValuePair.Value,
                    Name = keyValuePair.Key
                };
                _record.Add(alarmSelector);
            }
            return _record;
        }
    }
    /// <summary>
    /// Name carries the enum value, not text; DisplayName is what the UI shows.
    /// </summary>
    public class AlarmSelector<T> : Delta.Windows.ControlCommon.NotificationObject
    {
        private string _displayName;
        private T _name;
        private bool _isSelected;
        private readonly AlarmHandleViewModel _alarmHandleViewModel;
        public string DisplayName { get { return _displayName; } set { _displayName = value; RaisePropertyChanged(() => DisplayName); } }
        public T Name { get { return _name; } set { _name = value; RaisePropertyChanged(() => Name); } }
        public AlarmSelector()
        {
        }
        public AlarmSelector(AlarmHandleViewModel alarmHandleViewModel)
        {
            // A null view model leaves the field unset rather than throwing.
            if (alarmHandleViewModel == null)
                return;
            _alarmHandleViewModel = alarmHandleViewModel;
        }
    }
}
