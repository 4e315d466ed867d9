/*
 * Yes/No confirmation window that shows the given message and records the pressed button in
 * WindowResult before closing.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace DVStudio.View
{
    /// <summary>
    /// DeleteAlarmWindow.xaml 的交互逻辑
    /// </summary>
    [Obsolete("请使用 DIAViewMessageBoxHelper.ShowAlarmDialog 代替")]
    public partial class DeleteAlarmWindow
    {
        /// <summary>
        /// Stays at the enum default when the window is closed without either button.
        /// </summary>
        public MessageBoxResult WindowResult { get; set; }

        public DeleteAlarmWindow(string message)
        {
            InitializeComponent();
            AlarmContent.Text = message;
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
