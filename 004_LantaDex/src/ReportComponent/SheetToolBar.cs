/*
 * The report toolbar picks a query time window and writes one ToolQueryTime per sheet into
 * MainControl.ToolBarWorkTime.QueryTimes, which the query then reads. CbTime index 0 means a
 * custom range set through the QueryTimeSetting dialog; any other index selects a preset recent
 * range that LatestHistoryData computes from now. InsertToDicTime rebuilds the whole map after
 * each time change and before each query. Chart ("GuideReport") sheets instead get a window
 * derived from their cached ReportItem and the picker date. The order combo box and the date
 * picker rewrite that item's time cells through UpdateTimeCell.
 */
using LantaDex.ReportComponent.ViewModel;
using LantaDex.ReportComponent.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using LantaDex.ReportComponent.Helper;
using DIAView.Common;

namespace LantaDex.ReportComponent
{
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;


    /// <summary>
    /// SheetToolBar.xaml 的交互逻辑
    /// </summary>
    public partial class SheetToolBar : UserControl
    {
        /// <summary>
        /// Set only by the second constructor; BtnUpdate_Click_1 returns at once while it is null.
        /// </summary>
        private ToolBarCommands _viewModel;

        /// <summary>
        /// 开始时间
        /// </summary>
        private DateTime startTime = DateTime.Now;

        /// <summary>
        /// 结束时间
        /// </summary>
        private DateTime endTime = DateTime.Now.AddSeconds(1);

        /// <summary>
        /// 时间间隔
        /// </summary>
        private long intervalTime = 1000;

        /// <summary>
        /// 时间间隔
        /// </summary>
        private int intervalText = 1;

        /// <summary>
        /// The interval unit position: it comes from the dialog's Index in custom mode, or from
        /// IntervalLabelUnit.SelectedIndex in preset mode.
        /// </summary>
        private int index;

        /// <summary>
        /// Caches the ReportItem for each chart sheet, keyed by tab index. InsertToDicTime fills it
        /// lazily, and ClearCache empties it.
        /// </summary>
        private Dictionary<int, ReportItem> _sheetReportItemDic = new Dictionary<int, ReportItem>();

        #region 按下Button事件

        public SheetToolBar()
        {
            this.InitializeComponent();

            // Starts in custom-range mode; the selection handler then disables the interval
            // controls.
            CbTime.SelectedIndex = 0;

            #region 日期控件大小切换

            // Picks the picker style that matches the global calendar size; any other size leaves
            // the default style in place.
            if (DIAView.Common.GlobalStyleParameters.GlobalStyleCalendarAndTimeParameters.CalendarTimeSize == DIAView.Common.GlobalStyleParameters.HMICalendarTimeSizeType.Small)
            {
                dateTimePicker.Style = DIAView.Common.GlobalStyleParameters.GlobalStyleCalendarAndTimeParameters.GlobalDateTimeStyleResourceDictionary["DateTimePickerStyle_Small"] as Style;
            }
            else if (DIAView.Common.GlobalStyleParameters.GlobalStyleCalendarAndTimeParameters.CalendarTimeSize == DIAView.Common.GlobalStyleParameters.HMICalendarTimeSizeType.Middle)
            {
                dateTimePicker.Style = DIAView.Common.GlobalStyleParameters.GlobalStyleCalendarAndTimeParameters.GlobalDateTimeStyleResourceDictionary["DateTimePickerStyle_Middle"] as Style;
            }
            else if (DIAView.Common.GlobalStyleParameters.GlobalStyleCalendarAndTimeParameters.CalendarTimeSize == DIAView.Common.GlobalStyleParameters.HMICalendarTimeSizeType.Large)
            {
                dateTimePicker.Style = DIAView.Common.GlobalStyleParameters.GlobalStyleCalendarAndTimeParameters.GlobalDateTimeStyleResourceDictionary["DateTimePickerStyle_Large"] as Style;
            }
            #endregion

        }

        /// <summary>
        /// Runs the parameterless constructor first, so the controls are set up before the view
        /// model becomes the data context.
        /// </summary>
        public SheetToolBar(ToolBarCommands vModel) : this()
        {
            _viewModel = vModel;
            DataContext = _viewModel;
        }

        /// <summary>
        /// Detaches four event handlers and clears the data context, view model and MainControl
        /// references.
        /// </summary>
        public void Dispose()
        {
            CbTime.SelectionChanged -= CbTime_SelectionChanged_1;
            SetTime.Click -= SetTime_Click_1;
            BtnUpdate.Click -= BtnUpdate_Click_1;
            OutIntervalText.ValueChanged -= OutIntervalText_ValueChanged;
            this.DataContext = null;
            _viewModel = null;
            MainControl = null;
        }

        public DiaViewMainControl MainControl
        {
            get;
            set;
        }

        /// <summary>
        /// Opens the time dialog for the selected tab and pre-fills it only when that tab's stored
        /// time is a custom one. On OK it copies the dialog values into the fields and rebuilds
        /// every sheet's query time.
        /// </summary>
        private void SetTime_Click_1(object sender, RoutedEventArgs e)
        {
            QueryTimeSetting queryTimeSetting = new QueryTimeSetting(this._viewModel);
            int index = this.MainControl.tabControl1.SelectedIndex;

            ToolQueryTime time = null;

            // A chart sheet that GetReportItem could not supply has no entry, so time stays null
            // and the dialog keeps its own defaults.
            if (MainControl.ToolBarWorkTime.QueryTimes.ContainsKey(index))
            {
                time = MainControl.ToolBarWorkTime.QueryTimes[index];
            }

            if (time != null && time.isDefineTime)
            {
                queryTimeSetting.TimeSettingBeginTime = time.StartTime;
                queryTimeSetting.TimeSettingEndTime = time.EndTime;
                queryTimeSetting.TimeInterval = time.InternelTime;
                queryTimeSetting.Index = time.Index;
            }

            queryTimeSetting.Owner = Application.Current.MainWindow;
            if (queryTimeSetting.ShowDialog() == true)
            {
                this.startTime = queryTimeSetting.TimeSettingBeginTime;
                this.endTime = queryTimeSetting.TimeSettingEndTime;
                this.intervalTime = queryTimeSetting.TimeInterval;
                this.index = queryTimeSetting.Index;
                this.InsertToDicTime();
            }
        }

        /// <summary>
        /// Switches between custom mode (index 0) and preset mode, enabling the matching controls,
        /// and then rebuilds the query times either way. Any exception, such as one from parsing
        /// the interval text, is caught and discarded.
        /// </summary>
        private void CbTime_SelectionChanged_1(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var cb = (ComboBox)sender;
                if (cb != null && cb.SelectedItem != null)
                {
                    // Preset mode: the range is fixed relative to now, so the interval input is
                    // enabled and the dialog button is greyed out.
                    if (cb.SelectedIndex != 0)
                    {
                        this.LatestHistoryData();
                        IntervalLabel1.Foreground = new SolidColorBrush(Colors.Black);
                        IntervalLabelUnit.Foreground = new SolidColorBrush(Colors.Black);
                        OutIntervalText.IsEnabled = true;
                        IntervalLabelUnit.IsEnabled = true;
                        IntervalRulers.IsEnabled = true;
                        SetTime.IsEnabled = false;


                        SetTimeImage.Source = new BitmapImage(new Uri("/LantaDex.ReportComponent;component/Images/timesetting灰.png", UriKind.RelativeOrAbsolute));

                        // Checks the interval against the new range with the value currently typed
                        // in OutIntervalText.
                        TimeRangeHelper.CheckCount((DateTime)startTime, (DateTime)endTime, this.DataContext as ToolBarCommands, Convert.ToInt32(OutIntervalText.Text));
                    }
                    else
                    {
                        // Custom mode resets the interval text to 1 and disables the interval
                        // input.
                        IntervalLabel1.Foreground = new SolidColorBrush(Colors.DarkGray);
                        IntervalLabelUnit.Foreground = new SolidColorBrush(Colors.DarkGray);
                        OutIntervalText.Text = "1";
                        IntervalLabelUnit.IsEnabled = false;
                        OutIntervalText.IsEnabled = false;
                        IntervalRulers.IsEnabled = false;
                        SetTime.IsEnabled = true;

                        SetTimeImage.Source = new BitmapImage(new Uri("/LantaDex.ReportComponent;component/Images/timesetting.png", UriKind.RelativeOrAbsolute));
                    }
                }

                // Runs even when the sender has no selection, so QueryTimes always reflects the
                // current mode.
                this.InsertToDicTime();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Rebuilds the query times and checks them only in preset mode, then runs the query with
        /// the button disabled until the synchronous Execute returns.
        /// </summary>
        private void BtnUpdate_Click_1(object sender, RoutedEventArgs e)
        {
            if (_viewModel == null) { return; }

            this.InsertToDicTime();

            // Custom ranges skip these checks and go straight to the query.
            if (CbTime.SelectedIndex > 0)
            {
                // With rulers shown, a rule must be chosen and found by its display text, and
                // every non-chart window must satisfy IsShowRuleBetweenOnTime for that rule's
                // milliseconds.
                if (_viewModel.IsShowRulers)
                {
                    if (string.IsNullOrEmpty(_viewModel.SelectedRuleName))
                    {
                        return;
                    }

                    var ruleT = _viewModel.RulerNames.ToList().Find(w => w.ShowText == _viewModel.SelectedRuleName);
                    if (ruleT == null)
                    {
                        return;
                    }

                    foreach (var kv in MainControl.ToolBarWorkTime.QueryTimes)
                    {
                        // Chart sheets carry ChartItem and their own derived window, so only
                        // shared toolbar windows are checked.
                        if (kv.Value.ChartItem == null)
                        {
                            if (!TimeRangeHelper.IsShowRuleBetweenOnTime(kv.Value.StartTime, kv.Value.EndTime, 1, ruleT.TotalMillonSecond))
                            {
                                MessageBox.Show(this.GetResource("IOC_BB_TimeBeyondRange"));
                                return;
                            }
                        }
                    }
                }
                else if (_viewModel.IsShowIntervalUnits)
                {
                    // Blocks the query when the selected interval unit is marked not visible;
                    // having no selection lets it through.
                    var nameT = IntervalLabelUnit.SelectedItem as IntervalRulerViewModel;
                    if (nameT != null && !nameT.IsVisiable)
                    {
                        return;
                    }
                }
            }

            BtnUpdate.IsEnabled = false;
            this._viewModel.QueryCommand.Execute();
            BtnUpdate.IsEnabled = true;
        }

        /// <summary>
        /// Moves the window to end at the current time: for example, index 3 at 10:00 gives a start
        /// seven days earlier at 10:00. Index 0 and unknown indexes keep the previous start and
        /// end.
        /// </summary>
        private void LatestHistoryData()
        {
            DateTime endT = DateTime.Now;
            switch (CbTime.SelectedIndex)
            {
                case 0:
                    break;

                case 1:
                    {
                        this.startTime = endT.AddHours(-1);
                        this.endTime = endT;
                    }
                    break;

                case 2:
                    {
                        this.startTime = endT.AddDays(-1);
                        this.endTime = endT;
                    }
                    break;

                case 3:
                    {
                        this.startTime = endT.AddDays(-7);
                        this.endTime = endT;
                    }
                    break;

                case 4:
                    {
                        this.startTime = endT.AddMonths(-1);
                        this.endTime = endT;
                    }
                    break;

                case 5:
                    {
                        this.startTime = endT.AddMonths(-3);
                        this.endTime = endT;
                    }
                    break;

                case 6:
                    {
                        this.startTime = endT.AddMonths(-6);
                        this.endTime = endT;
                    }
                    break;

                case 7:
                    {
                        this.startTime = endT.AddYears(-1);
                        this.endTime = endT;
                    }
                    break;

                case 8:
                    {
                        this.startTime = endT.AddYears(-3);
                        this.endTime = endT;
                    }
                    break;
                default:
                    break;
            }

            // Done for every index, so the interval fields refresh even in custom mode.
            // intervalTime receives the raw count, not milliseconds.
            this.intervalText = Convert.ToInt32(this.OutIntervalText.Text);
            this.intervalTime = this.intervalText;
            this.index = this.IntervalLabelUnit.SelectedIndex;
        }

        #endregion 按下Button事件

        /// <summary>
        /// Sheets that are not cached report Average.
        /// </summary>
        public ValueTypeEnum GetValueTypeBy(int sheetIndex)
        {
            if (!_sheetReportItemDic.ContainsKey(sheetIndex))
                return ValueTypeEnum.Average;
            return _sheetReportItemDic[sheetIndex].ValueType;
        }

        #region 将对应的startTime和endTime赋值给ToolbarWorkTime

        /// <summary>
        /// 将对应的startTime和endTime赋值给ToolbarWorkTime
        /// </summary>
        private void InsertToDicTime()
        {
            // Without a main control there is nowhere to write, so nothing is built.
            if (this.MainControl == null)
                return;

            ToolQueryTime time = null;

            //工具栏里面的时间
            if (CbTime.SelectedIndex == 0)
            {
                // Custom mode keeps the dialog values. startIndex 0 marks it as custom.
                time = new ToolQueryTime()
                {
                    isDefineTime = true,
                    StartTime = this.startTime,
                    EndTime = this.endTime,
                    InternelTime = this.intervalTime,
                    Index = this.index,
                    IntervalText = this.intervalText,
                    startIndex = 0,
                    RuleName = _viewModel.SelectedRuleName
                };
            }
            else
            {
                // Preset mode recomputes the range from now, so each rebuild moves the window
                // forward.
                this.LatestHistoryData();
                time = new ToolQueryTime()
                {
                    isDefineTime = false,
                    StartTime = this.startTime,
                    EndTime = this.endTime,
                    InternelTime = this.intervalTime,
                    Index = this.index,
                    IntervalText = this.intervalText,
                    startIndex = CbTime.SelectedIndex,
                    RuleName = _viewModel.SelectedRuleName
                };
            }
            // Cleared first, so removed tabs leave no stale entries and the Add calls below cannot
            // hit existing keys.
            this.MainControl.ToolBarWorkTime.QueryTimes.Clear();

            // Each non-chart tab receives the same shared time object; each chart tab gets its own
            // window.
            for (int i = 0; i < this.MainControl.TabItems.Count; i++)
            {
                //折线图
                if ((this.MainControl.TabItems[i].ModelObject.Type & ReportType.GuideReport) == ReportType.GuideReport)
                {
                    // Only a missing item is fetched; a null result skips the sheet, which then
                    // has no QueryTimes entry.
                    if (!_sheetReportItemDic.ContainsKey(i))
                    {
                        var item = this.MainControl.GetReportItem(i);
                        if (item == null)
                        {
                            continue;
                        }

                        _sheetReportItemDic.Add(i, item);
                    }

                    // The picker date overwrites the cached item's start time on every rebuild.
                    _sheetReportItemDic[i].StartTime = dateTimePicker.Value.Value;

                    var c = _sheetReportItemDic[i];
                    long spanPer = 0;

                    // Converts the item's time unit into ticks per step. A month counts as 30
                    // days, and an unlisted unit leaves 0, so the end equals the start.
                    switch (c.TimeUnit)
                    {
                        case TimeUnitEnum.Second:
                            spanPer = new TimeSpan(0, 0, 0, 1).Ticks;
                            break;

                        case TimeUnitEnum.Minute:
                            spanPer = new TimeSpan(0, 0, 1, 0).Ticks;
                            break;

                        case TimeUnitEnum.Hour:
                            spanPer = new TimeSpan(0, 1, 0, 0).Ticks;
                            break;

                        case TimeUnitEnum.Day:
                            spanPer = new TimeSpan(1, 0, 0, 0).Ticks;
                            break;

                        case TimeUnitEnum.Month:
                            spanPer = new TimeSpan(30, 0, 0, 0).Ticks;
                            break;

                        default:
                            break;
                    }

                    // The end is start + step × (TimeCount − 1); for example, Hour with TimeCount
                    // 24 ends 23 hours after the start.
                    var ci = new ToolQueryTime()
                    {
                        isDefineTime = false,
                        StartTime = c.StartTime,
                        EndTime = c.StartTime.Add(new TimeSpan(spanPer * (c.TimeCount - 1))),
                        InternelTime = 1,
                        IntervalText = intervalText,
                        ChartItem = c,
                        Index = 1,
                        RuleName = "m1"
                    };
                    DIAView.Common.Log.Logger.Debug(time.StartTime.ToLongDateString());
                    DIAView.Common.Log.Logger.Debug(time.EndTime.ToLongDateString());
                    this.MainControl.ToolBarWorkTime.QueryTimes.Add(i, ci);
                }
                else
                    this.MainControl.ToolBarWorkTime.QueryTimes.Add(i, time);
            }
        }

        #endregion 将对应的startTime和endTime赋值给ToolbarWorkTime

        /// <summary>
        /// Checks the newly typed interval against the current range.
        /// </summary>
        private void OutIntervalText_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            TimeRangeHelper.CheckCount((DateTime)startTime, (DateTime)endTime, _viewModel, Convert.ToInt32(e.NewValue));
        }

        /// <summary>
        /// Looks the key up in the application resources first and falls back to the IOC.BB
        /// resource manager.
        /// </summary>
        internal string GetResource(string keyName)
        {
            string result = string.Empty;
            if (Application.Current.Resources != null && Application.Current.Resources.Contains(keyName))
            {
                result = Application.Current.Resources[keyName].ToString();
            }
            else
            {
                result = LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString(keyName);
            }

            return result;
        }

        /// <summary>
        /// Set when the order box has just called UpdateTimeCell, so the next picker change is
        /// ignored once and the cells are not updated a second time.
        /// </summary>
        private bool _firedFromOrderCombox;

        private void dateTimePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (_firedFromOrderCombox)
            {
                _firedFromOrderCombox = false;
                return;
            }
            if (dateTimePicker.Value.HasValue == false)
                return;
            UpdateTimeCell(dateTimePicker.Value.Value);
        }

        /// <summary>
        /// Reverses the time direction: index 0 goes with a positive step and index 1 with a
        /// negative one, so a matching selection does nothing.
        /// </summary>
        private void OrderCombox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (OrderCombox.SelectedIndex < 0 || dateTimePicker.Value.HasValue == false)
                return;
            if (_viewModel.TimeSpan.Ticks < 0 && OrderCombox.SelectedIndex == 1)
                return;
            if (_viewModel.TimeSpan.Ticks > 0 && OrderCombox.SelectedIndex == 0)
                return;

            _firedFromOrderCombox = true;

            // The new base is the old last cell. For example, picker 08:00, step +1h and Count 5
            // give base 12:00 and a step of −1h.
            _viewModel.BaseTime = dateTimePicker.Value.Value + MultiTimeSpan(_viewModel.TimeSpan, _viewModel.Count - 1);
            _viewModel.TimeSpan = -_viewModel.TimeSpan;

            UpdateTimeCell(_viewModel.BaseTime);
        }

        /// <summary>
        /// Uses the cached item for the active sheet if there is one; otherwise it fetches an item
        /// without caching it.
        /// </summary>
        private void UpdateTimeCell(DateTime dateTime)
        {
            int index = MainControl.ActiveModel.SheetIndex;
            ReportItem item = null;
            if (!_sheetReportItemDic.ContainsKey(index))
            {
                item = this.MainControl.GetReportItem(index);
            }
            else
            {
                item = _sheetReportItemDic[index];
            }
            MainControl.UpdateTimeCell(dateTime, item);
        }

        /// <summary>
        /// Multiplies by ticks, so the result is exactly p steps.
        /// </summary>
        private TimeSpan MultiTimeSpan(TimeSpan span, int p)
        {
            return new TimeSpan(span.Ticks * p);
        }

        /// <summary>
        /// Uses the thread culture, and falls back to the invariant culture if that assignment
        /// throws.
        /// </summary>
        public void ChangeTimerPickerLanguage()
        {
            try
            {
                dateTimePicker.CultureInfo = Thread.CurrentThread.CurrentCulture;
            }
            catch
            {
                dateTimePicker.CultureInfo =
                 System.Globalization.CultureInfo.InvariantCulture;
            }
        }

        /// <summary>
        /// Forces InsertToDicTime and UpdateTimeCell to fetch fresh report items.
        /// </summary>
        public void ClearCache()
        {
            _sheetReportItemDic.Clear();
        }
    }
}
