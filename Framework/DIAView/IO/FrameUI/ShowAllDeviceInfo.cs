// Stand-in for the IO library's device list control: the IO library that talks to the devices is not
// in the repository, so this lists the devices this machine reaches them through (its serial ports).
using System.Collections.ObjectModel;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;

namespace DIAView.IO.FrameUI
{
    /// <summary>
    /// Lists the devices, with an Update button that reads them again and a Remove button that
    /// drops the selected one from the list.
    /// </summary>
    public class ShowAllDeviceInfo : UserControl
    {
        private readonly ObservableCollection<string> devices = new ObservableCollection<string>();
        private readonly ListBox deviceList = new ListBox();
        private readonly Button updateButton = new Button { Content = "Update", MinWidth = 75, Margin = new Thickness(5) };
        private readonly Button removeButton = new Button { Content = "Remove", MinWidth = 75, Margin = new Thickness(5) };

        public ShowAllDeviceInfo()
        {
            deviceList.ItemsSource = devices;
            updateButton.Click += (s, e) => GetAllDeviceInfo();
            removeButton.Click += (s, e) => devices.Remove(deviceList.SelectedItem as string);

            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            buttons.Children.Add(updateButton);
            buttons.Children.Add(removeButton);
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(deviceList);
            Content = panel;
        }

        /// <summary>
        /// Leaves only the Update button enabled (the list is shown, not edited).
        /// </summary>
        public void SetUpdateButtonEnableOnly()
        {
            updateButton.IsEnabled = true;
            removeButton.IsEnabled = false;
        }

        /// <summary>
        /// Reads the devices again and shows them.
        /// </summary>
        public void GetAllDeviceInfo()
        {
            devices.Clear();
            foreach (string port in SerialPort.GetPortNames())
            {
                devices.Add(port);
            }
        }
    }
}
