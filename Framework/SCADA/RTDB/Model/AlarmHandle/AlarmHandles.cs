using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Alarm;

namespace SCADA.RTDB.Model.AlarmHandle
{
    /// <summary>
    /// Someone an alarm is sent to, and which alarms.
    /// </summary>
    public class CustomerInfo
    {
        public string UserName { get; set; } = string.Empty;
        public string EmailAddress { get; set; } = string.Empty;
        public string PhoneNumber { get; set; } = string.Empty;
        public string UserId { get; set; } = string.Empty;
        public string EventName { get; set; } = string.Empty;
        public string IFTTTKey { get; set; } = string.Empty;

        /// <summary>
        /// The alarm groups (circuits) sent; empty: all.
        /// </summary>
        public List<string> AlarmZoom { get; set; } = new List<string>();

        public AlarmTypeFlags AlarmType { get; set; } = AlarmTypeFlags.All;
        public AlarmPriority Priority { get; set; } = AlarmPriority.Priority1 | AlarmPriority.Priority2 | AlarmPriority.Priority3 | AlarmPriority.Priority4 | AlarmPriority.Priority5;
        public AlarmStatusFlags RecordStatus { get; set; } = AlarmStatusFlags.AlarmActive;
        public AlarmContentFormat AlarmContentFormat { get; set; } = new AlarmContentFormat();
    }

    /// <summary>
    /// The mail server alarms are sent through.
    /// </summary>
    public class EmailConfig
    {
        public string ServerAddress { get; set; } = string.Empty;
        public int Port { get; set; } = 25;
        public string LogonUserName { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public bool IsSSLConect { get; set; }

        /// <summary>
        /// Seconds between two mails.
        /// </summary>
        public int SendInterval { get; set; } = 60;

        public EmailConfig Clone()
        {
            return (EmailConfig)MemberwiseClone();
        }
    }

    public class EmailAlarmHandle
    {
        public bool EnableEmail { get; set; }
        public string ServerEmailAddress { get; set; } = string.Empty;
        public EmailConfig EmailConfig { get; set; } = new EmailConfig();
        public List<CustomerInfo> CustomerInfos { get; set; } = new List<CustomerInfo>();
    }

    /// <summary>
    /// The serial port of the modem.
    /// </summary>
    public class SerialPortConfig
    {
        public string PortName { get; set; } = "COM1";
        public int BaudRate { get; set; } = 9600;
        public int DataBits { get; set; } = 8;
        public System.IO.Ports.Parity Parity { get; set; } = System.IO.Ports.Parity.None;
        public System.IO.Ports.StopBits StopBits { get; set; } = System.IO.Ports.StopBits.One;
        public System.IO.Ports.Handshake Handshake { get; set; } = System.IO.Ports.Handshake.None;
    }

    /// <summary>
    /// How messages are sent through the modem.
    /// </summary>
    public class SendOption
    {
        public SendMode MessageSendMode { get; set; }
        public int SendDataLength { get; set; } = 70;
        public int MaxRetryCount { get; set; } = 3;
        public int MaxWaitTime { get; set; } = 10;
        public int SleepTime { get; set; } = 1;
        public bool IsGrouping { get; set; }
        public bool CombiningMessage { get; set; }
    }

    /// <summary>
    /// The GSM modem alarms are sent by.
    /// </summary>
    public class PhoneDevice
    {
        public string Name { get; set; } = string.Empty;
        public string MessageCenter { get; set; } = string.Empty;
        public SerialPortConfig AdvancedConfig { get; set; } = new SerialPortConfig();
        public SendOption SendOptionConfig { get; set; } = new SendOption();
    }

    public class PhoneAlarmHandle
    {
        public bool EnablePhone { get; set; }
        public PhoneDevice PhoneDevice { get; set; } = new PhoneDevice();
        public List<CustomerInfo> CustomerInfos { get; set; } = new List<CustomerInfo>();
    }

    public class WeChatConfig
    {
        public string CorpId { get; set; } = string.Empty;
        public string CorpSecret { get; set; } = string.Empty;
        public string AgentId { get; set; } = string.Empty;
    }

    public class WeChatAlarmHandle
    {
        public bool EnableAlarm { get; set; }
        public WeChatConfig WeChatConfig { get; set; } = new WeChatConfig();
        public List<CustomerInfo> CustomerInfos { get; set; } = new List<CustomerInfo>();
    }

    public class IFTTTAlarmHandle
    {
        public bool EnableAlarm { get; set; }
        public List<CustomerInfo> CustomerInfos { get; set; } = new List<CustomerInfo>();
    }

    /// <summary>
    /// An HMI window popped up for some alarms.
    /// </summary>
    public class WindowAlarmItem
    {
        public string Name { get; set; } = string.Empty;
        public string DisplayName { get; set; } = string.Empty;
        public string WindowPath { get; set; } = string.Empty;
        public bool IsModel { get; set; }

        /// <summary>
        /// Seconds between two pop-ups.
        /// </summary>
        public int AlarmInterval { get; set; }

        public List<string> AlarmZoom { get; set; } = new List<string>();
        public AlarmTypeFlags AlarmType { get; set; } = AlarmTypeFlags.All;
        public AlarmPriority Priority { get; set; } = AlarmPriority.Priority1 | AlarmPriority.Priority2 | AlarmPriority.Priority3 | AlarmPriority.Priority4 | AlarmPriority.Priority5;
        public AlarmStatusFlags RecordStatus { get; set; } = AlarmStatusFlags.AlarmActive;
    }

    public class WindowAlarmHandle
    {
        public bool Enable { get; set; }
        public List<WindowAlarmItem> WindowAlarmList { get; set; } = new List<WindowAlarmItem>();
    }

    /// <summary>
    /// The sound of the alarms of one alarm group.
    /// </summary>
    public class AlarmGroupItem
    {
        public string AlarmGroupName { get; set; } = string.Empty;
        public AlarmAudioFormat AlarmAudioFormat { get; set; } = new AlarmAudioFormat();
    }

    public class AlarmGroupUnit
    {
        public List<AlarmGroupItem> AlarmGroups { get; set; } = new List<AlarmGroupItem>();
    }

    public class AlarmPriorityUnit
    {
        public Dictionary<AlarmPriority, AlarmAudioFormat> AlarmPriorityItems { get; set; } = new Dictionary<AlarmPriority, AlarmAudioFormat>();

        /// <summary>
        /// One silent sound per priority.
        /// </summary>
        public static Dictionary<AlarmPriority, AlarmAudioFormat> GetDefualtPriorityItems()
        {
            return new[] { AlarmPriority.Priority1, AlarmPriority.Priority2, AlarmPriority.Priority3, AlarmPriority.Priority4, AlarmPriority.Priority5 }
                .ToDictionary(p => p, p => new AlarmAudioFormat());
        }
    }

    public class AlarmTypeUnit
    {
        public Dictionary<AlarmTypeFlags, AlarmAudioFormat> AlarmTypeItems { get; set; } = new Dictionary<AlarmTypeFlags, AlarmAudioFormat>();

        /// <summary>
        /// One silent sound per kind of alarm.
        /// </summary>
        public static Dictionary<AlarmTypeFlags, AlarmAudioFormat> GetDefualtTypeItems()
        {
            var kinds = new[]
            {
                AlarmTypeFlags.LowLow, AlarmTypeFlags.Low, AlarmTypeFlags.High, AlarmTypeFlags.HighHigh,
                AlarmTypeFlags.SmallDeviation, AlarmTypeFlags.LargeDeviation, AlarmTypeFlags.Rate, AlarmTypeFlags.AlarmDeadBand,
                AlarmTypeFlags.Delay, AlarmTypeFlags.Open1, AlarmTypeFlags.Close1, AlarmTypeFlags.Displacement,
                AlarmTypeFlags.DevationAlarmDeadBand, AlarmTypeFlags.Alarm_Expression
            };
            return kinds.ToDictionary(k => k, k => new AlarmAudioFormat());
        }
    }

    /// <summary>
    /// The sound of the alarms of one variable.
    /// </summary>
    public class AlarmVariable
    {
        public string VariablePath { get; set; } = string.Empty;
        public AlarmTypeFlags AlarmType { get; set; }
        public AlarmAudioFormat AlarmingAudioFormat { get; set; } = new AlarmAudioFormat();
        public AlarmAudioFormat RecordAudioFormat { get; set; } = new AlarmAudioFormat();
    }

    public class AlarmVariablesUnit
    {
        public List<AlarmVariable> AlarmVariables { get; set; } = new List<AlarmVariable>();
    }

    /// <summary>
    /// The sounds of alarms: one default, and per group, priority, kind and variable.
    /// </summary>
    public class AudioAlarmHandle
    {
        public bool EnableSound { get; set; }
        public AlarmAudioFormat AlarmAudioFormat { get; set; } = new AlarmAudioFormat();
        public AudioFileCollection ResourceFiles { get; set; } = new AudioFileCollection();
        public AlarmGroupUnit AlarmGroupUnit { get; set; } = new AlarmGroupUnit();
        public AlarmPriorityUnit AlarmPriorityUnit { get; set; } = new AlarmPriorityUnit();
        public AlarmTypeUnit AlarmTypeUnit { get; set; } = new AlarmTypeUnit();
        public AlarmVariablesUnit AlarmVariablesUnit { get; set; } = new AlarmVariablesUnit();

        /// <summary>
        /// A name for a new sound file: "Sound" followed by the first free number.
        /// </summary>
        public string GetDefaultResourceName()
        {
            return UniqueName.Generate("Sound", n => ResourceFiles.Any(f => string.Equals(f.ResourceName, n, StringComparison.OrdinalIgnoreCase)));
        }
    }

    /// <summary>
    /// Every way alarms are handled.
    /// </summary>
    public class AlarmHandleGroup
    {
        public EmailAlarmHandle EmailAlarmHandle { get; set; } = new EmailAlarmHandle();
        public AudioAlarmHandle AudioAlarmHandle { get; set; } = new AudioAlarmHandle();
        public PhoneAlarmHandle PhoneAlarmHandle { get; set; } = new PhoneAlarmHandle();
        public WeChatAlarmHandle WeChatAlarmHandle { get; set; } = new WeChatAlarmHandle();
        public IFTTTAlarmHandle IFTTTAlarmHandle { get; set; } = new IFTTTAlarmHandle();
        public WindowAlarmHandle WindowAlarmHandle { get; set; } = new WindowAlarmHandle();
    }

    /// <summary>
    /// The alarm handling of a project.
    /// </summary>
    public class AlarmHandleApplet : ServerApplet
    {
        public AlarmHandleGroup AlarmHandleGroup { get; set; } = new AlarmHandleGroup();

        /// <summary>
        /// The project's folder of sound files.
        /// </summary>
        [JsonIgnore]
        public string SoundDirectory
        {
            get { return ProjectContext == null ? null : Path.Combine(ProjectContext.Project.GetProjectDirectory(), "Sound"); }
        }
    }
}
