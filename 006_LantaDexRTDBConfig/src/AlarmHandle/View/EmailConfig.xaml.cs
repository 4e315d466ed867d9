/*
 * Edits the mail alarm settings through an EmailConfigViewModel bound as DataContext. The password
 * box is not data-bound, so its text is copied in when the window opens and copied back out before
 * saving or sending a test mail.
 */
using System;
using System.Windows;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.EmailAlarm;

namespace LantaDex.RTDB.Config.AlarmHandle.View
{
    /// <summary>
    /// EmailConfig.xaml 的交互逻辑
    /// </summary>
    public partial class EmailConfig : Window, IDisposable
    {
        private EmailConfigViewModel _viewModel;

        public EmailConfig(EmailConfigViewModel viewModel)
        {
            _viewModel = viewModel;
            this.DataContext = viewModel;
            InitializeComponent();
            // This has to follow InitializeComponent, because EnterPasswordBox does not exist
            // before then.
            EnterPasswordBox.Password = viewModel.Password;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.Password = EnterPasswordBox.Password;
            _viewModel.Save();
            Close();
        }

        private void EmailTest(object sender, RoutedEventArgs e)
        {
            // The test uses the password currently typed, even if it has not been saved.
            _viewModel.Password = EnterPasswordBox.Password;
            _viewModel.TestMail(string.Empty);
        }

        public void Dispose()
        {
            this.DataContext = null;
        }

        private void EmailConfig_OnClosed(object sender, EventArgs e)
        {
            Dispose();
        }
    }
}
