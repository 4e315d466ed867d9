/*
 * Window that draws OEE values as a line chart, optionally with a flat average line, then saves
 * the chart image into ChartStream. Loading the window starts a background worker whose work runs
 * AddSeries back on the UI thread. When the worker completes, the chart is saved and DialogResult
 * is set to true.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.RENNOTIX.BB.Views
{
	/// <summary>
	/// OeeChartWindow.xaml 的交互逻辑
	/// </summary>
	public partial class OeeChartWindow : Window
	{
		private System.ComponentModel.BackgroundWorker _worker = new System.ComponentModel.BackgroundWorker();
		public OeeChartWindow(List<float> oees, List<string> times, bool aver)
		{
			InitializeComponent();
			this._oees = oees;
			this._times = times;
			this._aver = aver;
			// The y axis is fixed to 0 to 1, matching the only values AddSeries keeps.
			yAxis.Minimum = 0;
			yAxis.Maximum = 1;
			_worker.DoWork += _worker_DoWork;
			_worker.RunWorkerCompleted += _worker_RunWorkerCompleted;
		}

		public Stream ChartStream { get; set; }
		public void SaveChartStream()
		{
			ChartStream = new MemoryStream(chart.Save(), false);
		}

		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			_worker.RunWorkerAsync();
		}

		private List<float> _oees;
		private List<string> _times;
		private bool _aver = true;
		private void AddSeries()
		{
			LantaDex.ChartsComponent.LineSeries lineSeries = new LantaDex.ChartsComponent.LineSeries();
			lineSeries.LegendIcon = LantaDex.ChartsComponent.ChartLegendIcon.Circle;
			lineSeries.Label = "OEE";
			lineSeries.Interior = new SolidColorBrush(Colors.Blue);
			lineSeries.XBindingPath = "Brand";
			lineSeries.YBindingPath = "Value";
			List<SeriesModel> series = new List<SeriesModel>();
			// Up to 100 values are all plotted, and values outside 0 to 1 are skipped in both
			// branches. _times must be at least as long as _oees because both are read at the same
			// index.
			if (_oees.Count <= 100)
			{
				for (int i = 0; i < _oees.Count; i++)
				{
					if (_oees[i] <= 1 && _oees[i]>=0)
						series.Add(new SeriesModel() { Value = _oees[i], Brand = _times[i] });
				}
			}
			else
			{
				// Above 100 values, about 100 indices are sampled. For example, 250 values give an
				// interval of 2.5 and the indices 0, 2, 5, 7, 10 and so on.
				float interval = _oees.Count / (float)100;
				List<int> intervalIndex = new List<int>();
				float currLevel = 0;
				while (currLevel < _oees.Count)
				{
					intervalIndex.Add((int)currLevel);
					currLevel += interval;
				}
				foreach (int i in intervalIndex)
				{
					if (_oees[i] <= 1 && _oees[i] >= 0)
						series.Add(new SeriesModel() { Value = _oees[i], Brand = _times[i] });
				}
			}
			lineSeries.ItemsSource = series;
			

			if (_aver)
			{
				LantaDex.ChartsComponent.LineSeries averLineSeries = new LantaDex.ChartsComponent.LineSeries();
				averLineSeries.LegendIcon = LantaDex.ChartsComponent.ChartLegendIcon.Circle;
				averLineSeries.Label = "AVERAGE OEE";
				averLineSeries.Interior = new SolidColorBrush(Colors.Red);
				averLineSeries.XBindingPath = "Brand";
				averLineSeries.YBindingPath = "Value";
				List<SeriesModel> averSeries = new List<SeriesModel>();
				double sum = 0;
				foreach (SeriesModel serie in series)
					sum += serie.Value;
				// The average covers only the kept points. It is repeated at each of their labels
				// to draw a flat line.
				double aver = sum / series.Count;
				foreach (SeriesModel serie in series)
					averSeries.Add(new SeriesModel() { Brand = serie.Brand, Value = aver });
				averLineSeries.ItemsSource = averSeries;
				chart.Series.Add(averLineSeries);
			}
			chart.Series.Add(lineSeries);
		}
		private void _worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			Dispatcher.Invoke(new System.Action(()=> {
				AddSeries();
			}));
			System.Threading.Thread.Sleep(100);
		}
		private void _worker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			// This handler runs on the UI thread after DoWork returns, so the chart already holds
			// its series when it is saved.
			ChartStream = new MemoryStream(chart.Save(), false);
			DialogResult = true;
		}
	}

	public class SeriesModel
	{
		public string Brand { get; set; }
		public double Value { get; set; }
	}
}
