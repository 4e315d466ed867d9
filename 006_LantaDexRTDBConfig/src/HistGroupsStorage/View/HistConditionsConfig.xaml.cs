/*
 * Code-behind for a WPF window that edits the record conditions held by a
 * HistConditionsConfigViewModel. The view model is the window's DataContext, and the handlers call
 * into it directly. The selected item's position in the view model's TimerCollection or
 * ExpressCollection decides which settings panels are visible. A selection change runs
 * RefleshInterface, which collapses the registered panels and then shows the ones for that
 * position. Confirming checks that the start time is before the end time for the weekly and
 * monthly timer choices, saves through the view model and closes the window.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using LantaDex.RTDB.Config.HistGroupsStorage.ViewModel;
using LantaDex.RTDB.Config.Resources;
using MessageBox = System.Windows.MessageBox;

namespace LantaDex.RTDB.Config.HistGroupsStorage.View
{
    /// <summary>
    ///     HistConditionsConfig.xaml 的交互逻辑
    /// </summary>
    public partial class HistConditionsConfig : Window
    {
        private readonly HistConditionsConfigViewModel _histConditionsConfigViewModel;
        /// <summary>
        /// Panels that RefleshInterface collapses before showing the ones for the current
        /// selection. It must be filled before the first RefleshInterface call, which is why the
        /// constructor calls AddContralBoxGroup first.
        /// </summary>
        private readonly ObservableCollection<UserControl> _contralCollection=new ObservableCollection<UserControl>(); 
        public HistConditionsConfig(HistConditionsConfigViewModel histConditionsConfigViewModel)
        {
            InitializeComponent();
            AddContralBoxGroup();
            DataContext =histConditionsConfigViewModel;
            _histConditionsConfigViewModel = histConditionsConfigViewModel;
            // The field is assigned before this call because RefleshInterface reads the view model
            // through it.
            RefleshInterface();                   
        }

        private void AddContralBoxGroup()
        {
            _contralCollection.Add(OneShotGroupBox);
            _contralCollection.Add(PeriodicGroupBox);
            _contralCollection.Add(MonthlyGroupBox);
            _contralCollection.Add(WeeklyGroupBox);
            _contralCollection.Add(TimeConfigGroupBox);
            _contralCollection.Add(ExpressContral);
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            if (_histConditionsConfigViewModel.TimerConfigSelete)
            {
                // Timer positions 4 and 5 are the two cases where RefleshInterface shows
                // TimeConfigGroupBox, so only they get the start/end check.
                if ((_histConditionsConfigViewModel.SeleteItem == _histConditionsConfigViewModel.TimerCollection[4] || _histConditionsConfigViewModel.SeleteItem == _histConditionsConfigViewModel.TimerCollection[5]))
                {
                    var now = DateTime.Now;
                    var end = _histConditionsConfigViewModel.EndTime;
                    var start = _histConditionsConfigViewModel.StartTime;
                    // The clock parts of both start and end times are moved onto today's date
                    // before comparing. For example, a start of 09:00 against an
                    // end of 08:00 is rejected.
                    if (new DateTime(now.Year, now.Month, now.Day, start.Hour, start.Minute, start.Second) >= new DateTime(now.Year, now.Month, now.Day, end.Hour, end.Minute, end.Second))
                    {
                      // The labels lose their trailing colon, which gives a message like "Start >=
                      // End". Returning here keeps the window open and nothing is saved.
                      MessageBox.Show(Resource.StartTime1.TrimEnd(':') + " >= " + Resource.EndTime1.TrimEnd(':'), Resource.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                }

            }
            // Runs only after validation passes; the window closes right after the view model
            // applies the configuration.
            _histConditionsConfigViewModel.HistoryConditionsConfig();
            Close();
        }

        private void ToggleButton_OnCheckedTimer(object sender, RoutedEventArgs e)
        {
            // Both toggles call the same view-model method, so the timer and expression choices
            // are switched by the same logic.
            _histConditionsConfigViewModel.ChooseObservableCollection();
        }

        private void ToggleButton_OnCheckedExpress(object sender, RoutedEventArgs e)
        {
            _histConditionsConfigViewModel.ChooseObservableCollection();
        }

        private void RefleshInterface()
        {
                // Panels are collapsed only when something is selected; with no selection the
                // visibility from the last refresh stays as it was.
                if (_histConditionsConfigViewModel.SeleteItem != null)
                {
                 foreach (UserControl contral in _contralCollection)
                    {
                       contral.Visibility = Visibility.Collapsed;
                    }
                }
                // IndexOf gives -1 for an item that is not in TimerCollection, which matches no
                // case. Positions 0 and 1 show no panel at all.
                switch (_histConditionsConfigViewModel.TimerCollection.IndexOf(_histConditionsConfigViewModel.SeleteItem))
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        OneShotGroupBox.Visibility = Visibility.Visible;
                        break;
                    case 3:
                        PeriodicGroupBox.Visibility = Visibility.Visible;
                        break;
                    case 4:
                        WeeklyGroupBox.Visibility = Visibility.Visible;
                        TimeConfigGroupBox.Visibility = Visibility.Visible;
                        // CheckIsSeleteAll runs after the panel is shown so the view model can
                        // update its select-all state for the weekly list.
                        _histConditionsConfigViewModel.CheckIsSeleteAll();
                        break;
                    case 5:
                        MonthlyGroupBox.Visibility = Visibility.Visible;
                        TimeConfigGroupBox.Visibility = Visibility.Visible;
                        _histConditionsConfigViewModel.CheckIsSeleteAll();
                        break;
                }
                // The same selected item is looked up in ExpressCollection. Positions 0–2 show the
                // expression panel with the interval spinner disabled; positions 3 and 4 enable
                // it.
                switch (_histConditionsConfigViewModel.ExpressCollection.IndexOf(_histConditionsConfigViewModel.SeleteItem))
                {
                    
                    case 0:
                        ExpressContral.Visibility = Visibility.Visible;
                        ExpressContral.IntervalUpDown.IsEnabled = false;
                        break;
                    case 1:
                        ExpressContral.Visibility = Visibility.Visible;
                        ExpressContral.IntervalUpDown.IsEnabled = false;
                        break;
                    case 2:
                        ExpressContral.Visibility = Visibility.Visible;
                        ExpressContral.IntervalUpDown.IsEnabled = false;
                        break;
                    case 3:
                        ExpressContral.Visibility = Visibility.Visible;
                        ExpressContral.IntervalUpDown.IsEnabled = true;
                        break;
                    case 4:
                        ExpressContral.Visibility = Visibility.Visible;
                        ExpressContral.IntervalUpDown.IsEnabled = true;
                        break;
                }
        }

        private void ConfigBox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {           
            // The select-all box is shown only for the weekly and monthly positions (4 and 5). The
            // single | evaluates both IndexOf calls.
            if (_histConditionsConfigViewModel.TimerCollection.IndexOf(_histConditionsConfigViewModel.SeleteItem) == 4 | _histConditionsConfigViewModel.TimerCollection.IndexOf(_histConditionsConfigViewModel.SeleteItem) == 5)
            {
                SeleteAllCheckBox.Visibility = Visibility.Visible;
            }
            else
            {
                SeleteAllCheckBox.Visibility = Visibility.Collapsed;
            }
            // The checkbox visibility is set first, and then the panels are rebuilt for the new
            // selection.
            RefleshInterface();
        }

        private void SeleteAllCheckBox_Click(object sender, RoutedEventArgs e)
        {
            _histConditionsConfigViewModel.SeleteAllWeeklyOrMonthly();
        }
    }
}
