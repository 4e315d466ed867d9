/*
 * Text variable backed by DataCenter. ValueAsString reads the "Value" entry by object path and
 * writes through TrySignOperateVarAndWriteVar. Value converts any object with Convert.ToString
 * and, unlike the analog and digital variables, has no try/catch around the write.
 * SetPropertyValue assigns public properties by name through reflection, as DigitalVariable does.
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
    /// 文本量变量
    /// </summary>
    [Serializable]
    [DefaultProperty("ValueAsString")]
    public class TextVariable : VariableBase
    {
        private string _valueAsString;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TextVariable()
        {            
        }

        /// <summary>
        /// 文本量变量数值
        /// </summary>
        [ScriptVisible]
        public virtual string ValueAsString
        {
            get
            {
                DataCenter dataCenter = DataCenter.GetInstance();
                return (string)dataCenter.GetObjectValue(ObjectPath, "Value");
            }
            set
            {
                // The old text is the current stored string and may be null.
                TrySignOperateVarAndWriteVar(ValueAsString, value, () =>
                    {
                        UpdateObjectValue("Value",value);
                    }
                );
            }
        }

        /// <summary>
        /// 获取文本量变量的变量类型
        /// </summary>
        /// <returns></returns>
        public override int GetVariableType()
        {
            return (int)VariableType.TextList;
        }

        /// <summary>
        /// 通过变量名称设置变量值
        /// </summary>
        /// <param name="name">Variable属性名称</param>
        /// <param name="value">要设置的值</param>
        public override void SetPropertyValue(string name, object value)
        {
            // Lookup uses the TextVariable type. An unknown name is ignored, but a value of the
            // wrong type makes SetValue throw.
            var property = typeof(TextVariable).GetProperty(name);
            if (property != null)
            {
                property.SetValue(this, value, null);
            }
        }

        /// <summary>
        /// 文本量变量数值
        /// </summary>
        [ScriptVisible]
        public override object Value
        {
            get
            {
                return ValueAsString;
            }
            set
            {
                // A null object converts to an empty string, so assigning null through Value
                // stores "" rather than null.
                ValueAsString = Convert.ToString(value);
            }
        }

        /// <summary>
        /// 文本量变量初始值
        /// </summary>
        [ScriptVisible]
        public string InitValue
        {
            get
            {
                DataCenter dataCenter = DataCenter.GetInstance();
                return (string)dataCenter.GetObjectValue(AbsolutePath, "InitValue");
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
            // Returns the stored string as is, which can be null.
            return ValueAsString;
        }
    }
}
