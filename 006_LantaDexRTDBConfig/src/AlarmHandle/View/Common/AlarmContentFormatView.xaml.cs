/*
 * Dialog for editing how alarm content is formatted. The constructor copies the view model's date
 * and time formats into the radio buttons, and submitting copies the checked buttons back before
 * calling Save and closing. The up and down buttons reorder the selected property row through the
 * view model's Move. The view subscribes to the property collection's UpdateError event so the
 * grid can be refreshed, and Dispose removes that handler.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.SoundAlarm;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.AlarmHandle;

namespace LantaDex.RTDB.Config.AlarmHandle.View.Common
{
    /// <summary>
    /// AlarmContentFormatView.xaml 的交互逻辑
    /// </summary>
    public partial class AlarmContentFormatView : Window, IDisposable
    {
        private readonly AlarmContentFormatViewModel _alarmContentFormatViewModel;

        public AlarmContentFormatView(AlarmContentFormatViewModel alarmContentFormatViewModel)
        {
            _alarmContentFormatViewModel = alarmContentFormatViewModel;
            DataContext = alarmContentFormatViewModel;
            InitializeComponent();

            // Any date format other than the two named ones checks LongData, and any time format
            // other than the short one checks Longtime, so one button in each group is always
            // checked.
            if (_alarmContentFormatViewModel.DateFormat == DateFormatType.短数据)
            {
                ShortData.IsChecked = true;
            }
            else if (_alarmContentFormatViewModel.DateFormat == DateFormatType.带月汉字数据)
            {
                MonthData.IsChecked = true;
            }
            else
            {
                LongData.IsChecked = true;
            }
            if (_alarmContentFormatViewModel.TimeFormat == TimeFormatType.短时间数据)
            {
                Shorttime.IsChecked = true;
            }
            else
            {
                Longtime.IsChecked = true;
            }
            // This handler is removed in Dispose; without that, the collection would keep a
            // reference to this closed window.
            _alarmContentFormatViewModel.AlarmPropertyFormats.UpdateError += AlarmPropertyFormats_UpdateError;

        }

        /// <summary>
        /// Add, remove and move changes only renumber the row headers, while a Reset rebuilds the
        /// whole grid through Refresh.
        /// </summary>
        private void AlarmPropertyFormats_UpdateError(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                DataGridCustomStyles.RefreshDataGridRowNumbers(AlarmPropertysDatagrid);
            }
            else
                DataGridCustomStyles.Refresh(AlarmPropertysDatagrid);
        }

        private void SubmitButton_Click(object sender, RoutedEventArgs e)
        {
            // These are three separate checks rather than an else-chain: if none is checked,
            // DateFormat keeps its old value, and if several are checked, the last match wins.
            if (ShortData.IsChecked == true)
            {
                _alarmContentFormatViewModel.DateFormat = DateFormatType.短数据;
            }
            if (MonthData.IsChecked == true)
            {
                _alarmContentFormatViewModel.DateFormat = DateFormatType.带月汉字数据;
            }
            if (LongData.IsChecked == true)
            {
                _alarmContentFormatViewModel.DateFormat = DateFormatType.长数据;
            }
            if (Shorttime.IsChecked == true)
            {
                _alarmContentFormatViewModel.TimeFormat = TimeFormatType.短时间数据;
            }
            else
            {
                _alarmContentFormatViewModel.TimeFormat = TimeFormatType.长时间数据;
            }
            // Save runs only after both formats are assigned, so the saved data includes the
            // user's choices.
            _alarmContentFormatViewModel.Save();
            AlarmContentFormatWindow.Close();
        }

        private void Button_Click_Up(object sender, RoutedEventArgs e)
        {
            // Rows that are not AlarmPropertyFormatViewModel, or no selection at all, give null
            // and show the prompt instead.
            var drv = AlarmPropertysDatagrid.SelectedItem as AlarmPropertyFormatViewModel;
            if (drv != null)
            {
                _alarmContentFormatViewModel.Move(drv, true);
                // Selecting the moved item again keeps the same row selected, so repeated clicks
                // keep moving it.
                AlarmPropertysDatagrid.SelectedItem = drv;
            }
            else
            {
                MessageBox.Show(Resource.SelecMoveUpRow);
            }
        }

        /// <summary>
        /// Handles moving the row down, which mirrors Button_Click_Up with false passed to Move.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var drv = AlarmPropertysDatagrid.SelectedItem as AlarmPropertyFormatViewModel;
            if (drv != null)
            {
                _alarmContentFormatViewModel.Move(drv, false);
                AlarmPropertysDatagrid.SelectedItem = drv;
            }
            else
            {
                MessageBox.Show(Resource.SelectMoveDownRow);
            }
        }

        public void Dispose()
        {
            if (_alarmContentFormatViewModel != null)
                _alarmContentFormatViewModel.AlarmPropertyFormats.UpdateError -= AlarmPropertyFormats_UpdateError;
            // Clearing DataContext detaches the bindings from the view model.
            DataContext = null;
        }

        private void AlarmContentFormatView_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }

        private void AlarmContentFormatView_OnLoaded(object sender, RoutedEventArgs e)
        {
            DataGridCustomStyles.UpdateLastColumnWidth(AlarmPropertysDatagrid);
        }

        private void AlarmPropertysDatagrid_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            DataGridCustomStyles.Sorting(AlarmPropertysDatagrid, e);
        }

        private void AlarmPropertysDatagrid_OnLoadingRow(object sender, DataGridRowEventArgs e)
        {
            // GetIndex is zero-based, so the first row's header shows 1.
            e.Row.Header = e.Row.GetIndex() + 1;
        }
    }
}
