/*
 * Runs a dialog that hosts an embedded database configuration control, set up in its configuration
 * style when the window is built. It shows connection-test progress in a label and, on confirm,
 * validates the control and applies the view model for the selected database type. It closes with
 * a true dialog result only when both of those steps succeed. On close it disposes the embedded
 * control. A small converter that inverts a boolean sits beside it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;
using LantaDex.RTDB.DatabaseAccess.Model;
using SCADA.RTDB.Model.Database;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.View;

namespace LantaDex.RTDB.Config.DatabaseAccess.View
{
    public partial class DatabaseConfigView
    {
        #region Private fields
        /// <summary>
        /// Connection object supplied by the caller; it is read once, by Init, to set up the
        /// embedded view model.
        /// </summary>
        private readonly DbConn _dbConn;
        #endregion

        #region Life Cycles

        public DatabaseConfigView(DbConn dbConn)
        {
            InitializeComponent();
            // Assigned before Init runs, because Init passes it on.
            _dbConn = dbConn;
            Init();
        }

        #endregion

        #region Implemetation Method

        /// <summary>
        /// Init
        /// </summary>
        private void Init()
        {
            InitialdbConfigViewModel(_dbConn);
            DataBaseConfigView.SetConfigWindowsStyle(DisplayWindow.Config);
            DataBaseConfigView.DataBaseConfigViewModel.SetSkipDbNameCheck(1);
            DataBaseConfigView.OnConnectingTest += OnConnectingTest;
        }

        private void OnConnectingTest(object sender, ConnectionTestData connectionTestData)
        {
            if (connectionTestData.IsConnection)
            {
                // A TimerIndex of 0 shows the bare resource text; any other value is appended to
                // it, so an index of 3 shows that text followed by "3".
                ConnectingLabel.Content = connectionTestData.TimerIndex == 0 ? LantaDex.RTDB.Config.Resources.Resource.Connecting : string.Format(LantaDex.RTDB.Config.Resources.Resource.Connecting + connectionTestData.TimerIndex);
            }
            else
            {
                ConnectingLabel.Content = string.Empty;
            }
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            // Moving focus to the button lets an editor that updates its binding on lost focus
            // push its value before validation runs.
            ConfirmButton.Focus();
            // When validation fails the dialog stays open with no result set.
            if (!DataBaseConfigView.ExcuteConfirmTabItemProjectCongfig())
            {
                return;
            }
            var databaseType = DataBaseConfigView.DataBaseConfigViewModel.CurrentDbType;
            var viewModel = DataBaseConfigView.DataBaseConfigViewModel.GetBaseViewModelIndex(databaseType);

            if (ReferenceEquals(viewModel,null))
            {
                return;
            }
            dbConfigViewModelSetting(databaseType, viewModel);
            // Setting DialogResult to true ends ShowDialog with a true result.
            DialogResult = true;
            Close();
        }

        private void Finish_OnClick(object sender, RoutedEventArgs e)
        {
        }

        private void OnClosed(object sender, EventArgs e)
        {
            // Disposing the embedded control and clearing DataContext here drops the dialog's hold
            // on its bindings.
            DataBaseConfigView.Dispose();
            DataContext = null;
        }

        #endregion
    }

    internal class PagingCountConvert : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert.ToBoolean turns null into false, so a null input yields true. ConvertBack
            // returns the value without inverting it.
            var valueBool = System.Convert.ToBoolean(value);
            return !valueBool;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
