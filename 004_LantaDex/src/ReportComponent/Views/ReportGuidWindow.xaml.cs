/*
 * Implements a four-page wizard window that gathers the settings for a report and its chart, and
 * returns them in ReportParam when the user confirms. Page 1 picks the report type, value type,
 * time range and table layout. The report type locks the duration, frequency and start time to
 * fixed presets. Page 2 builds a variable tree from the history data on the DiaViewMainControl and
 * lets the user pick and order variables into selectedVars. Entering page 3 copies the chosen
 * variables and duration into _points and _timeCount and fills _seriesModelDic with random values.
 * Entering page 4 draws those values as series of the chart type chosen in the type lists, and
 * ok_Click gathers every page's controls into ReportParam.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LantaDex.ChartsComponent;
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.ViewModel;
using LantaDex.IOC.BB.Resources;
using GlobalStyleParameters = DIAView.Common.GlobalStyleParameters;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent.Views
{
    /// <summary>
    /// ReportGuidWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ReportGuidWindow : Window
    {
        #region Fields

        /// <summary>
        /// Maps each page index (0 to 3) to its Grid. SwitchTo loops over keys 0 to Count-1, so the
        /// keys must stay contiguous from zero.
        /// </summary>
        private Dictionary<int, Grid> _gridDic = new Dictionary<int, Grid>();
        /// <summary>
        /// Supplies the history variables, the history variable groups and the per-variable counts
        /// used when building the tree and when checking a selection.
        /// </summary>
        private DiaViewMainControl _control;

        private ReportGuidViewModel _reportGuidViewModel;

        /// <summary>
        /// Backing field of CurrentPageIndex. It is written only after the setter has switched the
        /// page and updated the buttons.
        /// </summary>
        private int _currentPageIndex;

        /// <summary>
        /// Number of x-axis steps in the preview data, copied from durationUpDown each time Init34
        /// runs. UpdateModelDic builds this many entries per point.
        /// </summary>
        private int _timeCount;

        /// <summary>
        /// Chart type drawn by UpdateChart and stored in ReportParam.ChartType. It is set by the
        /// type list and by the per-family sub-lists.
        /// </summary>
        private SeriesTypeEnum _seriesType = SeriesTypeEnum.Column;

        /// <summary>
        /// Preview data keyed by point name, one SeriesModel per time step. Keys are the entries of
        /// _points, so UpdateChart's lookups need the two to come from the same Init34 and
        /// UpdateModelDic run.
        /// </summary>
        private Dictionary<string, List<SeriesModel>> _seriesModelDic = new Dictionary<string, List<SeriesModel>>();

        /// <summary>
        /// Point names shown as chart series. These five initial labels are replaced by the last
        /// name segments of the selected variables as soon as Init34 runs.
        /// </summary>
        private List<string> _points = new List<string>{ "楼梯1", "楼梯2", "楼梯3", "楼梯4", "楼梯5"};

        #endregion Fields

        #region Constructoes

        /// <summary>
        /// Registers the four page grids before Init12, because Init12 sets CurrentPageIndex to 0
        /// and SwitchTo needs them. The view model must exist before InitItemTreeDataList fills its
        /// tree. Selecting index 0 in columnLV raises its handler, which sets the Column chart type
        /// as the starting choice.
        /// </summary>
        public ReportGuidWindow(DiaViewMainControl control)
        {
            this.InitializeComponent();

            _control = control;

            _gridDic.Add(0, firstGrid);
            _gridDic.Add(1, secondGrid);
            _gridDic.Add(2, thirdGrid);
            _gridDic.Add(3, forthGrid);

            _reportGuidViewModel = new ReportGuidViewModel();
            Init12();
            InitItemTreeDataList();
            columnLV.SelectedIndex = 0;
            this.DataContext = _reportGuidViewModel;
            // Applies the small date-time picker style from the shared style dictionary. If that
            // key is missing, the as cast gives null, which leaves the picker with its default
            // style.
            timePicker.Style = GlobalStyleParameters.GlobalStyleCalendarAndTimeParameters.GlobalDateTimeStyleResourceDictionary["DateTimePickerStyle_Small"] as Style;
        }

        #endregion Constructoes

        #region Properties

        /// <summary>
        /// Moves the wizard to a page in the range 0 to 3; values outside it are ignored, so Next
        /// and Previous cannot leave the range. Entering page 2 runs Init34 and then
        /// UpdateModelDic, in that order, because the data build reads the _points and _timeCount
        /// that Init34 sets. Entering page 3 redraws the chart from that data. Pages can only be
        /// reached one step at a time, so page 2 has always run before page 3.
        /// </summary>
        public int CurrentPageIndex
        {
            get
            {
                return _currentPageIndex;
            }
            set
            {
                int newValue = value;
                if (newValue < 0 || newValue > 3)
                {
                    return;
                }

                SwitchTo(newValue);

                if (newValue == 0)
                {
                    this.previousBtn.IsEnabled = false;
                }
                else
                {
                    this.previousBtn.IsEnabled = true;
                }

                if (newValue == 2)
                {
                    Init34();
                    UpdateModelDic();
                }

                if (newValue == 3)
                {
                    this.nextBtn.IsEnabled = false;
                    UpdateChart();
                }
                else
                {
                    this.nextBtn.IsEnabled = true;
                }

                this._currentPageIndex = newValue;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Shows the grid whose key equals index and collapses the others, so exactly one page is
        /// visible for any index from 0 to 3.
        /// </summary>
        private void SwitchTo(int index)
        {
            for (int i = 0; i < _gridDic.Count; i++)
            {
                if (index == i)
                {
                    _gridDic[i].Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    _gridDic[i].Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Resets the chart header and axis texts from resources each time page 2 is entered. Edits
        /// the user made to those boxes earlier are overwritten, and the unit suffix is added once
        /// rather than repeated on each visit. Then it snapshots the duration and the selected
        /// variables for the preview chart.
        /// </summary>
        private void Init34()
        {
            this.chartHeader.Text = Resource.Guide_HeaderContent;
            this.chartXAxis.Text = Resource.Guide_AxialXContent;
            this.chartYAxis.Text = Resource.Guide_AxialYContent;

            // The cast assumes TimeUnitEnum's numeric values follow the order of the items Init12
            // adds to durationDanWei (Second, Minute, Hour, OneDay, OneMonth). Units without a
            // case add no suffix to the x-axis label.
            TimeUnitEnum timeUnit = (TimeUnitEnum)durationDanWei.SelectedIndex;
            switch (timeUnit)
            {
                case TimeUnitEnum.Day:
                    chartXAxis.Text += "(" + Resource.Guide_OneDay + ")";
                    break;

                case TimeUnitEnum.Hour:
                    chartXAxis.Text += "(" + Resource.Guide_Hour + ")";
                    break;

                case TimeUnitEnum.Month:
                    _reportGuidViewModel.UnitStr = Resource.Guide_OneMonth;
                    chartXAxis.Text += "(" + Resource.Guide_OneMonth + ")";
                    break;
            }
            // Reads the duration spinner directly. An empty spinner makes the nullable's Value
            // throw.
            _timeCount = (int)durationUpDown.Value.Value;
            // Each point is the text after the last dot of a selected variable: "VarRecord.Temp"
            // becomes "Temp". A name with no dot gives LastIndexOf -1, so Substring(0) keeps the
            // whole name.
            _points.Clear();
            foreach (var item in selectedVars.Items)
            {
                var index = item.ToString().LastIndexOf('.');
                _points.Add(item.ToString().Substring(index + 1));
            }
        }

        /// <summary>
        /// Fills the page-1 combo boxes, seeds ReportParam with defaults and shows page 1. The
        /// combo-box item order defines the index-to-enum casts in ok_Click, Init34 and the chart
        /// helpers, so reordering items changes those meanings.
        /// </summary>
        private void Init12()
        {
            //tab1
            reportType.Items.Add(Resource.Guide_Class);
            reportType.Items.Add(Resource.Guide_Day);
            reportType.Items.Add(Resource.Guide_Week);
            reportType.Items.Add(Resource.Guide_Month);
            reportType.Items.Add(Resource.Guide_Quarter);
            reportType.Items.Add(Resource.Guide_Year);

            valueType.Items.Add(Resource.Guide_SpurtValue);
            valueType.Items.Add(Resource.Guide_AverageValue);
            valueType.Items.Add(Resource.Guide_MaxValue);
            valueType.Items.Add(Resource.Guide_MinValue);
            valueType.Items.Add(Resource.Guide_BasicValue);
            // Defaults the value type to the second entry, which is the average value item.
            valueType.SelectedIndex = 1;

            durationDanWei.Items.Add(Resource.Guide_Second);
            durationDanWei.Items.Add(Resource.Guide_Minute);
            durationDanWei.Items.Add(Resource.Guide_Hour);
            durationDanWei.Items.Add(Resource.Guide_OneDay);
            durationDanWei.Items.Add(Resource.Guide_OneMonth);
            freqDanWei.Items.Add(Resource.Guide_Second);
            freqDanWei.Items.Add(Resource.Guide_Minute);
            freqDanWei.Items.Add(Resource.Guide_Hour);
            freqDanWei.Items.Add(Resource.Guide_OneDay);
            freqDanWei.Items.Add(Resource.Guide_OneMonth);
            // Selected only after both unit combos have their items, because
            // reportType_SelectionChanged immediately sets durationDanWei and freqDanWei indices 2
            // to 4, which must already exist.
            reportType.SelectedIndex = 0;

            // Default size and texts, which ok_Click overwrites with the chart texts when the user
            // confirms.
            this.ReportParam = new ReportItem()
            {
                Size = new Size(500, 350),
                Header = "Header",
                XLabel = "X-Axis",
                YLabel = "Y-Axis"
            };

            // Starting table layout of 3 rows and 1 column. The row value also satisfies the
            // minimum that rowUpDown_ValueChanged enforces.
            this.rowUpDown.Value = 3;
            this.columnUpDown.Value = 1;

            CurrentPageIndex = 0;
        }

        #endregion Methods

        #region Report Param
        public ReportItem ReportParam { get; set; }

        #endregion

        #region Actions

        /// <summary>
        /// Copies every page's control values into ReportParam and closes the dialog with a true
        /// result. Setting DialogResult on a window shown with ShowDialog closes it.
        /// </summary>
        private void ok_Click(object sender, RoutedEventArgs e)
        {
            // The report type enum is offset by one from the combo index: index 0 (shift/class)
            // maps to enum value 1. timePicker_ValueChanged uses the same +1 offset.
            this.ReportParam.ReportType = (ReportTypeEnum)this.reportType.SelectedIndex + 1;
            this.ReportParam.ValueType = (ValueTypeEnum)this.valueType.SelectedIndex;
            // Falls back to the current time when the picker is empty.
            this.ReportParam.StartTime = this.timePicker.Value ?? DateTime.Now;
            this.ReportParam.TimeUnit = (TimeUnitEnum)this.durationDanWei.SelectedIndex;
            // Convert.ToInt32 on an empty nullable yields 0 rather than throwing.
            this.ReportParam.TimeCount = Convert.ToInt32(this.durationUpDown.Value);
            // rowUpDown cannot stay empty, because its ValueChanged handler turns null (converted
            // to 0) into 3. An empty columnUpDown would make Value throw here.
            this.ReportParam.RowIndex = this.rowUpDown.Value.Value;
            this.ReportParam.ColumnIndex = this.columnUpDown.Value.Value;

            // Built fresh on each confirm, in the fixed order Average, Sum, Max, Min, holding only
            // the checked methods. Nothing checked gives an empty list, not null.
            this.ReportParam.RowStatistic = new List<StatisticalMethodEnum>();
            if (this.rowAverage.IsChecked.Value)
            {
                this.ReportParam.RowStatistic.Add(StatisticalMethodEnum.Average);
            }
            if (this.rowSum.IsChecked.Value)
            {
                this.ReportParam.RowStatistic.Add(StatisticalMethodEnum.Sum);
            }
            if (this.rowMax.IsChecked.Value)
            {
                this.ReportParam.RowStatistic.Add(StatisticalMethodEnum.Max);
            }
            if (this.rowMin.IsChecked.Value)
            {
                this.ReportParam.RowStatistic.Add(StatisticalMethodEnum.Min);
            }
            //column Statistic
            this.ReportParam.ColumnStatistic = new List<StatisticalMethodEnum>();
            if (this.columnAverage.IsChecked.Value)
            {
                this.ReportParam.ColumnStatistic.Add(StatisticalMethodEnum.Average);
            }
            if (this.columnSum.IsChecked.Value)
            {
                this.ReportParam.ColumnStatistic.Add(StatisticalMethodEnum.Sum);
            }
            if (this.columnMax.IsChecked.Value)
            {
                this.ReportParam.ColumnStatistic.Add(StatisticalMethodEnum.Max);
            }
            if (this.columnMin.IsChecked.Value)
            {
                this.ReportParam.ColumnStatistic.Add(StatisticalMethodEnum.Min);
            }
            //Var

            if (this.ReportParam.VariablePaths == null)
            {
                // The existing list is reused and refilled so its order matches selectedVars as
                // arranged with the move buttons.
                this.ReportParam.VariablePaths = new List<string>();
            }

            this.ReportParam.VariablePaths.Clear();
            foreach (var item in this.selectedVars.Items)
            {
                this.ReportParam.VariablePaths.Add(item.ToString());
            }

            // Stores the type last chosen by the type list or a sub-list, even if page 4 was never
            // opened.
            this.ReportParam.ChartType = _seriesType;

            // A comma in the header or either axis text shows an alert and keeps the window open.
            // Fields assigned above are already written to ReportParam at this point; only the
            // three texts and the dialog result wait on this check.
            if (chartHeader.Text.Contains(',')
               || chartXAxis.Text.Contains(',')
               || chartYAxis.Text.Contains(','))
            {
              MessageBox.Show(Resource.Guide_ContentCheckAlert);
                return;
            }

            this.ReportParam.Header = chartHeader.Text;
            this.ReportParam.XLabel = chartXAxis.Text;
            this.ReportParam.YLabel = chartYAxis.Text;

            this.DialogResult = true;
        }

        /// <summary>
        /// Sets a false result so the caller can tell cancel from confirm.
        /// </summary>
        private void cancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        /// <summary>
        /// Applies the preset for the chosen report type. Every case except the first disables all
        /// duration and frequency inputs. The format is reset to full date-time first, so only the
        /// month case ends up showing a date-only picker.
        /// </summary>
        private void reportType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            timePicker.Format = Xceed.Wpf.Toolkit.DateTimeFormat.FullDateTime;
            switch (this.reportType.SelectedIndex)
            {
                // Shift: 8 hours (unit index 2) starting at 08:00 today. It is the only preset
                // whose duration count stays editable.
                case 0:
                    this.durationUpDown.Value = 8;
                    this.durationUpDown.IsEnabled = true;

                    this.durationDanWei.SelectedIndex = 2;
                    this.durationDanWei.IsEnabled = false;

                    this.freqUpDown.Value = 1;
                    this.freqUpDown.IsEnabled = false;

                    this.freqDanWei.SelectedIndex = 2;
                    this.freqDanWei.IsEnabled = false;

                    this.timePicker.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 8, 0, 0);
                    break;
                // Day: 24 hourly steps starting exactly one day before now.
                case 1:
                    this.durationUpDown.Value = 24;
                    this.durationUpDown.IsEnabled = false;

                    this.durationDanWei.SelectedIndex = 2;
                    this.durationDanWei.IsEnabled = false;

                    this.freqUpDown.Value = 1;
                    this.freqUpDown.IsEnabled = false;

                    this.freqDanWei.SelectedIndex = 2;
                    this.freqDanWei.IsEnabled = false;

                    this.timePicker.Value = DateTime.Now.AddDays(-1);
                    break;
                // Week: 7 daily steps (unit index 3) starting seven days before now.
                case 2:
                    this.durationUpDown.Value = 7;
                    this.durationUpDown.IsEnabled = false;

                    this.durationDanWei.SelectedIndex = 3;
                    this.durationDanWei.IsEnabled = false;

                    this.freqUpDown.Value = 1;
                    this.freqUpDown.IsEnabled = false;

                    this.freqDanWei.SelectedIndex = 3;
                    this.freqDanWei.IsEnabled = false;

                    this.timePicker.Value = DateTime.Now.AddDays(-7);
                    break;
                // Month: the start is last month's date at midnight, because the round trip
                // through the "yyyy-MM-dd" string drops the time. The duration is that month's day
                // count, so a current date in March gives February's 28 or 29.
                case 3:
                    timePicker.Format = Xceed.Wpf.Toolkit.DateTimeFormat.Year_Month_Day;
                    DateTime lastMonth = DateTime.Now.AddMonths(-1);
                    // Setting the picker here also raises timePicker_ValueChanged, which computes
                    // the same day count before the next line sets it again.
                    this.timePicker.Value = DateTime.Parse(lastMonth.ToString("yyyy-MM-dd"));
                    this.durationUpDown.Value = DateTime.DaysInMonth(lastMonth.Year, lastMonth.Month);
                    this.durationUpDown.IsEnabled = false;

                    this.durationDanWei.SelectedIndex = 3;
                    this.durationDanWei.IsEnabled = false;

                    this.freqUpDown.Value = 1;
                    this.freqUpDown.IsEnabled = false;

                    this.freqDanWei.SelectedIndex = 3;
                    this.freqDanWei.IsEnabled = false;
                    break;
                // Quarter: 3 monthly steps (unit index 4) starting three months before now.
                case 4:
                    this.durationUpDown.Value = 3;
                    this.durationUpDown.IsEnabled = false;

                    this.durationDanWei.SelectedIndex = 4;
                    this.durationDanWei.IsEnabled = false;

                    this.freqUpDown.Value = 1;
                    this.freqUpDown.IsEnabled = false;

                    this.freqDanWei.SelectedIndex = 4;
                    this.freqDanWei.IsEnabled = false;

                    this.timePicker.Value = DateTime.Now.AddMonths(-3);
                    break;
                // Year: 12 monthly steps starting one year before now.
                case 5:
                    this.durationUpDown.Value = 12;
                    this.durationUpDown.IsEnabled = false;

                    this.durationDanWei.SelectedIndex = 4;
                    this.durationDanWei.IsEnabled = false;

                    this.freqUpDown.Value = 1;
                    this.freqUpDown.IsEnabled = false;

                    this.freqDanWei.SelectedIndex = 4;
                    this.freqDanWei.IsEnabled = false;

                    this.timePicker.Value = DateTime.Now.AddYears(-1);
                    break;
            }
        }

        /// <summary>
        /// The setter ignores a value above 3, and nextBtn is disabled on the last page.
        /// </summary>
        private void Next_Click(object sender, RoutedEventArgs e)
        {
            this.CurrentPageIndex++;
        }

        private void Previous_Click(object sender, RoutedEventArgs e)
        {
            this.CurrentPageIndex--;
        }

        /// <summary>
        /// Keeps at least 3 rows. An empty spinner converts to 0 and is also replaced by 3.
        /// </summary>
        private void rowUpDown_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (Convert.ToInt32(e.NewValue) < 3)
            {
                this.rowUpDown.Value = 3;
            }
        }

        #region Tab2

        /// <summary>
        /// Builds a dotted name from the item's ScriptHeader, prefixed only with the root's
        /// ScriptHeader. Intermediate ancestors are skipped, so a group variable "A.B" becomes
        /// "HistRecord.A.B".
        /// </summary>
        private string GetVariableFullName(ItemTreeData item)
        {
            string str = item.ScriptHeader;
            ItemTreeData ctg = item.itemParent;
            while (ctg != null)
            {
                if (ctg.itemParent == null)
                {
                    str = ctg.ScriptHeader + "." + str;
                }
                ctg = ctg.itemParent;
            }

            return str;
        }

        /// <summary>
        /// Returns the names to add for a tree node: its direct children's ScriptHeaders if it has
        /// any, otherwise its own. The HistRecord root yields an empty list, so it contributes
        /// nothing, and only one level of children is collected.
        /// </summary>
        private List<string> GetVariablePath(ItemTreeData item)
        {
            List<string> list = new List<string>();

            if (item.ScriptHeader == "HistRecord")
            {
                return list;
            }

            if (item.Children.Count > 0)
            {
                foreach (var child in item.Children)
                {
                    list.Add(child.ScriptHeader);
                }
            }
            else
            {
                list.Add(item.ScriptHeader);
            }

            return list;
        }

        /// <summary>
        /// Rebuilds the two-root variable tree. The VarRecord root holds one leaf per history data
        /// variable, named "VarRecord.&lt;HistoryName&gt;". The HistRecord root holds one node per
        /// variable group, each with one leaf per variable carrying that variable's full name. A
        /// single counter gives every node after the VarRecord root a distinct itemId.
        /// </summary>
        private void InitItemTreeDataList()
        {
            _reportGuidViewModel.ItemTreeDataList.Clear();
    
            // The VarRecord root has id -1, so its children start at 0.
            var varRecord = new ItemTreeData()
            {
                itemId = -1,
                NameHeader = Resource.Guide_HistoryVarRecord,
                ScriptHeader = "VarRecord",
                itemStep = -1,
                itemParent = null,
                IsExpanded = true,
                IsSelected = false,
            };
            int id = 0;
            foreach (var his in _control.GetNewHistoryDataVars())
            {
                // A leaf whose ScriptHeader always starts with "VarRecord.", which is exactly ten
                // characters. The Substring(10) calls elsewhere rely on this to recover the
                // history name.
                var item = new ItemTreeData()
                {
                    itemId = id++,
                    NameHeader = his.HistoryName,
                    ScriptHeader = varRecord.ScriptHeader + "." + his.HistoryName,
                    itemStep = 0,
                    itemParent = varRecord,
                    IsExpanded = false,
                    IsSelected = false,
                };

                varRecord.Children.Add(item);
            }

            _reportGuidViewModel.ItemTreeDataList.Add(varRecord);

            // The HistRecord root takes the next counter value after the last VarRecord child.
            var histRecord = new ItemTreeData()
            {
                itemId = id++,
                NameHeader = Resource.Guide_HistoryGroupRecord,
                ScriptHeader = "HistRecord",
                itemStep = -1,
                itemParent = null,
                IsExpanded = true,
                IsSelected = false,
            };
            foreach (var his in _control.GetHistoryVariableGroups())
            {
                // Group nodes get the prefix "HistRecord.", which is why
                // treeView_MouseDoubleClick, checking for a parent named exactly "HistRecord", can
                // tell them from their own variables.
                var item = new ItemTreeData()
                {
                    itemId = id++,
                    NameHeader = his.GroupName,
                    ScriptHeader = "HistRecord." + his.GroupName,
                    itemStep = 0,
                    itemParent = histRecord,
                    IsExpanded = false,
                    IsSelected = false,
                };
                foreach (var subitem in his.HistoryVariableList)
                {
                    // The display name is the part after the last dot, so "Area.Tank.Level" shows
                    // as "Level". A name with no dot shows in full.
                    var index = subitem.VariableName.LastIndexOf('.');
                    item.Children.Add(new ItemTreeData()
                    {
                        itemId = id++,
                        NameHeader = subitem.VariableName.Substring(index + 1),
                        ScriptHeader = subitem.VariableName,
                        itemStep = 1,
                        itemParent = item,
                        IsExpanded = false,
                        IsSelected = false,
                    });
                }

                histRecord.Children.Add(item);
            }

            _reportGuidViewModel.ItemTreeDataList.Add(histRecord);
        }

        /// <summary>
        /// Adds the chosen leaf to selectedVars, but only if it fits the variables already there.
        /// Nodes with children are ignored here; selectAll_Click handles them.
        /// </summary>
        private void select_Click(object sender, RoutedEventArgs e)
        {
            if (treeView.SelectedItem == null)
            {
                return;
            }

            ItemTreeData item = (ItemTreeData)treeView.SelectedItem;
            if (item.Children.Count > 0)
            {
                return;
            }

            List<string> list = GetVariablePath(item);
            // With nothing selected yet, any leaf is accepted. Otherwise, the new name must start
            // with everything before the last dot of the first selected name. For example, a first
            // entry of "VarRecord.Temp" gives the prefix "VarRecord".
            if (this.selectedVars.Items.Count > 0
                && list.Count > 0)
            {
                string pathFirst = this.selectedVars.Items[0].ToString();
                int index = pathFirst.LastIndexOf('.');
                string firstPrefix = pathFirst.Substring(0, index);

                if (!list[0].StartsWith(firstPrefix))
                {
                    return;
                }

                //历史变量：需要判断后缀
                if (pathFirst.StartsWith("VarRecord"))
                {
                    // For VarRecord entries, both calls pass the bare history name, one cut after
                    // the last dot and one after the ten-character "VarRecord." prefix. The new
                    // variable is refused unless its count from _control matches the first
                    // variable's.
                    int firstSelectedCount = _control.GetHistorySelectedVariables(pathFirst.Substring(index + 1));
                    int newSelectedCount = _control.GetHistorySelectedVariables(list[0].Substring(10));
                    if (firstSelectedCount != newSelectedCount)
                    {
                        return;
                    }
                }
            }

            //去重
            foreach (var varItem in list)
            {
                // Skips names already in the list, which keeps selectedVars free of duplicates.
                // upTop_Click's remove-by-value relies on this.
                if (!this.selectedVars.Items.Contains(varItem))
                {
                    this.selectedVars.Items.Add(varItem);
                }             
            }
         }

        /// <summary>
        /// Marks search matches in the tree by splitting each node's itemName into NameHeader,
        /// SearchStr and NameTail around the first occurrence of name. It walks three levels:
        /// roots, their children, and grandchildren. For itemName "TankLevel" and name "Level", the
        /// split is "Tank", "Level" and "". A non-matching node, or any node when name is empty,
        /// gets its full name as NameHeader and empty search and tail parts.
        /// </summary>
        private void GetTreeDataByName(string name)
        {
            int len = name.Length;
            for (int i = 0; i < _reportGuidViewModel.ItemTreeDataList.Count; ++i)
            {
                var ctg = _reportGuidViewModel.ItemTreeDataList[i];
                string str = ctg.itemName;
                // string.IndexOf(string) uses a culture-sensitive, case-sensitive comparison.
                int ret = str.IndexOf(name);
                if (len > 0 && ret >= 0)
                {
                    ctg.NameHeader = str.Substring(0, ret);
                    ctg.SearchStr = name;
                    ctg.NameTail = str.Substring(ret + len);
                }
                else
                {
                    ctg.NameHeader = str;
                    ctg.SearchStr = "";
                    ctg.NameTail = "";
                }
                foreach (var item in ctg.Children)
                {
                    string str0 = item.itemName;
                    int ret0 = str0.IndexOf(name);
                    if (len > 0 && ret0 >= 0)
                    {
                        // A matching child expands its parent so the match is visible. Expansion
                        // is never undone here, so nodes opened by an earlier search stay open.
                        if (!ctg.IsExpanded)
                        {
                            ctg.IsExpanded = true;
                        }
                        item.NameHeader = str0.Substring(0, ret0);
                        item.SearchStr = name;
                        item.NameTail = str0.Substring(ret0 + len);
                    }
                    else
                    {
                        item.NameHeader = str0;
                        item.SearchStr = "";
                        item.NameTail = "";
                    }
                    //二级菜单
                    foreach (var subItem in item.Children)
                    {
                        string str1 = subItem.itemName;
                        int ret1 = str1.IndexOf(name);
                        if (len > 0 && ret1 >= 0)
                        {
                            if (!item.IsExpanded)
                            {
                                item.IsExpanded = true;
                            }
                            subItem.NameHeader = str1.Substring(0, ret1);
                            subItem.SearchStr = name;
                            subItem.NameTail = str1.Substring(ret1 + len);
                        }
                        else
                        {
                            subItem.NameHeader = str1;
                            subItem.SearchStr = "";
                            subItem.NameTail = "";
                        }                     
                    }
                }            
            }
        }

        private void searchBtn_Click(object sender, RoutedEventArgs e)
        {
            GetTreeDataByName(searchContent.Text);
        }

        /// <summary>
        /// The selected items are copied into an array first, because each removal from Items also
        /// changes SelectedItems, which would break enumerating it directly. The string array
        /// requires every entry to be a string, which holds because only strings are ever added.
        /// </summary>
        private void delete_Click(object sender, RoutedEventArgs e)
        {
            string[] temp = new string[this.selectedVars.SelectedItems.Count];
            this.selectedVars.SelectedItems.CopyTo(temp, 0);
            foreach (var item in temp)
            {
                this.selectedVars.Items.Remove(item);
            }
        }

        /// <summary>
        /// Adds all direct children of the chosen node, under the same prefix rule as select_Click.
        /// Leaves are ignored here. The HistRecord root gives an empty list, so selecting it adds
        /// nothing.
        /// </summary>
        private void selectAll_Click(object sender, RoutedEventArgs e)
        {
            if (treeView.SelectedItem == null)
            {
                return;
            }

            ItemTreeData item = (ItemTreeData)treeView.SelectedItem;
            // Leaf nodes are handled by select_Click, so this button does nothing for them.
            if (item.Children.Count == 0)
            {
                return;
            }

            List<string> list = GetVariablePath(item);
            // A value of -1 means no count filter. Groups under HistRecord return their variables'
            // full names, which never set referenceCount, so all of them are added.
            int referenceCount = -1;
            if (this.selectedVars.Items.Count > 0
                && list.Count > 0)
            {
                string pathFirst = this.selectedVars.Items[0].ToString();
                int index = pathFirst.LastIndexOf('.');
                string firstPrefix = pathFirst.Substring(0, index);

                if (!list[0].StartsWith(firstPrefix))
                {
                    return;
                }

                //历史变量：需要判断后缀
                if (list[0].StartsWith("VarRecord"))
                {
                    // With VarRecord entries already present, the first selected entry's count
                    // becomes the reference, using its name after the ten-character "VarRecord."
                    // prefix.
                    referenceCount = _control.GetHistorySelectedVariables(pathFirst.Substring(10));
                }
            }

            // With nothing selected yet, the first child's count becomes the reference. For
            // example, selecting the VarRecord root with an empty list adds only the history
            // variables whose count equals the first one's.
            if (referenceCount == -1 && list.Count > 0 && list[0].StartsWith("VarRecord"))
            {
                referenceCount = _control.GetHistorySelectedVariables(list[0].Substring(10));
            }

            //去重
            foreach (var varItem in list)
            {
                if (!this.selectedVars.Items.Contains(varItem))
                {
                    if (referenceCount == -1)
                    {
                         this.selectedVars.Items.Add(varItem);
                    }
                    else
                    {
                        // Each VarRecord candidate is added only when its count matches the
                        // reference. Names already present are skipped before this check.
                        int itemSelectedCount = _control.GetHistorySelectedVariables(varItem.Substring(10));
                        if (referenceCount == itemSelectedCount)
                        {
                            this.selectedVars.Items.Add(varItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Empties the whole selection, so the next pick is free of any prefix or count
        /// restriction.
        /// </summary>
        private void deleteAll_Click(object sender, RoutedEventArgs e)
        {
            selectedVars.Items.Clear();
        }

        /// <summary>
        /// Moves the selected variable to the top. Removing by value is exact here because
        /// selectedVars never holds duplicates.
        /// </summary>
        private void upTop_Click(object sender, RoutedEventArgs e)
        {
            int idx = this.selectedVars.SelectedIndex;
            int count = this.selectedVars.Items.Count;

            if (idx == -1)
            {
                return;
            }

            if (count < 2)
            {
                return;
            }

            string str = this.selectedVars.Items[idx].ToString();
            this.selectedVars.Items.Remove(str);
            this.selectedVars.Items.Insert(0, str);
            // Focus plus the new SelectedIndex keep the moved entry highlighted so the user can
            // keep moving it.
            this.selectedVars.Focus();
            this.selectedVars.SelectedIndex = 0;
        }

        /// <summary>
        /// Swaps the selected entry with the one above it. The first entry and an empty selection
        /// are left alone.
        /// </summary>
        private void up1_Click(object sender, RoutedEventArgs e)
        {
            int idx = this.selectedVars.SelectedIndex;

            if (idx == -1)
            {
                return;
            }

            if (idx == 0)
            {
                return;
            }

            object obj = this.selectedVars.Items[idx];
            this.selectedVars.Items.RemoveAt(idx);
            this.selectedVars.Items.Insert(idx - 1, obj);
            this.selectedVars.Focus();
            this.selectedVars.SelectedIndex = idx - 1;
        }

        /// <summary>
        /// Swaps the selected entry with the one below it. The last entry and an empty selection
        /// are left alone.
        /// </summary>
        private void down1_Click(object sender, RoutedEventArgs e)
        {
            int idx = this.selectedVars.SelectedIndex;

            if (idx == -1)
            {
                return;
            }

            if ((this.selectedVars.Items.Count - 1) == idx)
            {
                return;
            }

            object obj = this.selectedVars.Items[idx];
            this.selectedVars.Items.RemoveAt(idx);
            this.selectedVars.Items.Insert(idx + 1, obj);
            this.selectedVars.Focus();
            this.selectedVars.SelectedIndex = idx + 1;
        }

        /// <summary>
        /// Moves the selected entry to the end. It needs at least two entries and an entry that is
        /// not already last.
        /// </summary>
        private void downBottom_Click(object sender, RoutedEventArgs e)
        {
            int idx = this.selectedVars.SelectedIndex;
            int count = this.selectedVars.Items.Count;

            if (idx == -1)
            {
                return;
            }

            if (count < 2)
            {
                return;
            }

            if ((count - 1) == idx)
            {
                return;
            }

            object obj = this.selectedVars.Items[idx];
            this.selectedVars.Items.RemoveAt(idx);
            // After RemoveAt the list holds count-1 items, so inserting at count-1 appends: with 4
            // items and index 1 selected, the entry is removed, leaving 3, and inserted at index
            // 3.
            this.selectedVars.Items.Insert(count - 1, obj);
            this.selectedVars.Focus();
            this.selectedVars.SelectedIndex = count - 1;
        }

        #endregion Tab2

        #region Tab3
        /// <summary>
        /// Replaces the chart's series with ones built from _seriesModelDic for the current
        /// _seriesType. Every type except pie adds one series per point, labelled with the point
        /// name. A type with no case leaves the chart empty.
        /// </summary>
        private void UpdateChart()
        {
            chart.Series.Clear();

            switch (_seriesType)
            {
                case SeriesTypeEnum.Column:
                    {
                        foreach(var p in _points)
                        {
                            ColumnSeries columnSeries = new ColumnSeries();
                            columnSeries.LegendIcon = ChartLegendIcon.SeriesType;
                            columnSeries.Label = p;
                            // Binds to SeriesModel's Brand (time label) and Value properties by
                            // name, so renaming those properties silently breaks the chart.
                            columnSeries.XBindingPath = "Brand";
                            columnSeries.YBindingPath = "Value";
                            // Throws KeyNotFoundException if a point is missing from the
                            // dictionary, so UpdateModelDic must have run after the latest Init34.
                            columnSeries.ItemsSource = _seriesModelDic[p];
                            chart.Series.Add(columnSeries);
                        }
                        
                        break;
                    }
                case SeriesTypeEnum.StackColumn:
                    {
                        foreach (var p in _points)
                        {
                            StackingColumnSeries stackingColumnSeries = new StackingColumnSeries();
                            stackingColumnSeries.LegendIcon = ChartLegendIcon.SeriesType;
                            stackingColumnSeries.Label = p;
                            stackingColumnSeries.XBindingPath = "Brand";
                            stackingColumnSeries.YBindingPath = "Value";
                            stackingColumnSeries.ItemsSource = _seriesModelDic[p];
                            chart.Series.Add(stackingColumnSeries);
                        }
                        break;
                    }
                case SeriesTypeEnum.StackColumn100:
                    {
                        foreach (var p in _points)
                        {
                            StackingColumn100Series stackingColumn100Series = new StackingColumn100Series();
                            stackingColumn100Series.LegendIcon = ChartLegendIcon.SeriesType;
                            stackingColumn100Series.Label = p;
                            stackingColumn100Series.XBindingPath = "Brand";
                            stackingColumn100Series.YBindingPath = "Value";
                            stackingColumn100Series.ItemsSource = _seriesModelDic[p];
                            chart.Series.Add(stackingColumn100Series);
                        }
                        break;
                    }
                case SeriesTypeEnum.Bar:
                    {
                        foreach (var p in _points)
                        {
                            BarSeries barSeries = new BarSeries();
                            barSeries.LegendIcon = ChartLegendIcon.SeriesType;
                            barSeries.Label = p;
                            barSeries.XBindingPath = "Brand";
                            barSeries.YBindingPath = "Value";
                            barSeries.ItemsSource = _seriesModelDic[p];
                            chart.Series.Add(barSeries);
                        }
                        break;
                    }
                case SeriesTypeEnum.StackBar:
                    {
                        foreach (var p in _points)
                        {
                            StackingBarSeries stackingBarSeries = new StackingBarSeries();
                            stackingBarSeries.LegendIcon = ChartLegendIcon.SeriesType;
                            stackingBarSeries.Label = p;
                            stackingBarSeries.XBindingPath = "Brand";
                            stackingBarSeries.YBindingPath = "Value";
                            stackingBarSeries.ItemsSource = _seriesModelDic[p];
                            chart.Series.Add(stackingBarSeries);
                        }
                        break;
                    }
                case SeriesTypeEnum.StackBar100:
                    {
                        foreach (var p in _points)
                        {
                            StackingBar100Series stackingBar100Series = new StackingBar100Series();
                            stackingBar100Series.LegendIcon = ChartLegendIcon.SeriesType;
                            stackingBar100Series.Label = p;
                            stackingBar100Series.XBindingPath = "Brand";
                            stackingBar100Series.YBindingPath = "Value";
                            stackingBar100Series.ItemsSource = _seriesModelDic[p];
                            chart.Series.Add(stackingBar100Series);
                        }
                        break;
                    }
                case SeriesTypeEnum.Line:
                    {
                        foreach (var p in _points)
                        {
                            LineSeries lineSeries = new LineSeries();
                            lineSeries.LegendIcon = ChartLegendIcon.SeriesType;
                            lineSeries.Label = p;
                            lineSeries.XBindingPath = "Brand";
                            lineSeries.YBindingPath = "Value";
                            lineSeries.ItemsSource = _seriesModelDic[p];
                            chart.Series.Add(lineSeries);
                        }
                        break;
                    }
                case SeriesTypeEnum.Spline:
                    {
                        foreach (var p in _points)
                        {
                            SplineSeries splineSeries = new SplineSeries();
                            splineSeries.LegendIcon = ChartLegendIcon.SeriesType;
                            splineSeries.Label = p;
                            splineSeries.XBindingPath = "Brand";
                            splineSeries.YBindingPath = "Value";
                            splineSeries.ItemsSource = _seriesModelDic[p];
                            chart.Series.Add(splineSeries);
                        }
                        break;
                    }
                case SeriesTypeEnum.Pie:
                    {
                        // Pie collapses each point to one slice holding the sum of its values. A
                        // point with values 10, 20 and 30 gives a slice of 60. The slice order
                        // follows the dictionary's enumeration.
                        List<SeriesModel> inerSeriesModels = new List<SeriesModel>();
                        foreach (var item in _seriesModelDic)
                        {
                            double count = 0.0;
                            for (int i = 0; i < item.Value.Count; ++i)
                            {
                                count += item.Value[i].Value;
                            }
                            inerSeriesModels.Add(new SeriesModel { Brand = item.Key, Value = count });
                        }
                        PieSeries pieSeries = new PieSeries();
                        pieSeries.LegendIcon = ChartLegendIcon.SeriesType;
                        pieSeries.XBindingPath = "Brand";
                        pieSeries.YBindingPath = "Value";
                        pieSeries.ItemsSource = inerSeriesModels;
                        chart.Series.Add(pieSeries);

                        break;
                    }
                case SeriesTypeEnum.Area:
                    {
                        foreach (var p in _points)
                        {
                            AreaSeries areaSeries = new AreaSeries();
                            areaSeries.LegendIcon = ChartLegendIcon.SeriesType;
                            areaSeries.Label = p;
                            areaSeries.XBindingPath = "Brand";
                            areaSeries.YBindingPath = "Value";
                            areaSeries.ItemsSource = _seriesModelDic[p];
                            chart.Series.Add(areaSeries);
                        }
                        break;
                    }
                case SeriesTypeEnum.Area100:
                    {
                        foreach (var p in _points)
                        {
                            StackingArea100Series stackingArea100Series = new StackingArea100Series();
                            stackingArea100Series.LegendIcon = ChartLegendIcon.SeriesType;
                            stackingArea100Series.Label = p;
                            stackingArea100Series.XBindingPath = "Brand";
                            stackingArea100Series.YBindingPath = "Value";
                            stackingArea100Series.ItemsSource = _seriesModelDic[p];
                            chart.Series.Add(stackingArea100Series);
                        }
                        break;
                    }
                case SeriesTypeEnum.Scatter:
                    {
                        foreach (var p in _points)
                        {
                            ScatterSeries scatterSeries = new ScatterSeries();
                            scatterSeries.LegendIcon = ChartLegendIcon.SeriesType;
                            scatterSeries.Label = p;
                            scatterSeries.XBindingPath = "Brand";
                            scatterSeries.YBindingPath = "Value";
                            scatterSeries.ItemsSource = _seriesModelDic[p];
                            chart.Series.Add(scatterSeries);
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Chooses the chart family, sets its base type and shows only that family's sub-list. The
        /// sub-list's own handler can then refine the type, for example to a stacked column.
        /// </summary>
        private void typeListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Guards against the handler running before these named controls exist, as can happen
            // while InitializeComponent is still loading the XAML.
            if (columnLV == null || barLV == null || lineLV == null)
            {
                return;
            }

            switch (typeListView.SelectedIndex)
            {
                case 0:
                    {
                        _seriesType = SeriesTypeEnum.Column;
                        saysomething.Text = Resource.Guide_ColumnChart;
                        columnLV.Visibility = System.Windows.Visibility.Visible;
                        barLV.Visibility = System.Windows.Visibility.Collapsed;
                        lineLV.Visibility = System.Windows.Visibility.Collapsed;
                        pieLV.Visibility = System.Windows.Visibility.Collapsed;
                        areaLV.Visibility = System.Windows.Visibility.Collapsed;
                        scatterLV.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                    }
                case 1:
                    {
                        _seriesType = SeriesTypeEnum.Bar;
                        saysomething.Text = Resource.Guide_BarChart;

                        columnLV.Visibility = System.Windows.Visibility.Collapsed;
                        barLV.Visibility = System.Windows.Visibility.Visible;
                        lineLV.Visibility = System.Windows.Visibility.Collapsed;
                        pieLV.Visibility = System.Windows.Visibility.Collapsed;
                        areaLV.Visibility = System.Windows.Visibility.Collapsed;
                        scatterLV.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                    }
                case 2:
                    {
                        _seriesType = SeriesTypeEnum.Line;
                        saysomething.Text = Resource.Guide_LineChart;
                        columnLV.Visibility = System.Windows.Visibility.Collapsed;
                        barLV.Visibility = System.Windows.Visibility.Collapsed;
                        lineLV.Visibility = System.Windows.Visibility.Visible;
                        pieLV.Visibility = System.Windows.Visibility.Collapsed;
                        areaLV.Visibility = System.Windows.Visibility.Collapsed;
                        scatterLV.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                    }
                case 3:
                    {
                        _seriesType = SeriesTypeEnum.Pie;
                        saysomething.Text = Resource.Guide_PieChart;
                        columnLV.Visibility = System.Windows.Visibility.Collapsed;
                        barLV.Visibility = System.Windows.Visibility.Collapsed;
                        lineLV.Visibility = System.Windows.Visibility.Collapsed;
                        pieLV.Visibility = System.Windows.Visibility.Visible;
                        areaLV.Visibility = System.Windows.Visibility.Collapsed;
                        scatterLV.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                    }
                case 4:
                    {
                        _seriesType = SeriesTypeEnum.Area;
                        saysomething.Text = Resource.Guide_AreaChart;
                        columnLV.Visibility = System.Windows.Visibility.Collapsed;
                        barLV.Visibility = System.Windows.Visibility.Collapsed;
                        lineLV.Visibility = System.Windows.Visibility.Collapsed;
                        pieLV.Visibility = System.Windows.Visibility.Collapsed;
                        areaLV.Visibility = System.Windows.Visibility.Visible;
                        scatterLV.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                    }
                case 5:
                    {
                        _seriesType = SeriesTypeEnum.Scatter;
                        saysomething.Text = Resource.Guide_ScatterChart;
                        columnLV.Visibility = System.Windows.Visibility.Collapsed;
                        barLV.Visibility = System.Windows.Visibility.Collapsed;
                        lineLV.Visibility = System.Windows.Visibility.Collapsed;
                        pieLV.Visibility = System.Windows.Visibility.Collapsed;
                        areaLV.Visibility = System.Windows.Visibility.Collapsed;
                        scatterLV.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                // An index outside 0 to 5 leaves the type and the visible sub-list unchanged.
                default: return;
            }
        }

        /// <summary>
        /// Gives the x-axis label for step time counted from the picker's start. Hour steps show
        /// "H:00", so a 22:00 start at step 3 shows "1:00". Day steps show "month-day", and month
        /// steps show "year-month". Second and minute units return an empty label. An empty picker
        /// makes Value throw.
        /// </summary>
        private string GetAxialXLabelBy(int time)
        {
            string str = string.Empty;
            DateTime startTime = this.timePicker.Value.Value;
            TimeUnitEnum timeUnit = (TimeUnitEnum)this.durationDanWei.SelectedIndex;
            switch (timeUnit)
            {
                case TimeUnitEnum.Day:
                    DateTime t1 = startTime.AddDays(time);
                    str = t1.Month.ToString() + "-" + t1.Day.ToString();
                    break;
                case TimeUnitEnum.Hour:
                    DateTime t2 = startTime.AddHours(time);
                    str = t2.Hour.ToString() + ":00";
                    break;
                case TimeUnitEnum.Month:
                    DateTime t3 = startTime.AddMonths(time);
                    str = t3.Year.ToString() + "-" + t3.Month.ToString();
                    break;
            }

            return str;
        }

        /// <summary>
        /// Reports whether the range of _timeCount steps from the start crosses a boundary of the
        /// next larger unit. With hours, a 20:00 start and 8 steps end at 04:00 on the next day, so
        /// it returns true. Only the day-of-month, month or year numbers are compared.
        /// </summary>
        private bool CheckIfNeedParentName()
        {
            DateTime startTime = this.timePicker.Value.Value;

            TimeUnitEnum timeUnit = (TimeUnitEnum)this.durationDanWei.SelectedIndex;
            switch (timeUnit)
            {
                case TimeUnitEnum.Day:
                    {
                        if (startTime.Month != startTime.AddDays(_timeCount).Month)
                        {
                            return true;
                        }
                        break;
                    }
                case TimeUnitEnum.Hour:
                    {
                        if (startTime.Day != startTime.AddHours(_timeCount).Day)
                        {
                            return true;
                        }
                        break;
                    }
                case TimeUnitEnum.Month:
                    {
                        if (startTime.Year != startTime.AddMonths(_timeCount).Year)
                        {
                            return true;
                        }
                        break;
                    }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the preview data: for each point, _timeCount entries labelled by
        /// GetAxialXLabelBy, each with a random value. With hourly steps, 8 steps and an 08:00
        /// start, every point gets labels "8:00" through "15:00".
        /// </summary>
        private void UpdateModelDic()
        {
            _seriesModelDic.Clear();

            // A single Random instance for the whole build gives varied values across points.
            // Every rebuild draws new numbers.
            Random ra = new Random();
            foreach (var p in _points)
            {
                var brandList = new List<SeriesModel>();
                for (int i = 0; i < _timeCount; i++)
                {
                    string axialXTime = GetAxialXLabelBy(i);
                    // Random.Next(0, 100) excludes the upper bound, so values run from 0 to 99.
                    brandList.Add(new SeriesModel() { Brand = axialXTime, Value = ra.Next(0, 100) });
                }

                // Dictionary.Add throws on a repeated key, so the entries of _points must be
                // distinct.
                _seriesModelDic.Add(p, brandList);
            }
        }
        #endregion

        #region Tab4
        /// <summary>
        /// Redraws with freshly generated random data whenever this selection changes.
        /// </summary>
        private void time_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateModelDic();
            UpdateChart();
        }

        /// <summary>
        /// Picks the column subtype: plain, stacked or stacked to 100 percent. Other indices,
        /// including -1 when nothing is selected, keep the current type.
        /// </summary>
        private void columnLV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (columnLV.SelectedIndex)
            {
                case 0:
                    {
                        _seriesType = SeriesTypeEnum.Column;
                        saysomething.Text = Resource.Guide_ColumnChart;
                        break;
                    }
                case 1:
                    {
                        _seriesType = SeriesTypeEnum.StackColumn;
                        saysomething.Text = Resource.Guide_StackColumn;
                        break;
                    }
                case 2:
                    {
                        _seriesType = SeriesTypeEnum.StackColumn100;
                        saysomething.Text = Resource.Guide_StackColumn100;
                        break;
                    }
                default:
                    return;
            }
        }

        /// <summary>
        /// Picks the bar subtype, mirroring columnLV: plain, stacked or stacked to 100 percent.
        /// </summary>
        private void barLV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (barLV.SelectedIndex)
            {
                case 0:
                    {
                        _seriesType = SeriesTypeEnum.Bar;
                        saysomething.Text = Resource.Guide_BarChart;
                        break;
                    }
                case 1:
                    {
                        _seriesType = SeriesTypeEnum.StackBar;
                        saysomething.Text = Resource.Guide_StackBar;
                        break;
                    }
                case 2:
                    {
                        _seriesType = SeriesTypeEnum.StackBar100;
                        saysomething.Text = Resource.Guide_StackBar100;
                        break;
                    }
                default: return;
            }
        }

        /// <summary>
        /// Picks between straight-line and spline series.
        /// </summary>
        private void lineLV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (lineLV.SelectedIndex)
            {
                case 0:
                    {
                        _seriesType = SeriesTypeEnum.Line;
                        saysomething.Text = Resource.Guide_LineChart;
                        break;
                    }
                case 1:
                    {
                        _seriesType = SeriesTypeEnum.Spline;
                        saysomething.Text = Resource.Guide_Spline;
                        break;
                    }
                default:
                    return;
            }
        }

        /// <summary>
        /// Picks between area and 100 percent stacked area. Any other index falls through the
        /// switch and changes nothing.
        /// </summary>
        private void areaLV_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            switch (areaLV.SelectedIndex)
            {
                case 0:
                    {
                        _seriesType = SeriesTypeEnum.Area;
                        saysomething.Text = Resource.Guide_AreaChart;
                        break;
                    }
                case 1:
                    {
                        _seriesType = SeriesTypeEnum.Area100;
                        saysomething.Text = Resource.Guide_Area100;
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// Returns the topmost ancestor, looking at most two levels up. This covers the three-level
        /// tree from InitItemTreeDataList: a group variable returns the HistRecord root. A deeper
        /// node would return its grandparent instead.
        /// </summary>
        private ItemTreeData GetRootItem(ItemTreeData item)
        {
            if (item.itemParent == null)
            {
                return item;
            }

            ItemTreeData parent = item.itemParent;
            if (parent.itemParent == null)
            {
                return parent;
            }

            return parent.itemParent;
        }

        /// <summary>
        /// Adds a double-clicked leaf to selectedVars. Only VarRecord children and group variables
        /// qualify.
        /// </summary>
        private void treeView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ItemTreeData item = treeView.SelectedItem as ItemTreeData;
            if (item == null)
            {
                return;
            }

            // Skips roots (no parent) and group nodes (parent is the HistRecord root).
            if (item.itemParent == null
                || item.itemParent.ScriptHeader == "HistRecord")
            {
                return;
            }

            if (this.selectedVars.Items.Contains(item.ScriptHeader))
            {
                return;
            }

            // Applies only the prefix rule against the first selected name; no count comparison is
            // made on this path.
            if (this.selectedVars.Items.Count > 0)
            {
                string pathFirst = this.selectedVars.Items[0].ToString();
                int index = pathFirst.LastIndexOf('.');
                string firstPrefix = pathFirst.Substring(0, index);

                if (!item.ScriptHeader.StartsWith(firstPrefix))
                {
                    return;
                }
            }

            this.selectedVars.Items.Add(item.ScriptHeader);
        }
        
        /// <summary>
        /// For a month report, keeps the duration equal to the number of days in the picked date's
        /// month, so a date in a 31-day month sets 31. It uses the same +1 offset between combo
        /// index and ReportTypeEnum as ok_Click.
        /// </summary>
        private void timePicker_ValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.reportType.SelectedIndex + 1 == (int)ReportTypeEnum.Month)
            {
                DateTime dateTime = this.timePicker.Value ?? DateTime.Now;
                this.durationUpDown.Value = DateTime.DaysInMonth(dateTime.Year, dateTime.Month);
            }
        }
        #endregion
    }
}
