/*
 * Boolean variable backed by DataCenter. ValueAsBool reads the "Value" entry by object path and
 * writes through TrySignOperateVarAndWriteVar, with no range or dead-band checks. Value accepts
 * any object via Convert.ToBoolean and logs conversion failures instead of throwing.
 * SetPropertyValue assigns a public property by name through reflection.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using DIAView.Common.DataMember;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Loggers;

namespace LantaDex.HMI.ClientService.Variable
{
    /// <summary>
    /// 离散量变量
    /// </summary>
    [Serializable]
    [DefaultProperty("ValueAsBool")]
    public class DigitalVariable : VariableBase
    {
        private bool _valueAsBool;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DigitalVariable()
        {
        }

        /// <summary>
        /// 离散量变量布尔值
        /// </summary>
        [ScriptVisible]
        public virtual bool ValueAsBool
        {
            get
            {
                DataCenter dataCenter = DataCenter.GetInstance();
                return (bool)dataCenter.GetObjectValue(ObjectPath, "Value");
            }
            set
            {
                // The old and new values are passed as "True"/"False" text.
                TrySignOperateVarAndWriteVar(ValueAsBool.ToString(), value.ToString(), () =>
                    {
                        UpdateObjectValue("Value", value);
                    }
                );
            }
        }

        /// <summary>
        /// 获取离散量变量的变量类型
        /// </summary>
        public override int GetVariableType()
        {
            return (int)VariableType.Digital;
        }
        /// <summary>
        /// 通过变量名称设置变量值
        /// </summary>
        /// <param name="name">Variable属性名称</param>
        /// <param name="value">待设置的值</param>
        public override void SetPropertyValue(string name, object value)
        {
            // Lookup uses the DigitalVariable type, including inherited public properties. An
            // unknown name is ignored, but a value of the wrong type makes SetValue throw.
            var property = typeof(DigitalVariable).GetProperty(name);
            if (property != null)
            {
                property.SetValue(this, value, null);
            }
        }

        /// <summary>
        /// 离散量变量数值
        /// </summary>
        [ScriptVisible]
        public override object Value
        {
            get
            {
                return ValueAsBool;
            }
            set
            {
                try
                {
                    // Convert.ToBoolean accepts "True"/"False" text in any case and treats nonzero
                    // numbers as true. Other strings throw FormatException, which is logged, and
                    // the write is skipped.
                    ValueAsBool = Convert.ToBoolean(value);
                }
                catch (Exception ex)
                {
                    ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// 离散量变量初始值
        /// </summary>
        [ScriptVisible]
        public bool InitValue
        {
            get
            {
                DataCenter dataCenter = DataCenter.GetInstance();
                // The stored object is unboxed straight to bool, so a stored value of another type
                // throws InvalidCastException.
                return (bool)dataCenter.GetObjectValue(AbsolutePath, "InitValue");
            }
            set
            {
                UpdateObjectValue("InitValue", value);
            }
        }

        public override object GetInitValue()
        {
            return InitValue;
        }

        public override string ToString()
        {
            return ValueAsBool.ToString();
        }
    }
}
