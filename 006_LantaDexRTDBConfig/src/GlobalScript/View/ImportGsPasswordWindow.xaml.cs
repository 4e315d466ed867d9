/*
 * Modal prompt for one password: the box gets focus as the window opens, OK closes it with a true
 * result, and GetPwd returns the typed text as a plain string.
 */
using System.Windows;

namespace LantaDex.RTDB.Config.GlobalScript.View
{
    /// <summary>
    /// ImportGsPasswordWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ImportGsPasswordWindow : Window
    {
        public ImportGsPasswordWindow()
        {
            InitializeComponent();
            pwdBox.Focus();
        }

        //点击确定
        private void OK_OnClick(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// 获取密码
        /// </summary>
        internal string GetPwd()
        {
            return pwdBox.Password;
        }
    }
}
