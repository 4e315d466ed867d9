/*
 * Failure window that ends the whole application when it goes away. The button closes it, and both
 * the button and the Closing handler post Application.Current.Shutdown to the dispatcher instead
 * of calling it in place, so shutdown runs after the current event has finished. An exception from
 * Shutdown is written to the event log instead of escaping.
 */
using DIAViewUpdate.Component;
using System;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Windows;
using System.Windows.Controls;

namespace DIAViewUpdate
{
    /// <summary>
    /// Failed.xaml 的交互逻辑
    /// </summary>
    public partial class Failed : Window
    {
        public Failed()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Close();
            // Close above raises Window_Closing, which already queues a shutdown; this queues a
            // second one.
            Application.Current.Dispatcher.BeginInvoke(
            new Action(
                () =>
                {
                    try
                    {
                        Application.Current.Shutdown();
                    }
                    catch (Exception)
                    {
                        Component.InstallerHelper.WriteLog("Failed.Application.Current.Shutdown", EventLogEntryType.Error);
                    }
                }
                ));
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke(
            new Action(
                () =>
                {
                    try
                    {
                 
                        Application.Current.Shutdown(); 
                    }
                    catch (Exception)
                    {
                        Component.InstallerHelper.WriteLog("Failed.Application.Current.Shutdown", EventLogEntryType.Error);
                    }
                }
                ));
        }
    }
}
