using System;
using System.IO.Ports;
using System.Windows.Controls;
using LantaDex.RTDB.Config.AlarmHandle.ViewModel.PhoneAlarm;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.AlarmHandle;

namespace LantaDex.RTDB.Config.AlarmHandle.View.PhoneAlarm
{
    /// <summary>
    /// The serial port and send options of the phone modem; OK saves them with the alarm handling.
    /// </summary>
    public class AdvancedConfig : FormDialog
    {
        public AdvancedConfig(AlarmHandleApplet applet) : base(Resource.PhoneModem)
        {
            var config = applet.AlarmHandleGroup.PhoneAlarmHandle.PhoneDevice.AdvancedConfig;
            var port = AddRow(Resource.Port, new ComboBox { IsEditable = true, ItemsSource = SerialPort.GetPortNames(), Text = config.PortName });
            var baud = AddRow(Resource.BaudRate, new ComboBox { IsEditable = true, ItemsSource = new[] { 2400, 4800, 9600, 19200, 38400, 57600, 115200 }, Text = config.BaudRate.ToString() });
            var dataBits = AddRow(Resource.DataBits, new ComboBox { ItemsSource = new[] { 7, 8 }, SelectedItem = config.DataBits });
            var parity = AddRow(Resource.Parity, new ComboBox { ItemsSource = Enum.GetValues(typeof(Parity)), SelectedItem = config.Parity });
            var stopBits = AddRow(Resource.StopBits, new ComboBox { ItemsSource = Enum.GetValues(typeof(StopBits)), SelectedItem = config.StopBits });
            var handshake = AddRow(Resource.Handshake, new ComboBox { ItemsSource = Enum.GetValues(typeof(Handshake)), SelectedItem = config.Handshake });
            var sendOption = new SendOptionViewModel(applet);
            AddRow(Resource.SendOptions, new SendOptionView { DataContext = sendOption });
            Accept = () =>
            {
                int rate;
                config.PortName = port.Text;
                if (int.TryParse(baud.Text, out rate)) config.BaudRate = rate;
                if (dataBits.SelectedItem is int) config.DataBits = (int)dataBits.SelectedItem;
                if (parity.SelectedItem is Parity) config.Parity = (Parity)parity.SelectedItem;
                if (stopBits.SelectedItem is StopBits) config.StopBits = (StopBits)stopBits.SelectedItem;
                if (handshake.SelectedItem is Handshake) config.Handshake = (Handshake)handshake.SelectedItem;
                sendOption.Save();
                applet.OnSave();
                return true;
            };
        }
    }
}
