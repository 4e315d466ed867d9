/*
 * Dialog that accepts a new password only when it is typed the same twice and the old password
 * matches the one passed in. A mismatch shows a message label and enlarges the window, and editing
 * the old or new password field hides it again. On success NewPassWord holds the new value and
 * ClickButton is OK; any other close leaves ClickButton as Cancel.
 */
using System.Windows;
using System.Windows.Input;
using DVStudio.Resources;

namespace DVStudio.View
{
    /// <summary>
    /// ChangePasswordBox.xaml 的交互逻辑
    /// </summary>
    public partial class ChangePasswordBox
    {
        private string _oldPassword;
        public ChangePasswordBox(string oldPassword)
        {
            InitializeComponent();
            _oldPassword = oldPassword;
            ClickButton = MessageBoxResult.Cancel;
        }
        
        public string NewPassWord { get; set; }

        public MessageBoxResult ClickButton { get; set; }

        private void OkBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The confirmation is checked before the old password, so when both are wrong only the
            // mismatch message appears. No length or content rule is applied.
            if (NewPassword.Password != OnceAgainNewPw.Password)
            {
                OldPwLabel.Content = Resource.ChangePasswordBoxMessage1;
                OldPwLabel.Visibility = Visibility.Visible;
                Height = 235;
                return;
            }
            if (OldPassword.Password != _oldPassword)
            {
                OldPwLabel.Content = Resource.ChangePasswordBoxMessage2;
                OldPwLabel.Visibility = Visibility.Visible;
                Height = 235;
                return;
            }
            NewPassWord = NewPassword.Password;
            ClickButton = MessageBoxResult.OK;
            Close();
        }

        private void CancelBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
            ClickButton = MessageBoxResult.Cancel;
        }

        private void OldPassword_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            OldPwLabel.Content = "";
            OldPwLabel.Visibility = Visibility.Collapsed;
            Height = 210;
        }

        private void NewPassword_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            OldPwLabel.Content = "";
            OldPwLabel.Visibility = Visibility.Collapsed;
            Height = 210;
        }
    }
}
