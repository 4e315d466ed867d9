using System.Windows;
using System.Windows.Controls;

namespace UserProjectSetting.View
{
    /// <summary>
    /// IOListView.xaml 的互動邏輯
    /// </summary>
    public partial class IOListView : Window
    {
        public IOListView()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The buttons are limited to update before the device info is loaded into devicesList.
            devicesList.SetUpdateButtonEnableOnly();
            devicesList.GetAllDeviceInfo();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
