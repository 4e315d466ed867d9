/*
 * Dialog that closes with EnterBoxResult OK only when the typed password equals the string passed
 * in. A wrong entry shows a tip and grows the window, and typing again hides it. Cancel or any
 * other close leaves the result as Cancel.
 */
using System.Windows;
using DVStudio.Resources;

namespace DVStudio.View
{
    /// <summary>
    /// EnterPasswordBox.xaml 的交互逻辑
    /// </summary>

    public partial class EnterPasswordBox
    {
        private string _passWord;
        public EnterPasswordBox(string pw)
        {
            InitializeComponent();
            _passWord = pw;
            EnterBoxResult = MessageBoxResult.Cancel;
            PTextBox.Focusable = true;
        }

        public MessageBoxResult EnterBoxResult { get; set; }

        private void ButtonOk_OnClick(object sender, RoutedEventArgs e)
        {
            // Exact, case-sensitive string comparison; an empty stored password matches an empty
            // entry.
            if (_passWord == PTextBox.Password)
            {
                EnterBoxResult = MessageBoxResult.OK;
                Close();
            }
            else
            {
                TipLabel.Content = Resource.EnterPasswordBoxMessage1;
                TipLabel.Visibility = Visibility.Visible;
                Height = 185;
            }
        }

        private void ButtonCancel_OnClick(object sender, RoutedEventArgs e)
        {
            EnterBoxResult = MessageBoxResult.Cancel;
            Close();
        }

        private void PTextBox_OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            TipLabel.Content = "";
            TipLabel.Visibility = Visibility.Collapsed;
            Height = 160;
        }
    }
}
