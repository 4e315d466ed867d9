/*
 * Code-behind for a service settings control that selects all text in the read timeout box once
 * loaded, so typing replaces the current value.
 */
using System.Windows.Controls;
using System.Windows;

namespace LantaDex.RTDB.Config.ProjectConfig.View {
    /// <summary>
    /// Interaction logic for ServiceConfig.xaml
    /// </summary>
    public partial class ServiceConfig : UserControl {
        public ServiceConfig()
        {
            InitializeComponent();
        }

        private void ServiceConfig_OnLoaded(object sender, RoutedEventArgs e)
        {
            ReadTimeOutTextBox.SelectAll();
        }
    }
}
