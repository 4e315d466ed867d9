/*
 * Code-behind for the electronic-signature settings window, which hosts a database-configuration
 * view limited to Postgres. Init passes that hosted view's view model to SignConfigViewModel and
 * hooks its connection-test event. This must happen after InitializeComponent has created the
 * hosted view and before the data context is set. Confirm checks the file cache path, the hosted
 * database settings and the backup paths, but only when signing and data storage are both enabled.
 * It then saves through the view model and closes with a true dialog result. Closing the window in
 * any way disposes the hosted view.
 */
using LantaDex.RTDB.Config.ElectronicSign.ViewModel;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.View;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace LantaDex.RTDB.Config.ElectronicSign.View
{
    /// <summary>
    /// SignConfigView.xaml 的交互逻辑
    /// </summary>
    public partial class SignConfigView : Window
    {
        private SignConfigViewModel _signConfigViewModel;

        public SignConfigView(SignConfigViewModel signConfigViewModel)
        {
            // Stored before InitializeComponent because Init, which runs next, reads it.
            _signConfigViewModel = signConfigViewModel;
            InitializeComponent();
            Init();
            DataContext = _signConfigViewModel;
        }

        private void Init()
        {
            // Postgres is the only database type the hosted view lets the user pick.
            DataBaseConfigView.SetSelectableDbType("Postgres");

            _signConfigViewModel.Init(DataBaseConfigView.DataBaseConfigViewModel);

            DataBaseConfigView.SetConfigWindowsStyle(DisplayWindow.Electronic_Comment);
            DataBaseConfigView.DataBaseConfigViewModel.SetSkipDbNameCheck(1);
            // The handler below shows the hosted view's connection-test progress in
            // ConnectingLabel.
            DataBaseConfigView.OnConnectingTest += OnConnectingTest;
            // The days of the month offered; the specify-path button shows the stored choice (its
            // partner's binding shows only the other one).
            cbxMonth.ItemsSource = Enumerable.Range(1, 31);
            rbnSpecifyPath.IsChecked = !_signConfigViewModel.SelectCurrentProjectAsCacheFile;
        }

        private void OnConnectingTest(object sender, ConnectionTestData connectionTestData)
        {
            if (connectionTestData.IsConnection)
            {
                // Index 0 shows only the connecting text; any other index is appended to it, so
                // index 3 shows the connecting text followed by "3".
                ConnectingLabel.Content = connectionTestData.TimerIndex == 0 ? Resource.Connecting : string.Format(Resource.Connecting + connectionTestData.TimerIndex);
            }
            else
            {
                // The label is cleared as soon as a test reports it is no longer connecting.
                ConnectingLabel.Content = string.Empty;
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs on cancel as well as after confirm, so the hosted view is released either way.
            DataBaseConfigView.Dispose();
        }

        private void btnChoosePath_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            // The dialog opens at the path currently typed. A choice is written to the view model
            // rather than the text box, and cancelling changes nothing.
            dialog.SelectedPath = txtFileCachePath.Text;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _signConfigViewModel.FileCachePath = dialog.SelectedPath;
            }
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // When either flag is off, all checks are skipped and the settings are saved directly.
            if (_signConfigViewModel.EnableSign && _signConfigViewModel.EnableDataStorage)
            {
                if (!_signConfigViewModel.SelectCurrentProjectAsCacheFile)
                {
                    // Trimming makes a path of only spaces count as empty; the trimmed value is
                    // used only for this check and is not stored.
                    var cachePath = _signConfigViewModel.FileCachePath?.Trim();
                    if (string.IsNullOrEmpty(cachePath))
                    {
                        MessageBox.Show(Resource.ESignSpecifyPathEmptyError, Resource.Tips, MessageBoxButton.OK, MessageBoxImage.Warning);
                        txtFileCachePath.Focus();
                        return;
                    }
                }
                // The hosted database view validates its own settings. A false result leaves the
                // window open without saving.
                if (!DataBaseConfigView.ExcuteConfirmTabItemProjectCongfig())
                {
                    return;
                }
                if (_signConfigViewModel.EnableBackup)
                {
                    // The backup checks read the text boxes directly and test only for empty text,
                    // so a path of spaces passes.
                    if (string.IsNullOrEmpty(txtDBInstallPath.Text))
                    {
                        MessageBox.Show(Resource.ESignDatabaseInstallationPathTips, Resource.Tips, MessageBoxButton.OK, MessageBoxImage.Warning);
                        txtDBInstallPath.Focus();
                        return;
                    }
                    if (string.IsNullOrEmpty(txtBackupPath.Text))
                    {
                        MessageBox.Show(Resource.ESignBackupPathTips, Resource.Tips, MessageBoxButton.OK, MessageBoxImage.Warning);
                        txtBackupPath.Focus();
                        return;
                    }
                }
            }

            // Setting DialogResult on a window shown with ShowDialog closes it, and the caller
            // receives true.
            _signConfigViewModel.Save(DataBaseConfigView.DataBaseConfigViewModel);
            DialogResult = true;
        }

        private void btnChooseBackupPath_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.SelectedPath = txtBackupPath.Text;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _signConfigViewModel.BackupPath = dialog.SelectedPath;
            }
        }

        private void btnChooseDatabasePath_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new System.Windows.Forms.FolderBrowserDialog();
            dialog.SelectedPath = txtDBInstallPath.Text;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _signConfigViewModel.DBInstallPath = dialog.SelectedPath;
            }
        }
    }
}
