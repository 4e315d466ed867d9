using System.Collections;
using System.Linq;
using Delta.Windows.ControlCommon;
using DIAView.Common.Helpers;
using SCADA.RTDB.Model.Alarm;

namespace LantaDex.RTDB.Config.Alarm.ViewModel
{
    /// <summary>
    /// A copy of a number alarm's kinds, texts and fixed-value conditions for the dialog that sets
    /// them; CloneToAlarmViewModel writes the copy back to the alarm (or to another alarm).
    /// </summary>
    public class AnalogVariableAlarmConfigureViewModel : NotificationObject
    {
        private readonly AlarmViewModel _alarmViewModel;

        /// <summary>
        /// Copies the alarm's kinds, texts and conditions.
        /// </summary>
        public AnalogVariableAlarmConfigureViewModel(AlarmViewModel alarmViewModel)
        {
            _alarmViewModel = alarmViewModel;
            AlarmType = alarmViewModel.AlarmFlag;
            LowLowContent = alarmViewModel.LowLowContent;
            LowContent = alarmViewModel.LowContent;
            HighContent = alarmViewModel.HighContent;
            HighHighContent = alarmViewModel.HighHighContent;
            UpperDeviationContent = alarmViewModel.UpperDeviationContent;
            LowerDeviationContent = alarmViewModel.LowerDeviationContent;
            RateOfChangeContent = alarmViewModel.RateOfChangeContent;
            ConditionAlarmChildren = new BufferedObservableCollection<ConditionAlarmConfigViewModel>(alarmViewModel.ConditionAlarmChildren);
        }

        /// <summary>
        /// The alarm kinds, as AlarmTypeFlags bits.
        /// </summary>
        public int AlarmType { get; set; }

        /// <summary>
        /// The texts of the chosen kinds, comma-joined.
        /// </summary>
        public string Configure { get; set; }

        public string LowLowContent { get; set; }
        public string LowContent { get; set; }
        public string HighContent { get; set; }
        public string HighHighContent { get; set; }
        public string UpperDeviationContent { get; set; }
        public string LowerDeviationContent { get; set; }
        public string RateOfChangeContent { get; set; }

        /// <summary>
        /// The fixed-value conditions.
        /// </summary>
        public BufferedObservableCollection<ConditionAlarmConfigViewModel> ConditionAlarmChildren { get; }

        /// <summary>
        /// Adds a condition and returns it.
        /// </summary>
        public ConditionAlarmConfigViewModel AddAlarm()
        {
            var condition = new ConditionAlarmConfigViewModel(new AnalogConditionAlarm());
            ConditionAlarmChildren.Add(condition);
            ConditionAlarmChildren.Flush();
            return condition;
        }

        /// <summary>
        /// Removes those conditions.
        /// </summary>
        public void DeleteConditionAlarm(IList conditions)
        {
            foreach (var condition in conditions.OfType<ConditionAlarmConfigViewModel>().ToList())
            {
                ConditionAlarmChildren.Remove(condition);
            }
            ConditionAlarmChildren.Flush();
        }

        /// <summary>
        /// Writes the kinds, texts and conditions back to the alarm.
        /// </summary>
        public void CloneToAlarmViewModel()
        {
            CloneToAlarmViewModel(_alarmViewModel);
        }

        /// <summary>
        /// Writes the kinds, texts and conditions to that alarm; another alarm also takes the limits
        /// of this one (the conditions are shared, as AlarmViewModel.Clone shares them).
        /// </summary>
        public void CloneToAlarmViewModel(AlarmViewModel alarmViewModel)
        {
            alarmViewModel.AlarmFlag = AlarmType;
            alarmViewModel.LowLowContent = LowLowContent;
            alarmViewModel.LowContent = LowContent;
            alarmViewModel.HighContent = HighContent;
            alarmViewModel.HighHighContent = HighHighContent;
            alarmViewModel.UpperDeviationContent = UpperDeviationContent;
            alarmViewModel.LowerDeviationContent = LowerDeviationContent;
            alarmViewModel.RateOfChangeContent = RateOfChangeContent;
            alarmViewModel.ConditionAlarmChildren = new BufferedObservableCollection<ConditionAlarmConfigViewModel>(ConditionAlarmChildren);
            if (alarmViewModel != _alarmViewModel)
            {
                alarmViewModel.LowLowValue = _alarmViewModel.LowLowValue;
                alarmViewModel.LowValue = _alarmViewModel.LowValue;
                alarmViewModel.HighValue = _alarmViewModel.HighValue;
                alarmViewModel.HighHighValue = _alarmViewModel.HighHighValue;
                alarmViewModel.LimitDeadBandValue = _alarmViewModel.LimitDeadBandValue;
                alarmViewModel.UpperDeviationValue = _alarmViewModel.UpperDeviationValue;
                alarmViewModel.LowerDeviationValue = _alarmViewModel.LowerDeviationValue;
                alarmViewModel.DeviationTargetValue = _alarmViewModel.DeviationTargetValue;
                alarmViewModel.DeviationDeadBandValue = _alarmViewModel.DeviationDeadBandValue;
                alarmViewModel.DelayValue = _alarmViewModel.DelayValue;
                alarmViewModel.RateOfChangeValue = _alarmViewModel.RateOfChangeValue;
                alarmViewModel.RateOfChangeUnit = _alarmViewModel.RateOfChangeUnit;
            }
            alarmViewModel.Configure = Configure;
        }
    }
}
