using System;
using System.ComponentModel;
using DIAView.Common.Interface;
using DIAView.ElectronicSignature;

namespace LantaDex.HMI.ClientService.Alarm
{
    /// <summary>
    /// One alarm event as handed to subscribers. RecordType 0 marks a trigger, 100 an
    /// acknowledgement and 1000 a recovery.
    /// </summary>
    [Serializable]
    public class AlarmItem : ITransferObject
    {
        private object _currentValue;

        /// <summary>
        ///     报警ID
        /// </summary>
        public int AlarmId { get; set; }

        /// <summary>
        ///     报警变量名称
        /// </summary>
        public string AlarmSource { get; set; }

        /// <summary>
        ///     报警记录类型
        /// 0	触发报警
        /// 100	报警确认
        /// 1000	报警恢复
        /// </summary>
        public int RecordType { get; set; }


        /// <summary>
        ///     报警内容
        /// </summary>
        public string AlarmContent { get; set; }

        /// <summary>
        ///     报警组路径
        /// </summary>
        public string AlarmGroupPath { get; set; }

        /// <summary>
        ///     报警级别 - 见RealtimeAlarm.AlarmLevel
        /// </summary>
        public int AlarmLevel { get; set; }

        /// <summary>
        ///     报警触发时间
        /// </summary>
        public DateTime TriggerTime { get; set; }

        /// <summary>
        ///     报警恢复时间
        /// </summary>
        public DateTime RecoverTime { get; set; }

        /// <summary>
        ///     报警确认时间
        /// </summary>
        public DateTime AckTime { get; set; }


        /// <summary>
        ///     绝对路径（名称空间 + 组 + 变量）
        /// </summary>
        public string AlarmPath { get; set; }

        /// <summary>
        /// Not supported for this type; every call throws NotSupportedException.
        /// </summary>
        public string TransferSerialize()
        {
            throw new NotSupportedException();
        }


        /// <summary>
        ///     报警物理点的绝对路径 namespace.Book1.测点1.value
        /// </summary>
        public string VariablePath { get; set; }


        /// <summary>
        ///     报警持续时间
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TimeSpan Duration { get; set; }


        /// <summary>
        ///     报警的设定值
        /// </summary>
        public object AlarmValue { get; set; }

        /// <summary>
        ///     报警时，变量的当前值
        /// </summary>
        public object CurrentValue
        {
            get { return _currentValue; }
            set { _currentValue = value; }
        }

        /// <summary>
        ///     报警的限值
        /// </summary>
        public object LimitValue { get; set; }

        /// <summary>
        ///     报警复位值
        /// </summary>
        public object RecoverValue { get; set; }

        /// <summary>
        ///     主报警类型 48 联锁
        /// </summary>
        public int AlarmMainMainType { get; set; }

        /// <summary>
        ///     报警确认是否需要签名
        /// </summary>
        public SignConfirmType SignAlarmAck { get; set; }

        /// <summary>
        ///   报警子类型
        /// </summary>
        public int AlarmType { get; set; }
    }
}
