using System.Collections.Generic;
using DIAView.ElectronicSignature;
using Newtonsoft.Json;

namespace SCADA.RTDB.Model.Alarm
{
    /// <summary>
    /// An alarm on a variable: its kinds (<see cref="AlarmType"/>, bits of <see cref="AlarmTypeFlags"/>) and texts.
    /// </summary>
    public abstract class AlarmBase : INamedObject
    {
        protected AlarmBase()
        {
        }

        protected AlarmBase(string name)
        {
            Name = name;
        }

        public string Name { get; set; }

        /// <summary>
        /// The kind of the alarm by its class name (AnalogAlarm, DigitalAlarm).
        /// </summary>
        [JsonIgnore]
        public string TypeName
        {
            get { return GetType().Name; }
        }

        public string Description { get; set; } = string.Empty;

        /// <summary>
        /// The absolute path of the variable the alarm watches.
        /// </summary>
        public string VariablePath { get; set; } = string.Empty;

        public int Level { get; set; }

        /// <summary>
        /// The kinds the alarm raises (bits of <see cref="AlarmTypeFlags"/>).
        /// </summary>
        public int AlarmType { get; set; }

        [JsonIgnore]
        public AlarmTypeFlags AlarmTypeFlags
        {
            get { return (AlarmTypeFlags)AlarmType; }
            set { AlarmType = (int)value; }
        }

        /// <summary>
        /// The circuit (area) the alarm belongs to.
        /// </summary>
        public string AlarmCircuit { get; set; } = string.Empty;

        /// <summary>
        /// The signature an acknowledgement needs.
        /// </summary>
        public SignConfirmType SignAlarmAck { get; set; }

        public AlarmGroup ParentGroup { get; set; }

        [JsonIgnore]
        public string AbsolutePath
        {
            get { return ParentGroup == null ? Name : ParentGroup.AbsolutePath + "." + Name; }
        }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// An alarm on a number: limits, deviation, rate of change, expression.
    /// </summary>
    public class AnalogAlarm : AlarmBase
    {
        public AnalogAlarm()
        {
        }

        public AnalogAlarm(string name) : base(name)
        {
        }

        public double LowLowValue { get; set; }
        public string LowLowContent { get; set; } = string.Empty;
        public double LowValue { get; set; }
        public string LowContent { get; set; } = string.Empty;
        public double HighValue { get; set; }
        public string HighContent { get; set; } = string.Empty;
        public double HighHighValue { get; set; }
        public string HighHighContent { get; set; } = string.Empty;
        public double LimitDeadBandValue { get; set; }
        public double UpperDeviationValue { get; set; }
        public string UpperDeviationContent { get; set; } = string.Empty;
        public double LowerDeviationValue { get; set; }
        public string LowerDeviationContent { get; set; } = string.Empty;
        public double DeviationTargetValue { get; set; }
        public double DeviationDeadBandValue { get; set; }
        public int DelayValue { get; set; }
        public double RateOfChangeValue { get; set; }
        public string RateOfChangeContent { get; set; } = string.Empty;
        public int RateOfChangeUnit { get; set; }
        public string CustomerExpressionValue { get; set; } = string.Empty;
        public string CustomerExpressionContent { get; set; } = string.Empty;

        /// <summary>
        /// Further limits of the alarm, each with its own condition.
        /// </summary>
        public List<AnalogConditionAlarm> ConditionAlarmChildren { get; set; } = new List<AnalogConditionAlarm>();
    }

    /// <summary>
    /// One further limit of an analog alarm.
    /// </summary>
    public class AnalogConditionAlarm
    {
        public bool IsEnable { get; set; }

        public string ConditionType { get; set; } = string.Empty;

        public double SettingValue { get; set; }

        public string SettingValueContent { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;
    }

    /// <summary>
    /// An alarm on an on/off value.
    /// </summary>
    public class DigitalAlarm : AlarmBase
    {
        public DigitalAlarm()
        {
        }

        public DigitalAlarm(string name) : base(name)
        {
        }

        public string OnAlarmContent { get; set; } = string.Empty;
        public string OffAlarmContent { get; set; } = string.Empty;
        public string OffToOnAlarmContent { get; set; } = string.Empty;
        public string OnToOffAlarmContent { get; set; } = string.Empty;
        public string CustomerExpressionValue { get; set; } = string.Empty;
        public string CustomerExpressionContent { get; set; } = string.Empty;
    }
}
