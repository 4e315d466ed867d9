/*
 * Wraps an AlarmGroupItem, a named alarm group with its audio format, for editing in a list owned
 * by an AudioFormatViewModel. The name setter rejects a name already used in the parent's
 * AudioAlarmGroupViewModels and shows a message box instead. The audio format setter and
 * RaiseAlarmAudioFormatChanged refresh the display name looked up in
 * SoundAlarmTypeView.SoundAlarmTypes.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using LantaDex.RTDB.Config.AlarmHandle.View.Common;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model.AlarmHandle;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm
{
    [Serializable]
    public class AudioAlarmGroupViewModel : NotificationObject
    {
        private string _alarmGroupName;
        private AlarmAudioFormat _alarmAudioFormat;
        private AlarmGroupItem _alarmGroupItem;
        private string _alarmAudioName;
        public AudioAlarmGroupViewModel(AlarmGroupItem groupItem, AudioFormatViewModel parent)
        {
            _alarmGroupItem = groupItem;
            Parent = parent;
        }
        public AlarmGroupItem AlarmGroupItem
        {
            // Creates an empty item when none was given, so the other properties can read through
            // it without a null check.
            get { return _alarmGroupItem ?? (_alarmGroupItem = new AlarmGroupItem()); }
            set { _alarmGroupItem = value; }
        }

        public string AlarmGroupName
        {
            get { return AlarmGroupItem.AlarmGroupName; }
            set
            {
                // Null or empty names, and any name set while Parent is null, are stored without
                // the duplicate check.
                if (!string.IsNullOrEmpty(value) && Parent != null)
                {
                    // The scan covers every entry in the parent list. If this instance is in that
                    // list, assigning its current name again also counts as a duplicate.
                    if (Parent.AudioAlarmGroupViewModels.Any(n => n.AlarmGroupName == value))
                    {
                        MessageBox.Show(string.Format(Resources.Resource.AHasExists, value));
                        // Returns before storing or raising PropertyChanged, so the model keeps
                        // the previous name.
                        return;
                    }
                }
                AlarmGroupItem.AlarmGroupName = value;
                RaisePropertyChanged("AlarmGroupName");
            }
        }
        public AudioFormatViewModel Parent { get; set; }
        public AlarmAudioFormat AlarmAudioFormat
        {
            get { return AlarmGroupItem.AlarmAudioFormat; }
            set
            {
                AlarmGroupItem.AlarmAudioFormat = value;
                RaisePropertyChanged("AlarmAudioName");
                RaisePropertyChanged("AlarmAudioFormat");
            }
        }

        public void RaiseAlarmAudioFormatChanged()
        {
            RaisePropertyChanged("AlarmAudioName");
            RaisePropertyChanged("AlarmAudioFormat");
        }

        public string AlarmAudioName
        {
            // Reads through AlarmGroupItem.AlarmAudioFormat, so the item's format must be set
            // before this name is bound.
            get { return SoundAlarmTypeView.SoundAlarmTypes[AlarmGroupItem.AlarmAudioFormat.SoundAlarmType]; }
        }
    }
}
