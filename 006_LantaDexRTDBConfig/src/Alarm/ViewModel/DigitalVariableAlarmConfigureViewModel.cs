using System.Windows;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.Config.VariableBrowser.View;

namespace LantaDex.RTDB.Config.Alarm.ViewModel
{
    /// <summary>
    /// A copy of a digital alarm's kinds and texts for its configuration dialog; CloneToAlarmViewModel
    /// writes the copy back to the alarm.
    /// </summary>
    public class DigitalVariableAlarmConfigureViewModel : NotificationObject
    {
        private readonly AlarmViewModel _alarmViewModel;
        private string _onAlarmContent;
        private string _offAlarmContent;
        private string _onToOffAlarmContent;
        private string _offToOnAlarmContent;
        private string _customerExpressionContent;
        private string _customerExpressionValue;

        /// <summary>
        /// Copies the alarm's kinds, texts and expression.
        /// </summary>
        public DigitalVariableAlarmConfigureViewModel(AlarmViewModel alarmViewModel)
        {
            _alarmViewModel = alarmViewModel;
            AlarmType = alarmViewModel.AlarmFlag;
            _onAlarmContent = alarmViewModel.GetActualContent("OnAlarmContent");
            _offAlarmContent = alarmViewModel.GetActualContent("OffAlarmContent");
            _onToOffAlarmContent = alarmViewModel.GetActualContent("OnToOffAlarmContent");
            _offToOnAlarmContent = alarmViewModel.GetActualContent("OffToOnAlarmContent");
            _customerExpressionContent = alarmViewModel.GetActualContent("CustomerExpressionContentOnOff");
            _customerExpressionValue = alarmViewModel.CustomerExpressionValueOnOff;
        }

        /// <summary>
        /// The alarm kinds, as AlarmTypeFlags bits.
        /// </summary>
        public int AlarmType { get; set; }

        /// <summary>
        /// The texts of the chosen kinds, comma-joined.
        /// </summary>
        public string Configure { get; set; }

        public string OnAlarmContent
        {
            get { return _onAlarmContent; }
            set { _onAlarmContent = value; RaisePropertyChanged("OnAlarmContent"); }
        }

        public string OffAlarmContent
        {
            get { return _offAlarmContent; }
            set { _offAlarmContent = value; RaisePropertyChanged("OffAlarmContent"); }
        }

        public string OnToOffAlarmContent
        {
            get { return _onToOffAlarmContent; }
            set { _onToOffAlarmContent = value; RaisePropertyChanged("OnToOffAlarmContent"); }
        }

        public string OffToOnAlarmContent
        {
            get { return _offToOnAlarmContent; }
            set { _offToOnAlarmContent = value; RaisePropertyChanged("OffToOnAlarmContent"); }
        }

        /// <summary>
        /// The text of the custom-expression alarm.
        /// </summary>
        public string CustomerExpressionContent
        {
            get { return _customerExpressionContent; }
            set { _customerExpressionContent = value; RaisePropertyChanged("CustomerExpressionContent"); }
        }

        /// <summary>
        /// The custom expression that raises the alarm.
        /// </summary>
        public string CustomerExpressionValue
        {
            get { return _customerExpressionValue; }
            set { _customerExpressionValue = value; RaisePropertyChanged("CustomerExpressionValue"); }
        }

        /// <summary>
        /// The text of that property (as stored: a resource expression stays one).
        /// </summary>
        internal string GetActualContent(string propertyName)
        {
            switch (propertyName)
            {
                case "OnAlarmContent": return _onAlarmContent;
                case "OffAlarmContent": return _offAlarmContent;
                case "OnToOffAlarmContent": return _onToOffAlarmContent;
                case "OffToOnAlarmContent": return _offToOnAlarmContent;
                case "CustomerExpressionContent": return _customerExpressionContent;
            }
            return string.Empty;
        }

        /// <summary>
        /// Sets the text of that property.
        /// </summary>
        internal void SetActualContent(string propertyName, string value)
        {
            switch (propertyName)
            {
                case "OnAlarmContent": OnAlarmContent = value; break;
                case "OffAlarmContent": OffAlarmContent = value; break;
                case "OnToOffAlarmContent": OnToOffAlarmContent = value; break;
                case "OffToOnAlarmContent": OffToOnAlarmContent = value; break;
                case "CustomerExpressionContent": CustomerExpressionContent = value; break;
            }
        }

        /// <summary>
        /// Edits the custom expression in the expression editor; OK keeps the result.
        /// </summary>
        public void OpenExpressionEditView(DigitalVariableAlarmConfigureViewModel viewModel, Window owner)
        {
            var editor = new ExpressionEditor(Common.CommonInstance.Project.ProgramInterface, viewModel.CustomerExpressionValue) { Owner = owner };
            editor.SetSelectPath(viewModel.CustomerExpressionValue);
            if (editor.ShowDialog() == true)
            {
                viewModel.CustomerExpressionValue = editor.ResultExpression;
            }
        }

        /// <summary>
        /// Writes the kinds, texts and expression back to the alarm.
        /// </summary>
        public void CloneToAlarmViewModel()
        {
            CloneToAlarmViewModel(_alarmViewModel);
        }

        /// <summary>
        /// Writes the kinds, texts and expression to that alarm.
        /// </summary>
        public void CloneToAlarmViewModel(AlarmViewModel alarmViewModel)
        {
            alarmViewModel.AlarmFlag = AlarmType;
            alarmViewModel.SetActualContent("OnAlarmContent", _onAlarmContent);
            alarmViewModel.SetActualContent("OffAlarmContent", _offAlarmContent);
            alarmViewModel.SetActualContent("OnToOffAlarmContent", _onToOffAlarmContent);
            alarmViewModel.SetActualContent("OffToOnAlarmContent", _offToOnAlarmContent);
            alarmViewModel.SetActualContent("CustomerExpressionContentOnOff", _customerExpressionContent);
            alarmViewModel.CustomerExpressionValueOnOff = _customerExpressionValue;
            alarmViewModel.Configure = Configure;
        }
    }
}
