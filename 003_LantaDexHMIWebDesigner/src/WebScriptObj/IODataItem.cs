/*
 * Holds the script-visible description of one device data point: its address, name, path, value,
 * quality, timing and scaling bounds. An IODevice reaches these objects by name through its
 * IoDataItems collection. Quality, UpdateTime, Value and ValueChangeTime have private setters that
 * no code here assigns. Scripts can read them but not write them, and they keep their defaults of
 * 0 or null within this class. MeasureHigh and MeasureLow are typed object, so no numeric type or
 * ordering between them is enforced.
 */
using System;
using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// 设备节点
    /// </summary>
    public class IODataItem
    {
        /// <summary>
        /// Leaves every property at its default, and callers fill the public setters afterwards.
        /// </summary>
        public IODataItem()
        {
        }

        /// <summary>
        /// 节点地址
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODataItem_Address")]
        public string Address { get; set; }

        /// <summary>
        /// The conversion type is kept as a plain int, with no range or mapping checked here.
        /// </summary>
        [ScriptVisible(new[] { "ScriptDes_IODataItem_DataConversionTypeInt" })]
        public int DataConversionTypeInt { get; set; }

        /// <summary>
        /// 节点描述
        /// </summary>
        [ScriptVisible(new[] { "ScriptDes_IODataItem_Description" })]
        public string Description { get; set; }

        /// <summary>
        /// 工程量上限
        /// </summary>
        [ScriptVisible(new[] { "ScriptDes_IODataItem_MeasureHigh" })]
        public object MeasureHigh { get; set; }

        /// <summary>
        /// 工程量下限
        /// </summary>
        [ScriptVisible(new[] { "ScriptDes_IODataItem_MeasureLow" })]
        public object MeasureLow { get; set; }

        /// <summary>
        /// 节点名称
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODataItem_Name")]
        public string Name { get; set; }

        /// <summary>
        /// 节点值的品质
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODataItem_Quality")]
        public int Quality { get; private set; }

        /// <summary>
        /// 节点属性
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODataItem_ReadWriteTypeInt")]
        public int ReadWriteTypeInt { get; set; }

        /// <summary>
        /// ScanTime is stored as given, with no unit or lower bound enforced here, so zero or
        /// negative values pass.
        /// </summary>
        [ScriptVisible(new[] { "ScriptDes_IODataItem_ScanTime" })]
        public int ScanTime { get; set; }

        /// <summary>
        /// 唯一标识符
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODataItem_UniqueIdentifier")]
        public int UniqueIdentifier { get; set; }

        /// <summary>
        /// 节点更新时间
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODataItem_UpdateTime")]
        public string UpdateTime { get; private set; }

        /// <summary>
        /// 节点值
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODataItem_Value")]
        public object Value { get; private set; }

        /// <summary>
        /// 节点值改变时间
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODataItem_ValueChangeTime")]
        public string ValueChangeTime { get; private set; }
        /// <summary>
        /// 节点值类型
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODataItem_ValueType")]
        public string ValueType { get; set; }

        /// <summary>
        /// VariablePath is a free string with no format check.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODataItem_VariablePath")]
        public string VariablePath { get; set; }
    }
}
