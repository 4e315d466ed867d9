using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using LantaDex.RTDB.Config.HistGroupsStorage.ViewModel;
using LantaDex.RTDB.Config.Resources;
using Xceed.Wpf.Toolkit;

namespace LantaDex.RTDB.Config.HistGroupsStorage.View.TimerConfig
{
    /// <summary>
    /// Builds the rows of the timer panels of the storage conditions dialog; each binds to a property of the
    /// dialog's HistConditionsConfigViewModel.
    /// </summary>
    internal static class TimerConfigRows
    {
        public static GroupBox Box(string header, params UIElement[] rows)
        {
            var panel = new StackPanel();
            foreach (var row in rows)
            {
                panel.Children.Add(row);
            }
            return new GroupBox { Header = header, Content = panel, Visibility = Visibility.Collapsed, Margin = new Thickness(0, 4, 0, 0) };
        }

        public static UIElement Row(string label, FrameworkElement editor)
        {
            var row = new DockPanel { Margin = new Thickness(2) };
            var text = new TextBlock { Text = label, Width = 110, VerticalAlignment = VerticalAlignment.Center };
            DockPanel.SetDock(text, Dock.Left);
            row.Children.Add(text);
            row.Children.Add(editor);
            return row;
        }

        public static FrameworkElement Date(string path)
        {
            var picker = new DatePicker();
            picker.SetBinding(DatePicker.SelectedDateProperty, new Binding(path) { Mode = BindingMode.TwoWay });
            return picker;
        }

        public static FrameworkElement Time(string path)
        {
            var box = new DateTimeUpDown { Format = DateTimeFormat.Custom, FormatString = "HH:mm:ss" };
            box.SetBinding(DateTimePicker_HMI.ValueProperty, new Binding(path) { Mode = BindingMode.TwoWay });
            return box;
        }

        public static IntegerUpDown Seconds(string path)
        {
            var box = new IntegerUpDown { Minimum = 1 };
            box.SetBinding(IntegerUpDown.ValueProperty, new Binding(path) { Mode = BindingMode.TwoWay });
            return box;
        }
    }

    /// <summary>
    /// A history record taken once: its date and time.
    /// </summary>
    public class OneShotConfig : UserControl
    {
        public OneShotConfig()
        {
            var box = TimerConfigRows.Box(Resource.OneShot,
                TimerConfigRows.Row(Resource.Date, TimerConfigRows.Date("StartDate")),
                TimerConfigRows.Row(Resource.Time, TimerConfigRows.Time("StartTime")));
            box.Visibility = Visibility.Visible;
            Content = box;
            Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// History records taken periodically: the start and the interval in seconds.
    /// </summary>
    public class PeriodicConfig : UserControl
    {
        public PeriodicConfig()
        {
            var box = TimerConfigRows.Box(Resource.Periodic,
                TimerConfigRows.Row(Resource.StartTime, TimerConfigRows.Time("StartTime")),
                TimerConfigRows.Row(Resource.IntervalSeconds, TimerConfigRows.Seconds("Interval")));
            box.Visibility = Visibility.Visible;
            Content = box;
            Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// The daily window of weekly and monthly records: start, end and interval in seconds.
    /// </summary>
    public class TimeConfig : UserControl
    {
        public TimeConfig()
        {
            var box = TimerConfigRows.Box(Resource.Time,
                TimerConfigRows.Row(Resource.StartTime, TimerConfigRows.Time("StartTime")),
                TimerConfigRows.Row(Resource.EndTime, TimerConfigRows.Time("EndTime")),
                TimerConfigRows.Row(Resource.IntervalSeconds, TimerConfigRows.Seconds("Interval")));
            box.Visibility = Visibility.Visible;
            Content = box;
            Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Check boxes for the bits of a day mask of the view model (bit i for the i-th box).
    /// </summary>
    public abstract class DayFlagsConfig : UserControl
    {
        private readonly string _flagProperty;
        private readonly CheckBox[] _boxes;
        private HistConditionsConfigViewModel _viewModel;

        protected DayFlagsConfig(string header, string flagProperty, string[] names, int columns)
        {
            _flagProperty = flagProperty;
            _boxes = new CheckBox[names.Length];
            var grid = new UniformGrid { Columns = columns };
            for (int i = 0; i < names.Length; i++)
            {
                int bit = 1 << i;
                var box = new CheckBox { Content = names[i], Margin = new Thickness(2) };
                box.Click += (sender, e) =>
                {
                    if (_viewModel == null) return;
                    Flags = box.IsChecked == true ? Flags | bit : Flags & ~bit;
                };
                _boxes[i] = box;
                grid.Children.Add(box);
            }
            Content = new GroupBox { Header = header, Content = grid, Margin = new Thickness(0, 4, 0, 0) };
            Visibility = Visibility.Collapsed;
            DataContextChanged += (sender, e) =>
            {
                if (_viewModel != null) _viewModel.PropertyChanged -= ViewModel_PropertyChanged;
                _viewModel = DataContext as HistConditionsConfigViewModel;
                if (_viewModel != null) _viewModel.PropertyChanged += ViewModel_PropertyChanged;
                ShowFlags();
            };
        }

        private int Flags
        {
            get { return _flagProperty == "WeekFlag" ? _viewModel.WeekFlag : _viewModel.Flag; }
            set
            {
                if (_flagProperty == "WeekFlag") _viewModel.WeekFlag = value;
                else _viewModel.Flag = value;
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == _flagProperty) ShowFlags();
        }

        private void ShowFlags()
        {
            for (int i = 0; i < _boxes.Length; i++)
            {
                _boxes[i].IsChecked = _viewModel != null && (Flags & (1 << i)) != 0;
            }
        }
    }

    /// <summary>
    /// The days of the week of weekly records (Sunday first).
    /// </summary>
    public class WeeklyConfig : DayFlagsConfig
    {
        public WeeklyConfig()
            : base(Resource.Weekly, "WeekFlag", new[] { Resource.Sunday, Resource.Monday, Resource.Tuesday, Resource.Wednesday, Resource.Thursday, Resource.Friday, Resource.Saturday }, 4)
        {
        }
    }

    /// <summary>
    /// The days of the month of monthly records.
    /// </summary>
    public class MonthlyConfig : DayFlagsConfig
    {
        public MonthlyConfig()
            : base(Resource.Monthly, "Flag", DayNames(), 8)
        {
        }

        private static string[] DayNames()
        {
            var names = new string[31];
            for (int i = 0; i < 31; i++)
            {
                names[i] = (i + 1).ToString();
            }
            return names;
        }
    }
}
