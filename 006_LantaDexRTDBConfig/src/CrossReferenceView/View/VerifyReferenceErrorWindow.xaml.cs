/*
 * Dialog code-behind: clicking the details button makes ShowDialog return false and clicking
 * ignore makes it return true, and setting DialogResult closes the window either way.
 */
using System.Windows;

namespace LantaDex.RTDB.Config.CrossReferenceView.View
{
    /// <summary>
    /// VerifyReferenceErrorWindow.xaml 的交互逻辑
    /// </summary>
    public partial class VerifyReferenceErrorWindow : Window
    {
        public VerifyReferenceErrorWindow()
        {
            InitializeComponent();
        }

        private void ShowDetails_Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Ignore_Button_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
