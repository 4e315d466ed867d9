/*
 * A dialog for choosing a report query's start time, end time, interval value and interval unit
 * index. The caller may set the public fields after construction, and the Loaded handler copies
 * them into the pickers and the interval controls. The time pickers and the interval box each
 * re-run TimeRangeHelper.CheckCount against the shared ToolBarCommands view model, which also
 * serves as DataContext. OK rewrites the fields from the controls. It sets DialogResult only when
 * the interval is filled, the range is ordered and the view model's unit and ruler selections are
 * usable; otherwise the dialog stays open with no message.
 */
using System;
using System.Windows;
using LantaDex.HMI.Core.Common;
using System.Globalization;
using System.Windows.Controls;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.Helper;
using DIAView.Common.GlobalStyleParameters;
using DIAView.Common.Helpers;

namespace LantaDex.ReportComponent.Views
{
    /// <summary>
    /// 报表库 查询时间设置Dialog
    /// </summary>
    public partial class QueryTimeSetting : Window
    {
        /// <summary>
        /// Serves both as DataContext and as the object CheckCount updates, so the unit and ruler
        /// state that BtnOk_Click checks comes from here.
        /// </summary>
        private ToolBarCommands _viewModel;

        public DateTime TimeSettingBeginTime = DateTime.Now;

        /// <summary>
        /// The end defaults to one second after the begin, so an unset dialog opens with a
        /// non-empty range.
        /// </summary>
        public DateTime TimeSettingEndTime = DateTime.Now.AddSeconds(1);

        /// <summary>
        /// Pushed into the interval box on load only when it is above zero; on OK it is read back
        /// from the box.
        /// </summary>
        public long TimeInterval;

        /// <summary>
        /// Selected unit index; a value of -1 or lower keeps the constructor's default selection of
        /// 0.
        /// </summary>
        public int Index;

        public QueryTimeSetting(ToolBarCommands viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            this.DataContext = _viewModel;
            Loaded += QueryTimeSetting_Loaded;
            // Both pickers format dates in the current UI language rather than the thread culture.
            StartTime.CultureInfo = new CultureInfo(MultiLanguageHelper.CurrentLanguage);
            EndTime.CultureInfo = new CultureInfo(MultiLanguageHelper.CurrentLanguage);
            // Temporary values: the Loaded handler replaces them with TimeSettingBeginTime and
            // TimeSettingEndTime.
            StartTime.Value = DateTime.Now;
            EndTime.Value = DateTime.Now;
            IntervalLabel2.SelectedIndex = 0;
            //根据不同的全局风格 加载不同的日历和时间控件大小
            if (GlobalStyleCalendarAndTimeParameters.CalendarTimeSize == HMICalendarTimeSizeType.Small)
            {
                // If CalendarTimeSize matches none of the three sizes, the pickers keep their
                // default style.
                StartTime.Style = GlobalStyleCalendarAndTimeParameters.
                                  GlobalDateTimeStyleResourceDictionary["DateTimePickerStyle_Small"] as Style;
                EndTime.Style = GlobalStyleCalendarAndTimeParameters.
                                GlobalDateTimeStyleResourceDictionary["DateTimePickerStyle_Small"] as Style;
            }
            else if (GlobalStyleCalendarAndTimeParameters.CalendarTimeSize == HMICalendarTimeSizeType.Middle)
            {
                StartTime.Style = GlobalStyleCalendarAndTimeParameters.
                                  GlobalDateTimeStyleResourceDictionary["DateTimePickerStyle_Middle"] as Style;
                EndTime.Style = GlobalStyleCalendarAndTimeParameters.
                                GlobalDateTimeStyleResourceDictionary["DateTimePickerStyle_Middle"] as Style;
            }
            else if (GlobalStyleCalendarAndTimeParameters.CalendarTimeSize == HMICalendarTimeSizeType.Large)
            {
                StartTime.Style = GlobalStyleCalendarAndTimeParameters.
                                  GlobalDateTimeStyleResourceDictionary["DateTimePickerStyle_Large"] as Style;
                EndTime.Style = GlobalStyleCalendarAndTimeParameters.
                                GlobalDateTimeStyleResourceDictionary["DateTimePickerStyle_Large"] as Style;
            }
        }

        #region 事件
        /// <summary>
        /// Runs after any field assignments made between construction and showing, so those values
        /// win over the constructor's defaults.
        /// </summary>
        void QueryTimeSetting_Loaded(object sender, RoutedEventArgs e)
        {
            StartTime.Value = TimeSettingBeginTime;
            EndTime.Value = TimeSettingEndTime;
            // Both values must be valid together; for example, TimeInterval 5 with Index -1 leaves
            // both controls untouched.
            if (TimeInterval > 0 && Index > -1)
            {
                IntervalText.Text = TimeInterval.ToString();
                IntervalLabel2.SelectedIndex = Index;
            }
        }

        /// <summary>
        /// 重新设置时间
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReSetTime_OnClick(object sender, EventArgs e)
        {
            // Both ends become the same instant; OK accepts this, because it rejects only a begin
            // time later than the end time.
            StartTime.Value = DateTime.Now;
            EndTime.Value = DateTime.Now;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // An empty interval box leaves the dialog open and the fields unchanged.
            if (string.IsNullOrEmpty(IntervalText.Text))
            {
                return;
            }
            
            // The fields are overwritten before the checks below, so a rejected OK still leaves
            // the new picker values in them.
            TimeSettingBeginTime = Convert.ToDateTime(StartTime.Value);
            TimeSettingEndTime = Convert.ToDateTime(EndTime.Value);
            if (TimeSettingBeginTime>TimeSettingEndTime)
            {
                return;
            }
            // Stored as long, but parsed through Int32.
            TimeInterval = Convert.ToInt32(IntervalText.Text);
            Index = IntervalLabel2.SelectedIndex;
            //启用时间单位时，需要检查时间范围
            if (_viewModel.IsShowIntervalUnits && !_viewModel.IntervalUnitNames[_viewModel.SelectedUnitIndex].IsVisiable)
            {
                return;
            }

            //启用标尺时，需要检查时间范围
            if (_viewModel.IsShowRulers && string.IsNullOrEmpty(_viewModel.SelectedRuleName))
            {
                return;
            }

            // Setting DialogResult on a window opened with ShowDialog closes it and makes
            // ShowDialog return true.
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is never set here, so ShowDialog returns false.
            Close();
        }

        /// <summary>
        /// Copies the picker values into the fields, then selects the first ruler, in RulerNames
        /// order, that TimeRangeHelper accepts for this range with a count of 1 and the ruler's
        /// length in milliseconds. If none matches, SelectedRuleName is left as it was.
        /// </summary>
        private void CheckRule_Click(object sender, RoutedEventArgs e)
        {
            TimeSettingBeginTime = Convert.ToDateTime(StartTime.Value);
            TimeSettingEndTime = Convert.ToDateTime(EndTime.Value);
            var view = this.DataContext as ToolBarCommands;
            if (view == null)
            {
                return;
            }

            if (view.IsShowRulers)
            {
                foreach (var rule in view.RulerNames)
                {
                    if (TimeRangeHelper.IsShowRuleBetweenOnTime(TimeSettingBeginTime, TimeSettingEndTime,1,(long)rule.TotalMillonSecond))
                    {
                        view.SelectedRuleName = rule.ShowText;
                        return;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Start, end and interval changes all re-run CheckCount, so the view model's unit state
        /// follows the current range. It runs only when both ends and the interval are set.
        /// </summary>
        private void StartTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue != null)
            {
                if (EndTime.Value !=null && !string.IsNullOrEmpty(IntervalText.Text))
                {
                    TimeRangeHelper.CheckCount(Convert.ToDateTime(e.NewValue), Convert.ToDateTime(EndTime.Value), _viewModel,
                        Convert.ToInt32(IntervalText.Text));
                }
            }
        }

        private void EndTime_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue!=null)
            {
                if (StartTime.Value != null && !string.IsNullOrEmpty(IntervalText.Text))
                { 
                    TimeRangeHelper.CheckCount(Convert.ToDateTime(StartTime.Value), Convert.ToDateTime(e.NewValue), _viewModel, Convert.ToInt32(IntervalText.Text));
                }
            }
        }

        private void IntervalText_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue != null)
            {
                if (StartTime.Value != null)
                {
                    if (EndTime.Value != null)
                    {
                        // Uses the event's new value rather than IntervalText.Text.
                        TimeRangeHelper.CheckCount(Convert.ToDateTime(StartTime.Value), Convert.ToDateTime(EndTime.Value), _viewModel, Convert.ToInt32(e.NewValue));
                    }
                }
            }
        }
    }
}
