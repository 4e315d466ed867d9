/*
 * Serializable pair of string-to-int maps, one for variables and one for alarms. Each getter
 * creates an empty map on first read, so a getter never returns null, even after its setter was
 * given null.
 */
using System;
using DIAView.Common.Helpers;

namespace LantaDex.HMI.ClientService.Variable
{
    [Serializable]
    public class UniqueIdMap
    {
        private SerializableDictionary<string, int> _variableMapId;
        private SerializableDictionary<string, int> _alarmMapId;

        public SerializableDictionary<string, int> VariableIdMap
        {
            get
            {
                return _variableMapId ?? (_variableMapId = new SerializableDictionary<string, int>());
            }
            set
            {
                _variableMapId = value;
            }
        }

        public SerializableDictionary<string, int> AlarmIdMap
        {
            get
            {
                return _alarmMapId ?? (_alarmMapId = new SerializableDictionary<string, int>());
            }
            set { _alarmMapId = value; }
        }
    }
}
