using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.Alarm.ViewModel;

namespace LantaDex.RTDB.Config.Variable.ViewModel.SeniorViewModel
{
    /// <summary>
    /// One alarm relation of the senior add dialog: the group the alarm goes to, its name and an
    /// alarm (not in any group) holding its settings, edited through the number and digital
    /// configuration view models.
    /// </summary>
    public class AlarmInfoViewModel : NotificationObject
    {
        private AlarmGroupViewModel _alarmGroupViewModel;
        private string _alarmVariableName;

        public AlarmInfoViewModel(string name, AlarmViewModel alarmViewModel, AlarmGroupViewModel alarmGroupViewModel)
        {
            Name = name;
            AlarmViewModel = alarmViewModel;
            _alarmGroupViewModel = alarmGroupViewModel;
            AnalogVariableAlarmConfigureViewModel = new AnalogVariableAlarmConfigureViewModel(alarmViewModel);
            DigitalVariableAlarmConfigureViewModel = new DigitalVariableAlarmConfigureViewModel(alarmViewModel);
        }

        /// <summary>
        /// The relation's name in the dialog.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The alarm holding the settings.
        /// </summary>
        public AlarmViewModel AlarmViewModel { get; }

        public AnalogVariableAlarmConfigureViewModel AnalogVariableAlarmConfigureViewModel { get; }

        public DigitalVariableAlarmConfigureViewModel DigitalVariableAlarmConfigureViewModel { get; }

        /// <summary>
        /// The group the alarm is added to.
        /// </summary>
        public AlarmGroupViewModel AlarmGroupViewModel
        {
            get { return _alarmGroupViewModel; }
            set { _alarmGroupViewModel = value; RaisePropertyChanged("AlarmGroupViewModel"); }
        }

        /// <summary>
        /// The name of the alarm (made unique in the group when added).
        /// </summary>
        public string AlarmVariableName
        {
            get { return _alarmVariableName; }
            set { _alarmVariableName = value; RaisePropertyChanged("AlarmVariableName"); }
        }

        public string AlarmDescription
        {
            get { return AlarmViewModel.Description; }
            set { AlarmViewModel.Description = value; RaisePropertyChanged("AlarmDescription"); }
        }

        public string AlarmCircuitDisplay
        {
            get { return AlarmViewModel.AlarmCircuit; }
            set { AlarmViewModel.AlarmCircuit = value; RaisePropertyChanged("AlarmCircuitDisplay"); }
        }

        /// <summary>
        /// The alarm level as shown (a value of AlarmLevel.AlarmLevelDictionary).
        /// </summary>
        public string AlarmDisplayLevel
        {
            get { return AlarmViewModel.DisplayLevel; }
            set { AlarmViewModel.DisplayLevel = value; RaisePropertyChanged("AlarmDisplayLevel"); }
        }

        /// <summary>
        /// Makes the relation ready to add: with no group chosen, the alarm goes to the root group.
        /// </summary>
        public void Save()
        {
            if (AlarmGroupViewModel == null)
            {
                AlarmGroupViewModel = AlarmGroupViewModel.GetInstance(DIAView.Common.Project.ProjectConfigManager.GetInstance("Alarm") as SCADA.RTDB.Model.Alarm.AlarmGroup, false);
            }
        }

        /// <summary>
        /// Adds to the group an alarm with these settings watching the variable, for a variable of
        /// that type ("AnalogVariable" or "DigitalVariable"; a text variable gets none).
        /// </summary>
        public AlarmViewModel AddAlarm(string variablePath, string variableType)
        {
            if (variableType != "AnalogVariable" && variableType != "DigitalVariable")
            {
                return null;
            }
            Save();
            var alarmViewModel = AlarmGroupViewModel.AddAlarm(AlarmVariableName);
            alarmViewModel.Description = AlarmDescription;
            alarmViewModel.AlarmCircuit = AlarmCircuitDisplay;
            alarmViewModel.DisplayLevel = AlarmDisplayLevel;
            if (variableType == "AnalogVariable")
            {
                AnalogVariableAlarmConfigureViewModel.CloneToAlarmViewModel(alarmViewModel);
            }
            else
            {
                DigitalVariableAlarmConfigureViewModel.CloneToAlarmViewModel(alarmViewModel);
            }
            alarmViewModel.VariablePath = variablePath;
            return alarmViewModel;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
