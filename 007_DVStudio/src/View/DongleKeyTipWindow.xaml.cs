/*
 * Dialog that records which of three buttons (abort, retry, ignore) closed it, as a Windows Forms
 * DialogResult instead of WPF's nullable bool. Callers read the property once the window closes.
 */
using System.Windows;
using System.Windows.Input;
using DialogResult = System.Windows.Forms.DialogResult;

namespace DVStudio.View
{
    /// <summary>
    ///     DongleKeyTipWindow.xaml 的交互逻辑
    /// </summary>
    public partial class DongleKeyTipWindow : Window
    {
        public DongleKeyTipWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hides Window.DialogResult. Setting it does not close the window, so each handler calls
        /// Close itself.
        /// </summary>
        public DialogResult DialogResult { get; set; }

        private void AbortBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = DialogResult.Abort;
            Close();
        }

        private void RetryBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = DialogResult.Retry;
            Close();
        }

        private void IgnoreBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            DialogResult = DialogResult.Ignore;
            Close();
        }
    }
}
