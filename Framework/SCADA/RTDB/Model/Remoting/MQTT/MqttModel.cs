using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.Remoting.MQTT
{
    public enum MqttQoSLevel
    {
        qos0,
        qos1,
        qos2
    }

    /// <summary>
    /// The kind of broker a client talks to.
    /// </summary>
    public enum MqttConnectProfileType
    {
        DIAView,
        Generic
    }

    public enum ClientCertificateType
    {
        None, NoEncryption = None,
        SelfSigned,
        CASigned
    }

    /// <summary>
    /// When a tag's value is sent.
    /// </summary>
    public enum RecordMode
    {
        Change, DataChange = Change,
        Cycle, Time = Cycle, TimeSampling = Cycle
    }

    public class MqttClientCredentials
    {
        public string UserName { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;
    }

    /// <summary>
    /// The files of a self-signed TLS connection.
    /// </summary>
    public class SelfSignedCertificatesOption
    {
        public string CAFile { get; set; } = string.Empty;

        public string ClientCertificateFile { get; set; } = string.Empty;

        public string ClientKeyFile { get; set; } = string.Empty;

        public string ClientKeyPassword { get; set; } = string.Empty;
    }

    public class SslTslOption
    {
        public bool Enable { get; set; }

        /// <summary>
        /// The TLS version ("TLS1.2"...); empty for the system's choice.
        /// </summary>
        public string SSLTSLProtocol { get; set; } = string.Empty;

        public ClientCertificateType CertificateType { get; set; }

        public SelfSignedCertificatesOption CertificateOption { get; set; } = new SelfSignedCertificatesOption();
    }

    public class MqttConnectOption
    {
        public string ClientId { get; set; } = Guid.NewGuid().ToString("N");

        public string BrokerAddress { get; set; } = "localhost";

        public int BrokerPort { get; set; } = 1883;

        /// <summary>
        /// Seconds before a connection attempt fails.
        /// </summary>
        public int ConnectTimeout { get; set; } = 10;

        /// <summary>
        /// Seconds between two keep-alive messages.
        /// </summary>
        public int KeepAlive { get; set; } = 60;

        public bool CleanSession { get; set; } = true;

        /// <summary>
        /// The MQTT version ("3.1.1" or "3.1").
        /// </summary>
        public string MqttVersion { get; set; } = "3.1.1";

        public MqttClientCredentials UserCredential { get; set; } = new MqttClientCredentials();

        public SslTslOption SslTslOption { get; set; } = new SslTslOption();
    }

    public class TopicOption
    {
        public string Topic { get; set; } = string.Empty;

        public MqttQoSLevel QoS { get; set; }

        public bool Retain { get; set; }
    }

    public class PublishOption
    {
        /// <summary>
        /// Seconds between two reports.
        /// </summary>
        public int ReportInterval { get; set; } = 10;

        public bool PublishDataWhenProjectExit { get; set; }

        public TopicOption TopicOption { get; set; } = new TopicOption();
    }

    /// <summary>
    /// A variable a client reports.
    /// </summary>
    public class TagConfig
    {
        public string TagName { get; set; }

        public int VariableId { get; set; }

        public bool Enable { get; set; } = true;

        public RecordMode RecordMode { get; set; }

        /// <summary>
        /// Milliseconds between two scans.
        /// </summary>
        public int ScanInterval { get; set; } = 1000;

        public double Deadband { get; set; }

        public string Description { get; set; } = string.Empty;
    }

    /// <summary>
    /// A client that reports variables to a broker.
    /// </summary>
    public class MqttDataClientConfig
    {
        public string Id { get; set; } = Guid.NewGuid().ToString();

        public string ProfileName { get; set; }

        public bool Enable { get; set; }

        public MqttConnectProfileType ServerType { get; set; }

        public MqttConnectOption ConnectOption { get; set; } = new MqttConnectOption();

        public PublishOption PublishOption { get; set; } = new PublishOption();

        public List<TagConfig> TagConfigs { get; set; } = new List<TagConfig>();

        /// <summary>
        /// A deep copy (with a new Id).
        /// </summary>
        public MqttDataClientConfig Clone()
        {
            var copy = JsonConvert.DeserializeObject<MqttDataClientConfig>(JsonConvert.SerializeObject(this));
            copy.Id = Guid.NewGuid().ToString();
            return copy;
        }
    }

    public class MqttDataReportConfiguration
    {
        public List<MqttDataClientConfig> ClientConfigs { get; set; } = new List<MqttDataClientConfig>();
    }

    /// <summary>
    /// The MQTT clients of a project.
    /// </summary>
    public class MqttDataReportApplet : ServerApplet
    {
        public MqttDataReportConfiguration Configuration { get; set; } = new MqttDataReportConfiguration();
    }
}
