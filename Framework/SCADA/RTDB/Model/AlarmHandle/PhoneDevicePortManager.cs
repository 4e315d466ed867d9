using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace SCADA.RTDB.Model.AlarmHandle
{
    /// <summary>
    /// A message of the modem test: the text exchanged, and at the end whether the port opened.
    /// </summary>
    public class EventMes : EventArgs
    {
        public string Message { get; set; } = string.Empty;

        public bool IsEnd { get; set; }

        public bool IsPortOpened { get; set; }
    }

    /// <summary>
    /// Talks to the GSM modem on its serial port with AT commands, telling each exchange through PhoneAlarmEvent.
    /// </summary>
    public class PhoneDevicePortManager : IDisposable
    {
        private readonly SerialPortConfig _portConfig;
        private readonly SendOption _sendOption;
        private SerialPort _port;

        public PhoneDevicePortManager(SerialPortConfig portConfig, SendOption sendOption)
        {
            _portConfig = portConfig ?? new SerialPortConfig();
            _sendOption = sendOption ?? new SendOption();
        }

        public event EventHandler<EventMes> PhoneAlarmEvent;

        /// <summary>
        /// Asks the modem who it is (AT, model, maker, message centre).
        /// </summary>
        public void TestConnection()
        {
            Run(new[] { "AT\r", "AT+CGMM\r", "AT+CGMI\r", "AT+CSCA?\r" });
        }

        /// <summary>
        /// Sends a text message to the phone number.
        /// </summary>
        public void SendMessage(string phoneNumber, string message)
        {
            Run(new[] { "AT\r", "AT+CMGF=1\r", "AT+CMGS=\"" + phoneNumber + "\"\r", message + "\u001a" });
        }

        /// <summary>
        /// Sends a text message to the phone number through that message centre (SMS service centre number).
        /// </summary>
        public void SendMessage(string phoneNumber, string message, string messageCenter)
        {
            if (string.IsNullOrEmpty(messageCenter))
            {
                SendMessage(phoneNumber, message);
                return;
            }
            Run(new[] { "AT\r", "AT+CSCA=\"" + messageCenter + "\"\r", "AT+CMGF=1\r", "AT+CMGS=\"" + phoneNumber + "\"\r", message + "\u001a" });
        }

        private void Run(string[] commands)
        {
            bool opened = Open();
            if (opened)
            {
                foreach (var command in commands)
                {
                    try
                    {
                        _port.DiscardInBuffer();
                        _port.Write(command);
                        Thread.Sleep(Math.Max(1, _sendOption.SleepTime) * 500);
                        Raise(command + _port.ReadExisting(), false, true);
                    }
                    catch (Exception ex)
                    {
                        Raise(ex.Message + Environment.NewLine, false, true);
                        break;
                    }
                }
            }
            Raise(string.Empty, true, opened);
        }

        private bool Open()
        {
            try
            {
                if (_port == null)
                {
                    _port = new SerialPort(_portConfig.PortName, _portConfig.BaudRate, _portConfig.Parity, _portConfig.DataBits, _portConfig.StopBits)
                    {
                        Handshake = _portConfig.Handshake,
                        Encoding = Encoding.ASCII,
                        ReadTimeout = Math.Max(1, _sendOption.MaxWaitTime) * 1000
                    };
                }
                if (!_port.IsOpen)
                {
                    _port.Open();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void Raise(string message, bool isEnd, bool isOpened)
        {
            PhoneAlarmEvent?.Invoke(this, new EventMes { Message = message, IsEnd = isEnd, IsPortOpened = isOpened });
        }

        public void Dispose()
        {
            if (_port != null)
            {
                _port.Dispose();
                _port = null;
            }
        }
    }
}
