/*
 * Drives a modal dialog for the history archive settings: the archive folder and a database
 * connection edited through an embedded DataBaseConfigView. On construction the embedded view is
 * limited to SQL Server and SQLite and its view model is handed to HistoryConfigViewModel.Init.
 * Connection-test progress shows up in a label. Confirm validates the database input, checks the
 * name for SQL Server and custom databases, then saves through the view model.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using DIAView.Common.DataMember;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.Config.VarRecord.ViewModel;
using DIAView.Common.Helpers;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.View;
using Resource = LantaDex.RTDB.Config.Resources.Resource;
using LantaDex.RTDB.DatabaseAccess.Model;
using System.ComponentModel;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.VarRecord.View
{
    public partial class HistoryConfigView
    {
        private HistoryConfigViewModel _historyConfigViewModel;

        public HistoryConfigView(HistoryConfigViewModel historyConfigViewModel)
        {
            _historyConfigViewModel = historyConfigViewModel;
            // InitializeComponent must run first, because Init uses DataBaseConfigView, which is
            // created from the XAML. The DataContext is set only after the view model has been
            // initialized.
            InitializeComponent();
            Init();
            DataContext = _historyConfigViewModel;
        }

        private System.Windows.DependencyObject FindChildByName(string name, System.Windows.DependencyObject obj)
        {
            foreach (object child in System.Windows.LogicalTreeHelper.GetChildren(obj))
            {
                FrameworkElement element = child as FrameworkElement;
                if (element != null)
                {
                    if (element.Name == name) return element;
                    System.Windows.DependencyObject foundChild = FindChildByName(name, element);
                    if (foundChild != null) return foundChild;
                }
            }
            return null;
        }

        private void btnChooseArchivePath_Click(object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog
            {
                SelectedPath = txtArchivePath.Text
            };
            if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen folder goes into the view model, not the text box. The box shows it
                // through its binding. Cancelling the dialog leaves the path unchanged.
                _historyConfigViewModel.ArchivePath = folderBrowserDialog.SelectedPath;
            }
        }

        private void Init()
        {
            // Only these two database types can be chosen in the embedded configuration view.
            this.DataBaseConfigView.SetSelectableDbType(new string[] { "SQL Server", "SQLite"});
            _historyConfigViewModel.Init(this.DataBaseConfigView.DataBaseConfigViewModel);
            this.DataBaseConfigView.SetConfigWindowsStyle(LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel.DisplayWindow.OtherConfigItem);
            this.DataBaseConfigView.DataBaseConfigViewModel.SetSkipDbNameCheck(1);
            // Progress of a connection test is reported back through this event to
            // OnConnectingTest.
            this.DataBaseConfigView.OnConnectingTest += OnConnectingTest;
        }

        private void OnConnectingTest(object sender, ConnectionTestData connectionTestData)
        {
            if (connectionTestData.IsConnection)
            {
                // While the test runs, the label shows the Connecting text, followed by the timer
                // index once it is above 0; index 3, for example, appends "3". When the test is no
                // longer connecting, the label is cleared.
                this.ConnectingLabel.Content = connectionTestData.TimerIndex == 0 ? Resource.Connecting
                : string.Format(Resource.Connecting + (connectionTestData.TimerIndex).ToString());
            }
            else
            {
                this.ConnectingLabel.Content = string.Empty;
            }
        }

        private void ConfirmButton_OnClick(object sender, RoutedEventArgs e)
        {
            //校验输入信息
            var isVirify = this.DataBaseConfigView.ExcuteConfirmTabItemProjectCongfig();
            if (!isVirify)
            {
                return;
            }
            // The extra name check applies only to SQL Server and custom databases. SQLite goes
            // straight to saving.
            if (this.DataBaseConfigView.DataBaseConfigViewModel.CurrentDbType == DatabaseType.SqlServer || this.DataBaseConfigView.DataBaseConfigViewModel.CurrentDbType == DatabaseType.CustomDatabase)
            {
                var model = this.DataBaseConfigView.DataBaseConfigViewModel.GetBaseViewModelIndex(
                this.DataBaseConfigView.DataBaseConfigViewModel.CurrentDbType);
                // Takes the settings model for the current database type and checks its
                // DatabaseName, with 64 as the second argument. An invalid name shows a tip and
                // keeps the dialog open.
                if (!NameValidationHelper.IsValidDbNameCustom(model.DatabaseName,64))
                {
                    string message = LantaDex.RTDB.Config.Resources.Resource.DataBaseNameInvalid + Environment.NewLine + LantaDex.RTDB.Config.Resources.Resource.ValidDbName;
                    System.Windows.MessageBox.Show(message, Resource.Tips, MessageBoxButton.OK);
                    return;
                }
            }

            //保存
            _historyConfigViewModel.Save(this.DataBaseConfigView.DataBaseConfigViewModel);
            DialogResult = true;
        }

        private void HistoryConfigView_OnClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The embedded view is disposed whenever the window closes, whether it was confirmed
            // or cancelled.
            this.DataBaseConfigView.Dispose();
        }
        }
}
