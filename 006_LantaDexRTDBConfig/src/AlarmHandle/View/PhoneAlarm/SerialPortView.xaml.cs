/*
 * Panel for phone alarm serial settings. Its code refreshes the port list in the drop-down each
 * time the list opens, so ports plugged in later also appear.
 */
using LantaDex.RTDB.Config.AlarmHandle.ViewModel;
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Controls;

namespace LantaDex.RTDB.Config.AlarmHandle.View.PhoneAlarm
{
    /// <summary>
    /// SerialPortView.xaml 的交互逻辑
    /// </summary>
    public partial class SerialPortView : UserControl
    {
        public SerialPortView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获取图示下拉框中的串口
        /// </summary>
        private void PortComboBox_OnDropDownOpened(object sender, EventArgs e)
        {
            string[] ports = SerialPort.GetPortNames();
            // If no ports are found, the old list is kept rather than emptied. Otherwise Clear
            // runs before AddRange, so names are not duplicated across openings.
            if (ports.Length != 0) 
            {
                AlarmTypeString.PortItems.Clear();
                AlarmTypeString.PortItems.AddRange(ports.ToList());
            }
        }
    }
}
