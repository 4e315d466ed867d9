/*
 * Dialog that edits a digital alarm through a working DigitalVariableAlarmConfigureViewModel built
 * from the given AlarmViewModel. The constructor turns AlarmType bit flags into radio-button
 * selections. Confirming rebuilds AlarmType from those selections, joins the matching message
 * contents into Configure with commas, copies the result back through CloneToAlarmViewModel and
 * closes. Message boxes lock when their content is in resource format and are edited through
 * ResStringBrowser instead, and closing clears DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using SCADA.RTDB.Model.Alarm;
using DIAView.Common.Helpers.ResourceHelpers;

namespace LantaDex.RTDB.Config.Alarm.View
{
    /// <summary>
    /// Interaction logic for DigitalVariableAlarmConfigure.xaml
    /// </summary>
    public partial class DigitalVariableAlarmConfigure : Window, IDisposable
    {
        /// <summary>
        /// Working copy edited by the dialog; changes reach the original alarm only through
        /// CloneToAlarmViewModel on confirm.
        /// </summary>
        private DigitalVariableAlarmConfigureViewModel _alarmViewModel { get; set; }

        public DigitalVariableAlarmConfigure(AlarmViewModel alarmViewModel)
        {
            _alarmViewModel = new DigitalVariableAlarmConfigureViewModel(alarmViewModel);
            InitializeComponent();
            // Off is checked before InitCheckBox runs, so it is the selection when AlarmType
            // carries none of the four flags.
            GuanRadioButton.IsChecked = true;
            InitCheckBox();
            DataContext = _alarmViewModel;
        }

        private void InitCheckBox()
        {
            // Each flag is tested by masking AlarmType, and a nonzero result converts to true;
            // with AlarmType = ON_ALARM | ON_TO_OFF_ALARM the Kai and BianWei buttons get checked.
            if (Convert.ToBoolean(_alarmViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.ON_ALARM)))
                KaiRadioButton.IsChecked = true;
            if (Convert.ToBoolean(_alarmViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.OFF_ALARM)))
                GuanRadioButton.IsChecked = true;
            if (Convert.ToBoolean(_alarmViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.ON_TO_OFF_ALARM)))
                BianWeiRadioButton.IsChecked = true;
            if (Convert.ToBoolean(_alarmViewModel.AlarmType & Convert.ToInt32(AlarmTypeFlags.CUSTOME_RULE)))
                CustomExpressionButton.IsChecked = true;
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // AlarmType restarts at zero, so the clear-bit branches below change nothing and only
            // checked buttons add their flags.
            _alarmViewModel.AlarmType = 0;
            if (KaiRadioButton.IsChecked == true)
                _alarmViewModel.AlarmType |= Convert.ToInt32(AlarmTypeFlags.ON_ALARM);
            else
                _alarmViewModel.AlarmType &= ~Convert.ToInt32(AlarmTypeFlags.ON_ALARM);

            if (GuanRadioButton.IsChecked == true)
                _alarmViewModel.AlarmType |= Convert.ToInt32(AlarmTypeFlags.OFF_ALARM);
            else
                _alarmViewModel.AlarmType &= ~Convert.ToInt32(AlarmTypeFlags.OFF_ALARM);

            if (BianWeiRadioButton.IsChecked == true)
                _alarmViewModel.AlarmType |= Convert.ToInt32(AlarmTypeFlags.ON_TO_OFF_ALARM);
            else
                _alarmViewModel.AlarmType &= ~Convert.ToInt32(AlarmTypeFlags.ON_TO_OFF_ALARM);

            if (CustomExpressionButton.IsChecked == true)
                _alarmViewModel.AlarmType |= Convert.ToInt32(AlarmTypeFlags.CUSTOME_RULE);
            else
                _alarmViewModel.AlarmType &= ~Convert.ToInt32(AlarmTypeFlags.CUSTOME_RULE);

            // Configure is rebuilt in the order on, off, change, custom: the first selected
            // content is assigned and each later one follows a comma. With Kai and BianWei checked
            // and contents A, B and C the result is A,B,C. Because the test is IsNullOrEmpty, an
            // empty earlier content is replaced instead of being followed by a comma.
            _alarmViewModel.Configure = null;

            if (KaiRadioButton.IsChecked == true && string.IsNullOrEmpty(_alarmViewModel.Configure))
                _alarmViewModel.Configure = _alarmViewModel.OnAlarmContent;
            else if (KaiRadioButton.IsChecked == true)
                _alarmViewModel.Configure += "," + _alarmViewModel.OnAlarmContent;

            if (GuanRadioButton.IsChecked == true && string.IsNullOrEmpty(_alarmViewModel.Configure))
                _alarmViewModel.Configure = _alarmViewModel.OffAlarmContent;
            else if (GuanRadioButton.IsChecked == true)
                _alarmViewModel.Configure += "," + _alarmViewModel.OffAlarmContent;

            // The change choice adds two entries, on-to-off content first, then off-to-on.
            if (BianWeiRadioButton.IsChecked == true && string.IsNullOrEmpty(_alarmViewModel.Configure))
                _alarmViewModel.Configure = _alarmViewModel.OnToOffAlarmContent + "," + _alarmViewModel.OffToOnAlarmContent;
            else if (BianWeiRadioButton.IsChecked == true)
                _alarmViewModel.Configure += "," + _alarmViewModel.OnToOffAlarmContent + "," + _alarmViewModel.OffToOnAlarmContent;

            if (CustomExpressionButton.IsChecked == true && string.IsNullOrEmpty(_alarmViewModel.Configure))
                _alarmViewModel.Configure = _alarmViewModel.CustomerExpressionContent;
            else if (CustomExpressionButton.IsChecked == true)
                _alarmViewModel.Configure += "," + _alarmViewModel.CustomerExpressionContent;

            _alarmViewModel.CloneToAlarmViewModel();

            Close();
        }

        private void DigitalVariableAlarmConfigure_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }

        public void Dispose()
        {
            DataContext = null;
        }

        /// <summary>
        /// Expects a TextBox with a bound Text; the binding path names the content property, and
        /// the box becomes read-only when that property's actual content is in resource format.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox textBox = sender as TextBox;
            var binding = BindingOperations.GetBinding(textBox, TextBox.TextProperty);
            string path = binding.Path.Path;
            textBox.IsReadOnly = _alarmViewModel.GetActualContent(path).IsResourceFormat();
        }

        /// <summary>
        /// Walks every TextBox in the clicked button's StackPanel, opens a ResStringBrowser on each
        /// one's actual content, and writes the chosen value back under the same binding path only
        /// if that dialog is confirmed; two text boxes mean two dialogs in turn.
        /// </summary>
        private void Button_OnClick(object sender, RoutedEventArgs e)
        {
            var parent = (sender as Button).Parent as StackPanel;
            foreach (var item in parent.Children)
            {
                if (item is TextBox)
                {
                    TextBox txt = item as TextBox;
                    var binding = BindingOperations.GetBinding(txt, TextBox.TextProperty);
                    string path = binding.Path.Path;
                    string content = _alarmViewModel.GetActualContent(path);
                    ResStringBrowser dlg = new ResStringBrowser(content, false) {Owner = Application.Current.MainWindow};
                    dlg.ShowDialog();
                    if (dlg.DialogResult == true)
                    {
                        _alarmViewModel.SetActualContent(path, dlg.GetValue());
                    }
                }
            }
        }

        private void OperExpression_OnClick(object sender, RoutedEventArgs e)
        {
            _alarmViewModel.OpenExpressionEditView(_alarmViewModel,this);
        }
    }
}
