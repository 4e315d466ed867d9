/*
 * Single shared message window bound to an EnterPasswordBoxViewModel. GetInstance creates it
 * lazily under a lock, and closing only hides it, so the same window and view model are reused
 * each time it is shown later.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using DVStudio.ViewModel;

namespace DVStudio.View
{
    /// <summary>
    /// ErrorMessageBox.xaml 的交互逻辑
    /// </summary>
    public partial class ErrorMessageBox
    {
        private EnterPasswordBoxViewModel viewModel = null;
        public EnterPasswordBoxViewModel ViewModel
        {
            get
            {
                return viewModel;
            }
            set
            {
                // Replacing the view model here does not update DataContext, which keeps the one
                // set in the constructor.
                viewModel = value;
            }
        }

        private ErrorMessageBox()
        {
            InitializeComponent();
            if (viewModel == null)
            {
                viewModel = new EnterPasswordBoxViewModel();
            }
            DataContext = viewModel;
        }
        /// <summary>
        /// 单例模式
        /// </summary>
        static ErrorMessageBox messageBox = null;
        private static readonly object syncRoot = new object();
        public static ErrorMessageBox GetInstance()
        {
            if (messageBox == null)
            {
                lock (syncRoot)
                {
                    if (messageBox == null)
                    {
                        messageBox = new ErrorMessageBox();
                    }
                }
            }
            return messageBox;
        }
        /// <summary>
        /// 关闭时Hide
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Every close, including the Yes button's, becomes a hide, so the single instance is
            // never torn down and can be shown again.
            Hide();
            e.Cancel = true;
        }
        /// <summary>
        /// 确认按钮响应事件
        /// </summary>
        private void YesBtn_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            messageBox.Close();
        }

    }
}
