using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Text;
using DIAView.Common.DataMember;

namespace SCADA.RTDB.Model.Remoting.MQTT
{
    /// <summary>
    /// Connects to an MQTT broker with the options of a data report (MQTT 3.1.1 or 3.1 CONNECT over TCP, in
    /// TLS when enabled), as the configuration's connection test needs.
    /// </summary>
    public class DIAViewMqttPublisherClient
    {
        private readonly MqttConnectOption _option;
        private TcpClient _client;
        private Stream _stream;

        public DIAViewMqttPublisherClient(MqttConnectOption option)
        {
            _option = option;
        }

        /// <summary>
        /// Prepares the clients of the process (nothing is shared here).
        /// </summary>
        public static void Init()
        {
        }

        /// <summary>
        /// Lets go of what Init prepared.
        /// </summary>
        public static void Dispose()
        {
        }

        /// <summary>
        /// Checks the options before connecting.
        /// </summary>
        public void Config()
        {
            if (string.IsNullOrWhiteSpace(_option.BrokerAddress) || _option.BrokerPort <= 0 || _option.BrokerPort > 65535)
            {
                throw new ArgumentException("The broker's address or port is not valid.");
            }
        }

        /// <summary>
        /// Connects and waits for the broker's answer.
        /// </summary>
        public OperateResult Connect()
        {
            try
            {
                _client = new TcpClient();
                var connect = _client.ConnectAsync(_option.BrokerAddress, _option.BrokerPort);
                if (!connect.Wait(TimeSpan.FromSeconds(Math.Max(1, _option.ConnectTimeout))))
                {
                    return new OperateResult { Succeed = false, Message = "The broker did not answer." };
                }
                _stream = _client.GetStream();
                if (_option.SslTslOption != null && _option.SslTslOption.Enable)
                {
                    var ssl = new SslStream(_stream, false, (sender, certificate, chain, errors) => true);
                    ssl.AuthenticateAsClient(_option.BrokerAddress, null, SslProtocols.Tls12, false);
                    _stream = ssl;
                }
                _stream.ReadTimeout = Math.Max(1, _option.ConnectTimeout) * 1000;
                var packet = BuildConnect();
                _stream.Write(packet, 0, packet.Length);
                var answer = new byte[4];
                int read = 0;
                while (read < 4)
                {
                    int n = _stream.Read(answer, read, 4 - read);
                    if (n <= 0) break;
                    read += n;
                }
                if (read < 4 || answer[0] != 0x20)
                {
                    return new OperateResult { Succeed = false, Message = "The broker's answer is not an MQTT CONNACK." };
                }
                return answer[3] == 0
                    ? new OperateResult { Succeed = true }
                    : new OperateResult { Succeed = false, Message = "The broker refused the connection (code " + answer[3] + ")." };
            }
            catch (Exception ex)
            {
                return new OperateResult { Succeed = false, Message = ex.Message };
            }
        }

        /// <summary>
        /// Says goodbye to the broker and closes the connection.
        /// </summary>
        public void Disconnect()
        {
            try
            {
                _stream?.Write(new byte[] { 0xE0, 0x00 }, 0, 2);
            }
            catch (IOException)
            {
            }
            _stream?.Dispose();
            _client?.Close();
        }

        private byte[] BuildConnect()
        {
            bool v31 = _option.MqttVersion == "3.1";
            var body = new MemoryStream();
            WriteString(body, v31 ? "MQIsdp" : "MQTT");
            body.WriteByte((byte)(v31 ? 3 : 4));
            var user = _option.UserCredential;
            bool hasUser = user != null && !string.IsNullOrEmpty(user.UserName);
            bool hasPassword = hasUser && !string.IsNullOrEmpty(user.Password);
            byte flags = (byte)((_option.CleanSession ? 0x02 : 0) | (hasUser ? 0x80 : 0) | (hasPassword ? 0x40 : 0));
            body.WriteByte(flags);
            body.WriteByte((byte)(_option.KeepAlive >> 8));
            body.WriteByte((byte)_option.KeepAlive);
            WriteString(body, _option.ClientId ?? string.Empty);
            if (hasUser) WriteString(body, user.UserName);
            if (hasPassword) WriteString(body, user.Password);
            var content = body.ToArray();
            var packet = new MemoryStream();
            packet.WriteByte(0x10);
            int length = content.Length;
            do
            {
                byte digit = (byte)(length % 128);
                length /= 128;
                if (length > 0) digit |= 0x80;
                packet.WriteByte(digit);
            }
            while (length > 0);
            packet.Write(content, 0, content.Length);
            return packet.ToArray();
        }

        private static void WriteString(Stream stream, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            stream.WriteByte((byte)(bytes.Length >> 8));
            stream.WriteByte((byte)bytes.Length);
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}

namespace SCADA.RTDB.Model.Remoting.MQTT
{
    /// <summary>
    /// Helpers of the data report profiles.
    /// </summary>
    public static class MqttDataReportConfigHelper
    {
        /// <summary>
        /// The base name if no item has it, else the base name (its trailing number dropped) followed by the
        /// first number no item has.
        /// </summary>
        public static string GetNextName<T>(string baseName, System.Collections.Generic.IEnumerable<T> items, Func<T, string> nameOf)
        {
            var names = new System.Collections.Generic.HashSet<string>(System.Linq.Enumerable.Select(items, nameOf), StringComparer.OrdinalIgnoreCase);
            if (!names.Contains(baseName))
            {
                return baseName;
            }
            var stem = DIAView.Common.Helpers.ConverHelper.SpiltName(baseName);
            for (int i = 1; ; i++)
            {
                if (!names.Contains(stem + i))
                {
                    return stem + i;
                }
            }
        }
    }
}
