/*
 * Maps each sound alarm type to a localized display string from the resource file, building the
 * map on the first read of the static property and returning the same cached instance afterwards;
 * the setter can swap in another map.
 */
using System.Collections.Generic;
using SCADA.RTDB.Model.AlarmHandle;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm
{
    public static class SoundAlarmTypeView
    {
        private static Dictionary<SoundAlarmType, string> _soundAlarmTypes;
        private static Dictionary<string, string> _port;

        public static Dictionary<SoundAlarmType, string> SoundAlarmTypes
        {
            get
            {
                // A null field, at first or after the setter stores null, makes the next read
                // rebuild the five default entries.
                if (_soundAlarmTypes == null)
                {
                    _soundAlarmTypes = new Dictionary<SoundAlarmType, string>();
                    _soundAlarmTypes.Add(SoundAlarmType.Silence, Resources.Resource.Silence);
                    _soundAlarmTypes.Add(SoundAlarmType.Beep, Resources.Resource.Beep);
                    _soundAlarmTypes.Add(SoundAlarmType.SystemSound, Resources.Resource.SystemSound);
                    _soundAlarmTypes.Add(SoundAlarmType.SoundFile, Resources.Resource.SoundFile);
                    _soundAlarmTypes.Add(SoundAlarmType.PlaySound, Resources.Resource.PlaySound);
                }
                return _soundAlarmTypes;
            }
            set
            {
                // The stored dictionary is returned as is on later reads, with no default entries
                // added.
                _soundAlarmTypes = value;
            }
        }
    }
}
