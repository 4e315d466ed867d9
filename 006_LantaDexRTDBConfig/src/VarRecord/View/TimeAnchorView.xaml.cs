/*
 * Edits the time anchor of one cycle rule in a modal dialog. A TimeAnchorViewModel wraps the rule,
 * and the date-time input is formatted according to the rule's TimeBaseKey. OK saves through that
 * view model and closes.
 */
using System.Globalization;
using System.Windows;
using LantaDex.RTDB.Config.VarRecord.ViewModel;
using Xceed.Wpf.Toolkit;
using LantaDex.RTDB.Config.Resources;
using Resource = LantaDex.RTDB.Config.Resources.Resource;

namespace LantaDex.RTDB.Config.VarRecord.View
{
    public partial class TimeAnchorView
    {
        private readonly CycleRuleViewModel _cycleRuleViewModel;
        private readonly TimeAnchorViewModel _timeAnchorViewModel;

        public TimeAnchorView(CycleRuleViewModel cycleRuleViewModel)
        {
            _cycleRuleViewModel = cycleRuleViewModel;
            _timeAnchorViewModel = new TimeAnchorViewModel(_cycleRuleViewModel);
            this.DataContext = _timeAnchorViewModel;
            InitializeComponent();
            // The invariant culture and a custom format string taken from the rule's time base
            // make the picker show only the fields that match that base.
            this.MyDateTimeUpDown.CultureInfo = CultureInfo.InvariantCulture;
            this.MyDateTimeUpDown.Format = DateTimeFormat.Custom;
            this.MyDateTimeUpDown.FormatString = ComboboxDic.GetTimeFormat(_cycleRuleViewModel.TimeBaseKey);
            RadioButton2.ToolTip = Resource.UserDefinedTimeAccuracyDetails;
        }

        private void OK_OnClick(object sender, RoutedEventArgs e)
        {
            // Changes are written through the view model's Save only when OK is pressed.
            _timeAnchorViewModel.Save();
            DialogResult = true;
        }
    }
}
