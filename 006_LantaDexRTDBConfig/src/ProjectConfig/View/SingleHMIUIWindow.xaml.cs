/*
 * Wraps SingleHMIUI in a modal window for picking an HMI page: GetSelectedUIDict shows it over the
 * main window and returns the confirmed caption, or the caller's original value when the dialog is
 * cancelled.
 */
using System.Windows;

namespace LantaDex.RTDB.Config.ProjectConfig.View
{
    /// <summary>
    /// SingleHMIUIWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SingleHMIUIWindow : Window
    {
        public SingleHMIUIWindow(string selectUI)
        {
            InitializeComponent();
            HmiuiUserControl.Initial();
            SelectUI = selectUI;
        }

        public SingleHMIUI HMIUI
        {
            get { return HmiuiUserControl; }
        }

        public string SelectUI { get; set; }

        /// <summary>
        /// Confirming with nothing or a folder selected stores an empty string, which
        /// GetSelectedUIDict then returns in place of the original value.
        /// </summary>
        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            SelectUI = HMIUI.GetSelectUI();
            DialogResult = true;
        }

        public static string GetSelectedUIDict(string selectUI)
        {
            SingleHMIUIWindow singleHMIWindow = new SingleHMIUIWindow(selectUI);
            singleHMIWindow.Owner = Application.Current.MainWindow;
            if (singleHMIWindow.ShowDialog() == true)
            {
                return singleHMIWindow.SelectUI;
            }
            return selectUI;
        }
    }
}
