/*
 * Gives alarms a common base whose alarm settings live in the shared DataCenter store rather than
 * in fields. Level, Description, AlarmType and Status are read from DataCenter by ObjectPath and
 * written through UpdateObjectValue, while CurrentValue reads the bound variable's entry at
 * VariablePath. AbsolutePath is built from the ParentGroup chain, so groups must be linked before
 * paths are read. GetProperty and SetProperty give callers access by property name, and
 * SetProperty converts each incoming value by the property's type. WriteValue turns a path,
 * property name and value into a task for the shared write service.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using DIAView.Common.Project;
using DIAView.Common.Script;
using DIAView.Common;
using DIAView.Common.Helpers;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Alarm;
using LantaDex.HMI.ClientService.Threads;
using System.ServiceModel.Description;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.ClientService.Model;
using System.ServiceModel;
using LantaDex.HMI.ClientService.Recipe;
using System.Collections.Concurrent;
using DIAView.ElectronicSignature;
using System.Web.Script.Serialization;
namespace LantaDex.HMI.ClientService.Alarm
{
    public abstract class AlarmBase : ProxyBase
    {
        /// <summary>
        /// Holds whatever is assigned to AbsolutePath; the getter does not read it and always
        /// builds its result from ParentGroup and Name.
        /// </summary>
        private string serverAbsolutePath;

        [ScriptVisible(ScriptVisibleLevel.Framework)]
        public int UniqueIdentifier { get; set; }

        [ScriptVisible(ScriptVisibleLevel.Framework)]
        public string Name { get; set; }

        [ScriptVisible(ScriptVisibleLevel.Framework)]
        public string AbsolutePath
        {
            get
            {
                // With no parent the path is just Name; with a parent whose path is "Plant.Line1"
                // and Name "High", the result is "Plant.Line1.High".
                if (ParentGroup == null)
                {
                    return Name;
                }
                return ParentGroup.AbsolutePath + "." + Name;
            }
            set
            {
                serverAbsolutePath = value;
            }
        }

        [ScriptVisible(ScriptVisibleLevel.Framework)]
        public string VariablePath { get; set; }

        #region [-------需上传对象属性-------------]

        private object _currentValue;
        private int _level;
        private int _alarmType;
        private string _description;

        [ScriptVisible]
        public int Level
        {
            get
            {
                // The stored entry must be a boxed int; any other value, null included, makes this
                // unboxing cast throw.
                return (int)DataCenter.GetInstance().GetObjectValue(ObjectPath, "Level");
            }
            set
            {
                this.UpdateObjectValue("Level", value);
            }
        }

        internal AlarmGroup ParentGroup { get; set; }

        [ScriptVisible]
        public string Description
        {
            get
            {
                return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "Description");
            }
            set
            {
                this.UpdateObjectValue("Description", value);
            }
        }
        [ScriptVisible]
        public string MultipleLangDescription
        {
            get
            {
                // Reads the same raw Description entry as Description and lets
                // MultiLanguageHelper.GetValueOrResource decide the text returned.
                return MultiLanguageHelper.GetValueOrResource((string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "Description"));
            }
        }

        [ScriptVisible]
        public int AlarmType
        {
            get
            {
                return (int)DataCenter.GetInstance().GetObjectValue(ObjectPath, "AlarmType");
            }
            set
            {
                this.UpdateObjectValue("AlarmType", value);
            }
        }

        #endregion

        #region [-------实时属性-------------]

        [ScriptVisible(ScriptVisibleLevel.Framework, Description = "Script_Description_AlarmBase_VariableCurrentValue")]
        public object CurrentValue
        {
            get
            {
                // The getter reads the bound variable's "Value" entry at VariablePath, while the
                // setter writes a "CurrentValue" entry on this alarm, so the two sides address
                // different entries.
                return DataCenter.GetInstance().GetObjectValue(VariablePath, "Value");
            }
            set
            {
                this.UpdateObjectValue("CurrentValue", value);
            }
        }

        public event EventHandler<MessageEventArgs> NotifyMessage;

        public event PropertyChangedEventHandler PropertyChanged;

        [ScriptVisible(ScriptVisibleLevel.Framework, Description = "Script_Description_AlarmBase_Status")]
        public int Status
        {
            get
            {
                return (int)DataCenter.GetInstance().GetObjectValue(ObjectPath, "Status");
            }
            set
            {
                this.UpdateObjectValue("Status", value);
            }
        }

        #endregion

        #region [-------内部属性-------------]
        public int OrderId { get; set; }
        #endregion

        protected AlarmBase()
        {
        }

        #region [ ProxyBase overrides ]

        public override object GetProperty(string propertyName)
        {
            // Lookups are exact, case-sensitive string matches; "Name" answers with ObjectPath
            // rather than Name, and any unmatched key returns an empty string, not null.
            if (propertyName == "Description")
            {
                return Description;
            }
            else if (propertyName == "Name")
            {
                return ObjectPath;
            }
            else if (propertyName == "VariablePath")
            {
                return VariablePath;
            }
            else if (propertyName == "Level")
            {
                return Level;
            }
            else if (propertyName == "ParentGroup.AbsolutePath")
            {
                // A root alarm reports an empty parent path instead of throwing.
                if (ParentGroup == null)
                {
                    return "";
                }
                return ParentGroup.AbsolutePath;
            }

            else if (propertyName == "AbsolutePath")
            {
                return AbsolutePath;
            }
            return "";
        }

        public override bool SetProperty(string name, object value)
        {
            try
            {
                // Reflection runs against AnalogAlarm when this is one and against DigitalAlarm
                // for every other subclass, and the property is looked up by its exact public
                // name.
                Type type = null;
                if (this is AnalogAlarm)
                {
                    type = typeof(AnalogAlarm);
                }
                else
                {
                    type = typeof(DigitalAlarm);
                }


                PropertyInfo prop = type.GetProperty(name);
                if (prop == null)
                {
                    ProxyLogger.Info(this.AbsolutePath + "." + name + " is not found");
                    return false;
                }
                // Chooses the conversion from the property's type name: setting "Level" with the
                // string "3" hits "Int32" and stores PubConvert.ObjToInt("3"), while any type not
                // listed gets the value unchanged.
                switch (prop.PropertyType.Name)
                {
                    case "String":
                        prop.SetValue(this, value, null);
                        break;
                    case "Int32":
                        prop.SetValue(this, PubConvert.ObjToInt(value), null);
                        break;
                    case "Boolean":
                        prop.SetValue(this, PubConvert.ObjToBool(value), null);
                        break;
                    case "DateTime":
                        prop.SetValue(this, PubConvert.ObjToDate(value), null);
                        break;
                    case "Double":
                        // double.Parse uses the current culture's number format, and a null value
                        // throws here, which ends in the catch below.
                        prop.SetValue(this, double.Parse(value.ToString()), null);
                        break;
                    default:
                        prop.SetValue(this, value, null);
                        break;
                }
                return true;
            }
            catch (Exception exp)
            {
                // Any failure, whether a conversion error, a null value or a property without a
                // setter, is logged, and the method returns false instead of propagating the
                // exception.
                ProxyLogger.Error(exp);
            }
            return false;
        }
        #endregion
        /// <summary>
        /// 修改报警数据项值
        /// </summary>
        /// <param name="alarmPath">报警路径</param>
        /// <param name="propertyName"> 属性名称</param>
        /// <param name="value">值</param>
        public void WriteValue(string alarmPath, string propertyName, object value)
        {
            // Uses the alarmPath argument rather than this alarm's own ObjectPath, so this method
            // can queue a write for any alarm path.
            ThreadServiceManager.GetInstance().WriteService.AddWriteTask(new DataValueItem()
            {
                ObjectPath = alarmPath,
                Value = value,
                PropertyName = propertyName
            });
        }
    }
}
