/*
 * Pairs an alarm priority with its audio format so a list can show both display names. The
 * priority name comes from a fixed five-entry map and the audio name from
 * SoundAlarmTypeView.SoundAlarmTypes keyed by SoundAlarmType. Because the properties are plain
 * auto-properties, callers must call RaiseAlarmAudioFormatChanged after changing the format for
 * the view to refresh.
 */
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.AlarmHandle;
using System.Collections.Generic;
using Delta.Windows.ControlCommon;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm
{
    public class AlarmPriorityViewModel : NotificationObject
    {
        private Dictionary<AlarmPriority, string> _alarmPriorityStringDictionary;

        public AlarmPriorityViewModel(AlarmPriority alarmPriority, AlarmAudioFormat alarmAudioFormat)
        {
            AlarmPriority = alarmPriority;
            AlarmAudioFormat = alarmAudioFormat;
        }

        /// <summary>报警级别</summary>
        public AlarmPriority AlarmPriority
        {
            get;
            set;
        }

        /// <summary>报警 音频</summary>
        public AlarmAudioFormat AlarmAudioFormat
        {
            get;
            set;
        }

        /// <summary>报警级别对话的显示名称</summary>
        public string AlarmPriorityName
        {
            get
            {
                // Indexer lookup: a priority that is not one of the five keys throws
                // KeyNotFoundException.
                return AlarmPriorityStringDictionary[AlarmPriority];
            }
        }

        /// <summary>报警音频的显示名字</summary>
        public string AlarmAudioName
        {
            // Recomputed on each read from the current format's SoundAlarmType, so it only changes
            // on screen when RaiseAlarmAudioFormatChanged is called.
            get { return SoundAlarmTypeView.SoundAlarmTypes[AlarmAudioFormat.SoundAlarmType]; }
        }

        /// <summary>
        /// 通知 音频名称，音频格式的变化。
        /// </summary>
        public void RaiseAlarmAudioFormatChanged()
        {
            RaisePropertyChanged("AlarmAudioName");
            RaisePropertyChanged("AlarmAudioFormat");
        }

        public Dictionary<AlarmPriority, string> AlarmPriorityStringDictionary
        {
            get
            {
                // Built on first read and reused afterwards, with one display string per priority
                // level.
                return _alarmPriorityStringDictionary ?? (_alarmPriorityStringDictionary = new Dictionary<AlarmPriority, string>
                {
                    {AlarmPriority.High,Resource.Serious},
                    {AlarmPriority.MediumHigh,Resource.Heavy},
                    {AlarmPriority.Normal,Resource.General},
                    {AlarmPriority.MediumLower,Resource.Light},
                    {AlarmPriority.Low,Resource.Slight}
                });
            }
        }
    }
}
