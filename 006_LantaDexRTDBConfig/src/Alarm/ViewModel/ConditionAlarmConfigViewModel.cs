/*
 * Wraps an analog condition alarm model for editing. The constructor copies the model's fields
 * into change-notifying properties, the view edits them, and Save writes them back into the same
 * model object. The setting value is also tracked in AlarmLevel.FixValueList, so changing it moves
 * its entry in that list, and a value already present there is refused.
 */
using Delta.Windows.ControlCommon;
namespace LantaDex.RTDB.Config.Alarm.ViewModel
{
    public class ConditionAlarmConfigViewModel : NotificationObject
    {
        private string _settingValueContent;
        private string _conditionType;
        private double _settingValue;
        private string _description;
        private bool _isEnable;

        /// <summary>
        /// The model given to the constructor. Init reads from it and Save writes into it, so
        /// replacing it later makes Save write to the new object without reloading any fields.
        /// </summary>
        public SCADA.RTDB.Model.Alarm.AnalogConditionAlarm AnalogConditionAlarm { get; set; }

        public double SettingValue
        {
            get
            {
                return _settingValue;
            }

            set
            {
                // A value already in AlarmLevel.FixValueList is ignored and raises no change
                // event. For example, with the list holding 10 and 50, setting 50 on an entry at
                // 10 leaves it at 10. Otherwise the new value is added before the old one is
                // removed, keeping the list in step with this field.
                if (_settingValue != value && !AlarmLevel.FixValueList.Contains(value))
                {
                    AlarmLevel.FixValueList.Add(value);
                    AlarmLevel.FixValueList.Remove(_settingValue);
                    _settingValue = System.Convert.ToDouble(value);
                    RaisePropertyChanged("SettingValue");
                }
            }
        }

        public string SettingValueContent
        {
            get
            {
                return _settingValueContent;
            }

            set
            {
                // Unlike the other setters, this raises the change event even when the text is
                // unchanged.
                _settingValueContent = value;
                RaisePropertyChanged("SettingValueContent");
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }

            set
            {
                if (_description != value)
                {
                    _description = value;
                    RaisePropertyChanged("Description");
                }
            }
        }

        public string ConditionType
        {
            get
            {
                return _conditionType;
            }

            set
            {
                if (_conditionType != value)
                {
                    _conditionType = value;
                    RaisePropertyChanged("ConditionType");
                }
            }
        }

        public bool IsEnable
        {
            get
            {
                return _isEnable;
            }

            set
            {
                if (_isEnable != value)
                {
                    _isEnable = value;
                    RaisePropertyChanged("IsEnable");
                }
            }
        }

        public ConditionAlarmConfigViewModel(SCADA.RTDB.Model.Alarm.AnalogConditionAlarm child)
        {
            AnalogConditionAlarm = child;
            Init();
        }


        private void Init()
        {
            // Goes through the property setters, except the stored setting value, which is kept as
            // loaded and registered in the shared list.
            IsEnable = AnalogConditionAlarm.IsEnable;
            ConditionType = AnalogConditionAlarm.ConditionType;
            _settingValue = AnalogConditionAlarm.SettingValue;
            // The Contains check keeps a value already listed, such as one loaded from another
            // alarm, from being added twice.
            if (!AlarmLevel.FixValueList.Contains(_settingValue))
            {
                AlarmLevel.FixValueList.Add(_settingValue);
            }
            // Null or empty stored text is shown as "Fixed alarm", and Save then writes that text
            // back to the model.
            SettingValueContent = string.IsNullOrEmpty(AnalogConditionAlarm.SettingValueContent) ? "Fixed alarm" : AnalogConditionAlarm.SettingValueContent;
            Description = AnalogConditionAlarm.Description;
        }

        /// <summary>
        /// Until this runs, edits stay in the view model and the wrapped alarm keeps its loaded
        /// values.
        /// </summary>
        public void Save()
        {
            CloneToAnalogConditionAlarm(AnalogConditionAlarm);
        }
        private void CloneToAnalogConditionAlarm(SCADA.RTDB.Model.Alarm.AnalogConditionAlarm analogConditionAlarm)
        {
            analogConditionAlarm.IsEnable = IsEnable;
            analogConditionAlarm.SettingValue = SettingValue;
            analogConditionAlarm.SettingValueContent = _settingValueContent;
            analogConditionAlarm.ConditionType = ConditionType;
            analogConditionAlarm.Description = Description;
        }
    }
}
