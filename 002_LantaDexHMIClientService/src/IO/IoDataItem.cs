/*
 * Represents one IO data item whose live values are not held in fields. Most properties read
 * DataCenter.GetInstance().GetObjectValue(ObjectPath, propertyName) and write through
 * UpdateObjectValue inherited from ProxyBase, so ObjectPath must be set before any of them is
 * used. Only Name, UniqueIdentifier, VariablePath, ReadWriteType and Address are stored on the
 * object itself, next to references to the owning IoDevice and the IoServiceApplet.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Service;
using Newtonsoft.Json;

namespace LantaDex.HMI.ClientService.IO
{
    [Serializable]
    public class IoDataItem : ProxyBase
    {
        IoDataConversionType _dataConversionType;
        internal bool IsStart;
        private string _description;
        internal List<Action> StopWriteLists = new List<Action>();
        public IoDataItem(IoServiceApplet ioServiceApplet)
        {
            _ioServiceApplet = ioServiceApplet;
        }
        public IoServiceApplet _ioServiceApplet { get; set; }

        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public string Name { get; set; }
        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public int UniqueIdentifier { get; set; }
        /// <summary>
        /// JsonProperty lets Json.NET fill this private setter during deserialization; nothing in
        /// this class assigns it.
        /// </summary>
        [JsonProperty]
        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public string Address { get; private set; }
        [ScriptVisible]
        public int DataConversionTypeInt
        {
            // This is an unboxing cast: if DataCenter holds null or a boxed non-int value under
            // this name, the getter throws instead of returning a default.
            get { return (int)DataCenter.GetInstance().GetObjectValue(ObjectPath, "DataConversionTypeInt"); }
            set { UpdateObjectValue("DataConversionTypeInt", value); }
        }
        [ScriptVisible]

        public int ReadWriteType { get; set; }
        [ScriptVisible]
        public object MeasureLow
        {
            get { return DataCenter.GetInstance().GetObjectValue(ObjectPath, "MeasureLow"); }
            set { UpdateObjectValue("MeasureLow", value); }
        }

        [ScriptVisible]
        public object MeasureHigh
        {
            get { return DataCenter.GetInstance().GetObjectValue(ObjectPath, "MeasureHigh"); }
            set { UpdateObjectValue("MeasureHigh", value); }
        }
        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public string VariablePath { get; set; }

        [ScriptVisible]
        public string Description
        {
            // This is a reference cast, so a null stored value comes back as null instead of
            // throwing.
            get { return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "Description"); }
            set { UpdateObjectValue("Description", value); }
        }
        /// <summary>
        /// Re-declares the base ObjectPath with new and forwards both accessors. Reading or writing
        /// it here therefore changes the same base value that every DataCenter lookup in this class
        /// uses as its key.
        /// </summary>
        [ScriptVisible]
        public new string ObjectPath
        {
            get { return base.ObjectPath; }
            set { base.ObjectPath = value; }
        }



        internal IoDevice ParentIoDevice { get; set; }
        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public string UpdateTime
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "UpdateTime"); }
            set { UpdateObjectValue("UpdateTime", value); }
        }

        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public string ValueChangeTime
        {
            get { return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "ValueChangeTime"); }
            set { UpdateObjectValue("ValueChangeTime", value); }
        }

        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public long Quality
        {
            // The stored object must be a boxed long. A boxed int, even 0, makes this cast throw
            // InvalidCastException.
            get { return (long)DataCenter.GetInstance().GetObjectValue(ObjectPath, "Quality"); }
            set { UpdateObjectValue("Quality", value); }
        }


        [ScriptVisible]
        public object Value
        {
            get { return DataCenter.GetInstance().GetObjectValue(ObjectPath, "Value"); }
            set { UpdateObjectValue("Value", value); }
        }

        /// <summary>
        /// Alias of ReadWriteType; both names share one backing value.
        /// </summary>
        [ScriptVisible]
        public int ReadWriteTypeInt
        {
            get { return ReadWriteType; }
            set { ReadWriteType = value; }
        }


        /// <summary>
        /// Because this getter queries DataCenter, JSON serialization reads the current DataCenter
        /// value, and deserialization calls the setter, which writes through UpdateObjectValue.
        /// </summary>
        [JsonProperty]
        [ScriptVisible(level: ScriptVisibleLevel.ShouldWithUnderline)]
        public int ScanTime { get { return (int)DataCenter.GetInstance().GetObjectValue(ObjectPath, "ScanTime"); } set { UpdateObjectValue("ScanTime", value); } }

    }

}
