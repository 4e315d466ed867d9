/*
 * A three-way Yes/No/Cancel dialog that stores the user's choice in WindowResult and closes, so
 * callers read WindowResult once the window has closed.
 */
using System.Windows;
using System.Windows.Input;

namespace DVStudio.View
{
    /// <summary>
    /// ChangedMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class ChangedMessageBox
    {
        public ChangedMessageBox()
        {
            InitializeComponent();
            // Preset to Cancel so that closing the window without any of the three buttons still
            // reports Cancel.
            WindowResult = MessageBoxResult.Cancel;
        }

        public MessageBoxResult WindowResult { get; set; }

        private void CancelBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            WindowResult = MessageBoxResult.Cancel;
            Close();
        }

        private void YesBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            WindowResult = MessageBoxResult.Yes;
            Close();
        }

        private void NoBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            WindowResult = MessageBoxResult.No;
            Close();
        }
    }
}
