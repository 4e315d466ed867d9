/*
 * Presents one AlarmVariable for editing. Most properties pass straight through to the model. The
 * alarm-type bitmask is shown as a list of selector items: the constructor expands the flags into
 * SelectedTypes, TypeString joins their display names, and SaveAlarmType ORs the selections back
 * into the bitmask. The audio format setters do not notify, so callers that change a format call
 * the matching Raise method to refresh its display name.
 */
using LantaDex.RTDB.Config.AlarmHandle.View.Common;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.Common;
using SCADA.RTDB.Framework;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Model;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.AlarmHandle;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm
{
    public class AlarmVariableViewModel : NotificationObject
    {
        /// <summary>
        /// Holds the last value set or computed; the getter rebuilds it on every read.
        /// </summary>
        private object _typeString;
        public AlarmVariableViewModel(AlarmVariable alarmVariable, AudioFormatViewModel parent)
        {
            AlarmVariable = alarmVariable;
            Parent = parent;
            EnumToList();
        }

        // ReSharper disable once InconsistentNaming
        public AlarmVariable AlarmVariable { get; set; }

        /// <summary>
        /// 用于绑定报警变量类型
        /// </summary>
        public AlarmTypeFlags AlarmTypeFlags
        {
            get
            {
                // Reads and writes the model directly with no notification. SelectedTypes is not
                // updated by a write here.
                return AlarmVariable.AlarmType;
            }
            set
            {
                AlarmVariable.AlarmType = value;
            }
        }

        public AudioFormatViewModel Parent { get; set; }

        /// <summary>
        /// 用于绑定报警变量
        /// </summary>
        public string AlarmVariablePath
        {
            get { return AlarmVariable.VariablePath; }
            set
            {
                AlarmVariable.VariablePath = value;
                RaisePropertyChanged("AlarmVariablePath");
            }
        }

        /// <summary>
        /// 报警音频类型名称
        /// </summary>
        public string AlarmingAudioFormatName
        {
            get {
                // Looks up the alarming format's sound type, reading through AlarmingAudioFormat.
                return SoundAlarmTypeView.SoundAlarmTypes[AlarmingAudioFormat.SoundAlarmType];
            }
        }

        /// <summary>
        /// 报警音频设置
        /// </summary>
        public AlarmAudioFormat AlarmingAudioFormat
        {
            get {
                return AlarmVariable.AlarmingAudioFormat;
            }
            set {
                AlarmVariable.AlarmingAudioFormat = value;}
        }

        public void RaiseAlarmingAlarmAudioFormatChanged()
        {
            RaisePropertyChanged("AlarmingAudioFormatName");
        }

        public void RaiseRecoverAlarmAudioFormatChanged()
        {
            // Refreshes the display name of the recovery audio format exposed as
            // RecordAudioFormat.
            RaisePropertyChanged("RecordAudioFormatName");
        }

        /// <summary>
        /// 恢复报警音频设置
        /// </summary>
        public AlarmAudioFormat RecordAudioFormat
        {
            get { return AlarmVariable.RecordAudioFormat; }
            set { AlarmVariable.RecordAudioFormat = value; }
        }

        public string RecordAudioFormatName
        {
            get { return SoundAlarmTypeView.SoundAlarmTypes[RecordAudioFormat.SoundAlarmType];}
        }

        private ObservableCollection<AlarmSelector<AlarmTypeFlags>> _selectedTypes;
        public ObservableCollection<AlarmSelector<AlarmTypeFlags>> SelectedTypes
        {
            get {
                // Created on first access, so EnumToList can add to it during construction.
                return _selectedTypes??(_selectedTypes=new ObservableCollection<AlarmSelector<AlarmTypeFlags>>()) ;}
            set { _selectedTypes = value; }
        }
        public object TypeString
        {
            // Assigning only stores the value and notifies; reads ignore it and recompute.
            set
            {
                _typeString = value;
                RaisePropertyChanged("TypeString");
            }
            get
            {
                // For example, selected items named High and HighHigh give "High-HighHigh"; an
                // empty selection gives an empty string.
                _typeString = string.Join("-", from item in SelectedTypes select item.DisplayName);
                return _typeString.ToString();

            }
        }
        #region 显示实参

        internal void EnumToList()
        {
            foreach (var item in AlarmHandleResource.Type)
            {
                // An entry is selected when its flag shares any bit with AlarmType, in the order
                // of AlarmHandleResource.Type. For example, Low|High selects the Low and High
                // entries. SelectedTypes is not cleared first, so another call appends the matches
                // again.
                if ((AlarmVariable.AlarmType & item.Name) > 0)
                {
                     SelectedTypes.Add(item);
                }
            }
            RaisePropertyChanged("TypeString");
        }
        #endregion
        internal void SaveAlarmType()
        {
            var alarmTypeFlagsList = SelectedTypes.Select(item => item.Name).ToList();
            // An empty selection stores 0, because Aggregate without a seed would throw on an
            // empty list. For example, Low and High selected store Low|High.
            AlarmVariable.AlarmType = alarmTypeFlagsList.Count == 0 ? 0 : alarmTypeFlagsList.Aggregate((x, y) => x | y);
        }
    }
}
