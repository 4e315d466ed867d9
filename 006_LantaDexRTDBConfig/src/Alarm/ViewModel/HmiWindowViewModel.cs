/*
 * Edits an alarm's AlarmCircuit through a local copy taken at construction; the change reaches the
 * wrapped AlarmViewModel only when CloneToAlarmViewModel is called.
 */
namespace LantaDex.RTDB.Config.Alarm.ViewModel
{
    public class HmiWindowViewModel : Delta.Windows.ControlCommon.NotificationObject
    {
        private AlarmViewModel _alarmViewModel;
        private string _alarmCircuit;

        public AlarmViewModel AlarmViewModel
        {
            get { return _alarmViewModel; }
            set
            {
                // Null assignments are ignored without a change notification, so the previous
                // value stays.
                if (value != null)
                {
                    _alarmViewModel = value;
                    RaisePropertyChanged("AlarmViewModel");
                }
            }
        }

        public HmiWindowViewModel(AlarmViewModel alarmViewModel)
        {
            _alarmViewModel = alarmViewModel;
            _alarmCircuit = alarmViewModel.AlarmCircuit;
        }

        public string AlarmCircuit
        {
            get { return _alarmCircuit; }
            set
            {
                if (value != null)
                {
                    _alarmCircuit = value;
                    RaisePropertyChanged("AlarmCircuit");
                }
            }
        }

        /// <summary>
        /// Writes back only AlarmCircuit; nothing else on the alarm is touched.
        /// </summary>
        public void CloneToAlarmViewModel()
        {
            _alarmViewModel.AlarmCircuit = _alarmCircuit;
        }
    }
}
