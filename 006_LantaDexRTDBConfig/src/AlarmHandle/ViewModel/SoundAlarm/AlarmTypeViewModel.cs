/*
 * Pairs one alarm type flag with its configured audio format and exposes display text for both.
 * AlarmTypeName looks the flag up in a dictionary of resource strings built on first use.
 * AlarmAudioName looks the format's sound type up in SoundAlarmTypeView.SoundAlarmTypes.
 * AlarmAudioFormat is a plain auto-property, so code that changes it calls
 * RaiseAlarmAudioFormatChanged to refresh bindings.
 */
using LantaDex.RTDB.Config.Resources;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.AlarmHandle;
using System.Collections.Generic;
using SCADA.RTDB.Framework;
namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm
{
    public class AlarmTypeViewModel : NotificationObject
    {
        private Dictionary<AlarmTypeFlags, string> _alarmTypeFlagsStrDictionary;
        public AlarmTypeViewModel(AlarmTypeFlags alarmType,AlarmAudioFormat alarmAudioFormat)
        {
            AlarmAudioFormat = alarmAudioFormat;
            AlarmType = alarmType;
        }
        public AlarmAudioFormat AlarmAudioFormat { get; set; }
        public AlarmTypeFlags AlarmType { get; set; }

        public string AlarmTypeName
        {
            get
            {
                // The indexer throws KeyNotFoundException unless AlarmType is exactly one of the
                // fourteen keys. A combined value such as Low|High is not a key.
                return AlarmTypeFlagsStrDictionary[AlarmType];
            }
        }

        public string AlarmAudioName
        {
            get
            {
                // Reads through AlarmAudioFormat, so the format must be set before this name is
                // bound.
                return SoundAlarmTypeView.SoundAlarmTypes[AlarmAudioFormat.SoundAlarmType];
            }
        }

        public Dictionary<AlarmTypeFlags, string> AlarmTypeFlagsStrDictionary
        {
            get
            {
                // Built once per instance on first read and then cached; the setter can replace
                // the whole table. Each key is a single flag mapped to its localized text.
                return _alarmTypeFlagsStrDictionary ?? (_alarmTypeFlagsStrDictionary=new Dictionary<AlarmTypeFlags, string>()
        {
                    {AlarmTypeFlags.LowLow, Resource.LowLow},
                    {AlarmTypeFlags.Low, Resource.Low},
                    {AlarmTypeFlags.High, Resource.High},
                    {AlarmTypeFlags.HighHigh, Resource.HighHigh},
                    {AlarmTypeFlags.SmallDeviation, Resource.SmallDeviation},
                    {AlarmTypeFlags.LargeDeviation, Resource.LargeDeviation},
                    {AlarmTypeFlags.Rate, Resource.Rate},
                    {AlarmTypeFlags.AlarmDeadBand, Resource.AlarmDeadBand},
                    {AlarmTypeFlags.Delay, Resource.Delay},
                    {AlarmTypeFlags.Open1, Resource.Open1},
                    {AlarmTypeFlags.Close1,Resource.Close1},
                    {AlarmTypeFlags.Displacement,Resource.Displacement},
                    {AlarmTypeFlags.DevationAlarmDeadBand,Resource.DevationAlarmDeadBand},
                    {AlarmTypeFlags.Alarm_Expression,Resource.Alarm_Expression}
            
        });} set {
                    _alarmTypeFlagsStrDictionary = value;}
        }


        /// <summary>
        /// AlarmAudioName is computed from the format, so both names are raised to refresh every
        /// binding that depends on the format.
        /// </summary>
        public void RaiseAlarmAudioFormatChanged()
        {
            RaisePropertyChanged("AlarmAudioName");
            RaisePropertyChanged("AlarmAudioFormat");
        }
    }
}
