/*
 * Base type for user scripts in a group tree. Most of its settings are not stored on the object:
 * getters read them from the data center under the script's absolute path, and setters send them
 * through UpdateObjectValue. Name, UniqueIdentifier and the parent link are plain members.
 * AbsolutePath is built from the parent chain, so the path used for every read and write follows
 * the script's Name and group. The XmlInclude attributes name TimerScript and EventScript as the
 * concrete types for XML serialization.
 */
using System;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Service;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Helper;
using System.Xml.Serialization;
using DIAView.Common.Interface;

namespace LantaDex.HMI.ClientService.UserScript
{
    /// <summary>
    ///     用户脚本
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(TimerScript))]
    [XmlInclude(typeof(EventScript))]
    public abstract class UserScript : ProxyBase
    {
        private UserScriptGroup _parentGroup;
        internal TimeSpan _intervalTimeSpan;

        protected readonly UserScriptApplet UserScriptApplet;

        /// <summary>
        ///     唯一代码
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Management)]
        public int UniqueIdentifier { get; set; }

        /// <summary>
        ///     用户脚本名
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.Management)]
        public string Name { get; set; }

        /// <summary>
        /// 触发模式(remote version)
        /// </summary>
        [ScriptVisible]
        public int IntTriggerMode
        {
            // The stored value is unboxed straight to int, so it must be present in the data
            // center as a boxed int.
            get { return (int)(DataCenter.GetInstance().GetObjectValue(AbsolutePath, "IntTriggerMode")); }
            set { UpdateObjectValue("IntTriggerMode", value); }
        }

        /// <summary>
        ///     触发模式
        /// </summary>
        public TriggerMode TriggerMode
        {
            // Casts between the enum and the int kept remotely, so both properties read and write
            // the same stored value.
            get { return (TriggerMode)IntTriggerMode; }
            set { IntTriggerMode = (int)value; }
        }

        /// <summary>
        /// 周期触发时间间隔，单位是ms
        /// </summary>
        [ScriptVisible]
        public int Interval
        {
            get
            {
                var temp = DataCenter.GetInstance().GetObjectValue(AbsolutePath, "Interval");
                // A missing value reads as 0 here.
                if (temp == null)
                    return 0;

                return (int)temp;
            }
            set
            {
                var temp = value;
                // Values below 50 ms are raised to 50: setting 20 stores 50, setting 100 stores
                // 100.
                if (temp < 50)
                {
                    temp = 50;
                }

                UpdateObjectValue("Interval", temp);
            }
        }

        /// <summary>
        ///     脚本内容
        /// </summary>
        [ScriptVisible]
        public string ScriptContent
        {
            get
            {
                return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "ScriptContent");
            }
            set { UpdateObjectValue("ScriptContent", value); }
        }

        /// <summary>
        ///     父组
        /// </summary>
        internal UserScriptGroup ParentGroup
        {
            get { return _parentGroup; }
            set { _parentGroup = value; }
        }

        public string AbsolutePath
        {
            get
            {
                // A script with no group uses its bare Name. Inside a group it is the group's path
                // plus "." plus Name, e.g. "Script.Pumps.Start" for script Start in group Pumps
                // under the root group.
                if (ParentGroup == null)
                    return Name;
                else
                    return ParentGroup.AbsolutePath + "." + Name;
            }
        }

        /// <summary>
        ///     是否启用
        /// </summary>
        [ScriptVisible]
        public bool IsEnable
        {
            get { return (bool)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "IsEnable"); }
            set { UpdateObjectValue("IsEnable", value); }
        }

        /// <summary>
        ///     脚本描述
        /// </summary>
        [ScriptVisible]
        public string Description
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(AbsolutePath, "Description"); }
            set { UpdateObjectValue("Description", value); }
        }

        protected UserScript()
        {
        }

        protected UserScript(UserScriptApplet applet)
        {
            UserScriptApplet = applet;
        }
    }
}
