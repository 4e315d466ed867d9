using LantaDex.RTDB.Config.Resources;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using LantaDex.RTDB.Config.UserScripts.ViewModel;
using Xceed.Wpf.Toolkit;

namespace LantaDex.RTDB.Config.UserScripts.View
{
    /// <summary>
    /// The days (of the week or of the month) and the daily time window of a weekly or monthly timer
    /// script; OK writes them to the script.
    /// </summary>
    public class WeeklyAndMonthlyConfigure : Window
    {
        private readonly TimerUserScriptConfigureViewModel _viewModel;
        private readonly bool _isReflectionCall;

        public WeeklyAndMonthlyConfigure(TimerUserScriptViewModel timerUserScriptViewModel, bool isReflectionCall = false)
        {
            _isReflectionCall = isReflectionCall;
            _viewModel = new TimerUserScriptConfigureViewModel(timerUserScriptViewModel);
            DataContext = _viewModel;
            Title = timerUserScriptViewModel.TriggerMode;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            bool weekly = timerUserScriptViewModel.TriggerMode == "Weekly";
            var names = weekly
                ? new[] { Resource.Sunday, Resource.Monday, Resource.Tuesday, Resource.Wednesday, Resource.Thursday, Resource.Friday, Resource.Saturday }
                : Enumerable.Range(1, 31).Select(d => d.ToString()).ToArray();
            var days = new UniformGrid { Columns = weekly ? 4 : 8, Margin = new Thickness(5) };
            for (int i = 0; i < names.Length; i++)
            {
                int bit = 1 << i;
                var box = new CheckBox { Content = names[i], Margin = new Thickness(2), IsChecked = (_viewModel.Flag & bit) != 0 };
                box.Click += (sender, e) => _viewModel.Flag = box.IsChecked == true ? _viewModel.Flag | bit : _viewModel.Flag & ~bit;
                days.Children.Add(box);
            }

            var start = new DateTimeUpDown { Format = DateTimeFormat.Custom, FormatString = "HH:mm:ss", Margin = new Thickness(5) };
            start.SetBinding(DateTimePicker_HMI.ValueProperty, new Binding("StartTime") { Mode = BindingMode.TwoWay });
            var end = new DateTimeUpDown { Format = DateTimeFormat.Custom, FormatString = "HH:mm:ss", Margin = new Thickness(5) };
            end.SetBinding(DateTimePicker_HMI.ValueProperty, new Binding("EndTime") { Mode = BindingMode.TwoWay });
            var interval = new IntegerUpDown { Minimum = 1, Margin = new Thickness(5) };
            interval.SetBinding(IntegerUpDown.ValueProperty, new Binding("Interval") { Mode = BindingMode.TwoWay });

            var ok = new Button { Content = Resource.OK, MinWidth = 75, IsDefault = true, Margin = new Thickness(0, 5, 5, 0) };
            ok.Click += (sender, e) =>
            {
                _viewModel.CloneToTimerUserScriptViewModel();
                if (_isReflectionCall)
                {
                    _viewModel.TimerUserScriptViewModel.Save();
                }
                Close();
            };
            var cancel = new Button { Content = Resource.Cancel, MinWidth = 75, IsCancel = true, Margin = new Thickness(0, 5, 0, 0) };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(ok);
            buttons.Children.Add(cancel);

            var panel = new StackPanel { Margin = new Thickness(10) };
            panel.Children.Add(new GroupBox { Header = weekly ? Resource.DaysOfTheWeek : Resource.DaysOfTheMonth, Content = days });
            panel.Children.Add(new TextBlock { Text = Resource.StartTime });
            panel.Children.Add(start);
            panel.Children.Add(new TextBlock { Text = Resource.EndTime });
            panel.Children.Add(end);
            panel.Children.Add(new TextBlock { Text = Resource.Interval });
            panel.Children.Add(interval);
            panel.Children.Add(buttons);
            Content = panel;
            Closed += (sender, e) => DataContext = null;
        }
    }
}
