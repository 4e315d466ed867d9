/*
 * Success window that shuts the application down when its button is clicked or when it closes. It
 * calls Application.Current.Shutdown directly, not through the dispatcher as Failed does, and a
 * failing Shutdown is logged.
 */
using DIAViewUpdate.Component;
using System;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;

namespace DIAViewUpdate
{
    /// <summary>
    /// Success.xaml 的交互逻辑
    /// </summary>
    public partial class Success : Window
    {
        public Success()
        {
            InitializeComponent();

        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Close raises Window_Closing synchronously, so Shutdown is first called from there
            // and then once more below.
            Close();
            try
            {
             
                 Application.Current.Shutdown();
            }
            catch(Exception)
            {
                Component.InstallerHelper.WriteLog("Success.Application.Current.Shutdown", EventLogEntryType.Error);
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
             
                Application.Current.Shutdown();
            }
            catch (Exception)
            {
                Component.InstallerHelper.WriteLog("Success.Application.Current.Shutdown", EventLogEntryType.Error);
            }
        }
    }
}
