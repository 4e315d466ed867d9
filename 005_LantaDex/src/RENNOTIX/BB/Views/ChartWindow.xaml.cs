/*
 * Builds a chart from a DataTable and a ReportItem and hands it back as an image through the
 * dialog result. The item-based constructor sizes the window and wires a BackgroundWorker. On
 * Loaded, the worker marshals UpdateModelDic and CreateChartBy onto the UI thread and then waits
 * briefly. On completion it stores chart.Save() in ChartImage and sets DialogResult true, or sets
 * DialogResult false if any step threw. UpdateModelDic turns every column after the first into a
 * series of TimeCount points labelled by GetAxialXLabelBy. CreateChartBy adds one chart series per
 * column, or a single pie of column totals. Setting DialogResult requires the window to be opened
 * with ShowDialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using LantaDex.ChartsComponent;
using LantaDex.ReportComponent.Views;

namespace LantaDex.RENNOTIX.BB.Views
{
    /// <summary>
    /// ChartWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ChartWindow : Window
    {
        /// <summary>
        /// Stays null unless the worker completes without an error.
        /// </summary>
        public byte[] ChartImage { get; set; }

        private DataTable _datatable;
        /// <summary>
        /// Keyed by column name; each value holds one point per time step, with Brand as the x
        /// label and Value as the number.
        /// </summary>
        private Dictionary<string, List<SeriesModel>> _seriesModelDic = new Dictionary<string, List<SeriesModel>>();
        private ReportItem _reportItem;
        /// <summary>
        /// Created with the window, so it exists for both constructors, but only the item-based
        /// constructor attaches its handlers.
        /// </summary>
        BackgroundWorker _worker=new BackgroundWorker();

        public ChartWindow(DataTable dt, ReportItem item)
        {
            InitializeComponent();
            _datatable = dt;
            _reportItem = item;

            Width = _reportItem.Size.Width;
            Height = _reportItem.Size.Height;

            _worker.DoWork += _worker_DoWork;
            _worker.RunWorkerCompleted += _worker_RunWorkerCompleted;
        }

        /// <summary>
        /// With this constructor no data is set and the worker has no handlers. Loading then starts
        /// an empty run that neither draws nor sets DialogResult or ChartImage.
        /// </summary>
        public ChartWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _worker.RunWorkerAsync();
        }

        private void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception from UpdateModelDic or CreateChartBy reaches here through
            // Dispatcher.Invoke. For example, a table with fewer rows than TimeCount closes the
            // dialog with false.
            if (e.Error != null)
            {
                DialogResult = false;
                return;
            }

            // Also reached when the table or item was null; the saved chart then has no series.
            ChartImage=chart.Save();
            
            DialogResult = true;
        }

        private void _worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The controls belong to the UI thread, so all chart work runs inside Invoke and the
            // worker thread only waits for it.
            Dispatcher.Invoke(() =>
            {
                if (_datatable == null || _reportItem == null)
                {
                    return;
                }

                UpdateModelDic(_datatable, _reportItem);
                CreateChartBy(_reportItem.ChartType);
            });

            // Holds the worker 100 ms after the series are added, which delays the completion
            // handler, and so chart.Save, by at least that long.
            Thread.Sleep(100);
        }

        /// <summary>
        /// 获取x轴的文本
        /// </summary>        
        string GetAxialXLabelBy(int time, DateTime startTime, TimeUnitEnum timeUnit)
        {
            // Enum values other than Day, Hour and Month fall through and give an empty label.
            string strLabel = string.Empty;
            switch (timeUnit)
            {
                case TimeUnitEnum.Day:
                    DateTime day = startTime.AddDays(time);
                    // Month and day joined by a dash with no zero padding; the year is dropped.
                    strLabel = day.Month+"-"+day.Day;
                    break;
                case TimeUnitEnum.Hour:
                   DateTime hour = startTime.AddHours(time);
                    // Only the hour is kept: a start at 22:00 with time 3 gives 1:00, with no sign
                    // of the day change.
                    strLabel = hour.Hour + ":00";
                    break;
                case TimeUnitEnum.Month:
                    DateTime month = startTime.AddMonths(time);

                    // Year and month joined by a dash, with the month unpadded.
                    strLabel = month.Year + "-" + month.Month;
                    break;
            }
            return strLabel;
        }
        /// <summary>
        /// 更新数据源
        /// </summary>        
        private void UpdateModelDic(DataTable dataTable, ReportItem item)
        {
            // Titles are set before the null check, so they appear even when there is no data.
            headerTB.Text = item.Header;
            xAxis.Header = item.XLabel;
            yAxis.Header = item.YLabel;

            if (dataTable == null)
            {
                return;
            }

            /**
             * 从第1列开始，每一列为一个系列，第一列除外，第1列是系列name
             */
            int cols = dataTable.Columns.Count;
            // Cleared first so that a repeated call does not try to add a column name twice.
            _seriesModelDic.Clear();

            // Starting at 1 means column 0 is never read. Example: columns Name, A and B with
            // TimeCount 3, the Hour unit and a 08:00 start give series A and B. Each holds rows 0
            // to 2 of its column, labelled 8:00, 9:00 and 10:00.
            for (int i = 1; i < cols; i++)
            {
                List<SeriesModel> list = new List<SeriesModel>();

                // The row index restarts at 0 for each column and runs to TimeCount - 1. The table
                // needs at least that many rows, because Rows[row] throws past the last one.
                int row = 0;
                //每一列有N时间段数据，使用时间段作为品牌x轴标签
                for (int j = 0; j < item.TimeCount; j++)
                {
                    double tempValue;
                    // DBNull cells and non-numeric cells, whose text fails TryParse in the current
                    // culture, plot as 0.
                    if (!Double.TryParse(dataTable.Rows[row++][i].ToString(), out tempValue))
                    {
                        tempValue = 0.0;
                    }

                    string strLable = GetAxialXLabelBy(j, item.StartTime, item.TimeUnit);

                    list.Add(new SeriesModel() { Brand = strLable, Value = tempValue });
                }

                _seriesModelDic.Add(dataTable.Columns[i].ColumnName, list);
            }
        }
        /// <summary>
        /// 根据数据源创建统计图
        /// </summary>
        private void CreateChartBy(SeriesTypeEnum chartType)
        {
            // Every case except Pie adds one series per column, labelled by its column name and
            // bound to Brand on x and Value on y. A chart type not listed here adds nothing.
            var listKeysName=new List<string>(_seriesModelDic.Keys);

            switch (chartType)
            {
                case SeriesTypeEnum.Column:
                    //柱状图
                    foreach (string name in listKeysName)
                    {
                        var series = new ColumnSeries
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            Label = name,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = _seriesModelDic[name]
                        };
                        chart.Series.Add(series);
                    }
                    break;
                case SeriesTypeEnum.StackColumn:
                    //堆叠柱状图
                    foreach (string name in listKeysName)
                    {
                        var series = new StackingColumnSeries
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            Label = name,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = _seriesModelDic[name]
                        };
                        chart.Series.Add(series);
                    }
                    break;
                case SeriesTypeEnum.StackColumn100:
                    //百分比堆叠柱状图
                    foreach (string name in listKeysName)
                    {
                        var series = new StackingColumn100Series
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            Label = name,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = _seriesModelDic[name]
                        };
                        chart.Series.Add(series);
                    }
                    break;
                case SeriesTypeEnum.Bar:
                    //条形图
                    foreach (string name in listKeysName)
                    {
                        var series = new BarSeries
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            Label = name,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = _seriesModelDic[name]
                        };
                        chart.Series.Add(series);
                    }
                    break;
                case SeriesTypeEnum.StackBar:
                    //堆叠条形图
                    foreach (string name in listKeysName)
                    {
                        var series = new StackingBarSeries
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            Label = name,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = _seriesModelDic[name]
                        };
                        chart.Series.Add(series);
                    }
                    break;
                case SeriesTypeEnum.StackBar100:
                    //百分比堆叠条形图
                    foreach (string name in listKeysName)
                    {
                        var series = new StackingBar100Series
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            Label = name,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = _seriesModelDic[name]
                        };
                        chart.Series.Add(series);
                    }
                    break;
                case SeriesTypeEnum.Line:
                    //线型
                    foreach (string name in listKeysName)
                    {
                        var series = new LineSeries
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            Label = name,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = _seriesModelDic[name]
                        };
                        chart.Series.Add(series);
                    }
                    break;
                case SeriesTypeEnum.Spline:
                    //曲线图
                    foreach (string name in listKeysName)
                    {
                        var series = new SplineSeries
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            Label = name,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = _seriesModelDic[name]
                        };
                        chart.Series.Add(series);
                    }
                    break;
                case SeriesTypeEnum.Pie:
                    //饼图
                    {
                        var listPieData = new List<SeriesModel>();

                        //计算每个系列的清单总量
                        foreach (var item in _seriesModelDic)
                        {
                            // Each slice is the sum of one column's values over all time steps;
                            // for example, 1, 2 and 3 give 6.
                            double value = 0.0;
                            for (int i = 0; i < item.Value.Count; i++)
                            {
                                value += item.Value[i].Value;
                            }

                            // The slice name drops everything up to the first dot, so a column
                            // t.Sales becomes Sales. A name without a dot gives IndexOf -1, so
                            // Substring(0) keeps it whole.
                            int index = item.Key.IndexOf('.');

                            listPieData.Add(new SeriesModel() {Brand = item.Key.Substring(index+1), Value = value});
                        }
                        // No Label is set here; the slice names come from Brand through
                        // XBindingPath.
                        var series = new PieSeries
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = listPieData
                        };
                        chart.Series.Add(series);
                    }
                    break;
                case SeriesTypeEnum.Area:
                    //区域图
                    foreach (string name in listKeysName)
                    {
                        var series = new AreaSeries
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            Label = name,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = _seriesModelDic[name]
                        };
                        chart.Series.Add(series);
                    }
                    break;
                case SeriesTypeEnum.Area100:
                    //百分比堆叠区域图
                    foreach (string name in listKeysName)
                    {
                        var series = new StackingArea100Series
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            Label = name,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = _seriesModelDic[name]
                        };
                        chart.Series.Add(series);
                    }
                    break;
                case SeriesTypeEnum.Scatter:
                    //散点图
                    foreach (string name in listKeysName)
                    {
                        var series = new ScatterSeries
                        {
                            LegendIcon = ChartLegendIcon.Rectangle,
                            Label = name,
                            XBindingPath = "Brand",
                            YBindingPath = "Value",
                            ItemsSource = _seriesModelDic[name]
                        };
                        chart.Series.Add(series);
                    }
                    break;
            }
        }
    }
}
