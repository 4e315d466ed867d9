/*
 * Represents a device in the IO tree. Identity data such as Name, DriverName and the variable
 * paths is stored on the object, while status and connection-timing properties are read from and
 * written to DataCenter under this device's ObjectPath. Its data items live in an
 * IoDataItemCollection created on first access. ParentGroup is filled in by IoDeviceCollection
 * when the device is added, and the constructor binds the device to IoServiceApplet.GetInstance().
 */
using System;
using System.Security.Permissions;
using DIAView.Common.Helpers;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Service;
using Newtonsoft.Json;
namespace LantaDex.HMI.ClientService.IO
{
    [Serializable]

    public class IoDevice : ProxyBase
    {
        private IoServiceApplet _ioServiceApplet;
        public IoDevice()
        {
            _ioServiceApplet = IoServiceApplet.GetInstance();
        }
        [ScriptVisible]
        public int UniqueIdentifier { get; set; }
        [ScriptVisible]
        public string Name { get; set; }

        public string ConfigName { get; set; }
        [ScriptVisible]
        public new string ObjectPath
        {
            get { return base.ObjectPath; }
            set { base.ObjectPath = value; }
        }

        /// <summary>
        /// Json.NET can set this private setter because of JsonProperty; no code here assigns it.
        /// </summary>
        [JsonProperty]
        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public string DeviceType { get; private set; }

        /// <summary>
        /// Delegates to the collection's UsefulCount, not Count. Reading it also creates the
        /// collection if it does not exist yet.
        /// </summary>
        internal int ItemCount { get { return IoDataItems.UsefulCount; } }
        private IoDataItemCollection _ioDataItems;
        [ScriptVisible]
        public IoDataItemCollection IoDataItems
        {
            // Created lazily with this device as owner, so this getter never returns null.
            // Assigning null only makes the next read build a fresh, empty collection.
            get { return _ioDataItems ?? (_ioDataItems = new IoDataItemCollection(this)); }
            set { _ioDataItems = value; }
        }
        [ScriptVisible]
        public IoService ParentGroup { get; set; }
        [ScriptVisible]
        public string DriverName { get; set; }
        public string Brand { get; set; }

        [ScriptVisible]
        public object this[string name]
        {
            // Returns the item found by the collection's string indexer, or null. The first check
            // is always true because IoDataItems never returns null, and a successful lookup runs
            // twice.
            get
            {
                return IoDataItems != null
                    && IoDataItems[name] != null
                    ? IoDataItems[name]
                    : null;
            }
        }

        private string _description;
        [ScriptVisible]
        public string Description
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "Description"); }
            set { UpdateObjectValue("Description", value); }

        }

        [ScriptVisible(level: ScriptVisibleLevel.Maintain)]
        public string StatusVariablePath { get; set; }
        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public int Status
        {
            // Converted through PubConvert.ObjToInt, unlike the unboxing casts used by the other
            // DataCenter-backed properties.
            get { return PubConvert.ObjToInt(DataCenter.GetInstance().GetObjectValue(ObjectPath, "Status")); }
            set { UpdateObjectValue("Status", value); }
        }

        /// <summary>
        /// Read-only alias of Status, reading the same DataCenter value.
        /// </summary>
        [ScriptVisible]
        public int GetDeviceStatus
        {
            get { return Status; }
        }

        [ScriptVisible(level: ScriptVisibleLevel.Maintain)]
        public string IsStartVariablePath { get; set; }

        [JsonProperty]
        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public string SpendTime
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "SpendTime"); }
            set { UpdateObjectValue("SpendTime", value); }
        }

        [JsonProperty]
        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public string DeviceDisconnectLastTime
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "DeviceDisconnectLastTime"); }
            set { UpdateObjectValue("DeviceDisconnectLastTime", value); }
        }

        [ScriptVisible]
        public string DeviceConnectLastTime
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "DeviceConnectLastTime"); }
            set { UpdateObjectValue("DeviceConnectLastTime", value); }
        }

        [JsonProperty]
        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public string DeviceConnectPara
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "DeviceConnectPara"); }
            set { UpdateObjectValue("DeviceConnectPara", value); }
        }

    }




}
