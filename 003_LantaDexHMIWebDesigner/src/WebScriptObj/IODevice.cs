/*
 * Represents one device for scripts: name, description and type, connection parameters, connect
 * and disconnect times, status and the data items under it. Several timing and connection fields
 * have private setters that no code here assigns, so they read as null here. The string indexer
 * forwards to IoDataItems, continuing the IOModel, DeviceCollection, IODevice chain down to a
 * single IODataItem. Name is the key DeviceCollection uses. Changing it after the device is stored
 * does not re-key that collection.
 */
using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// 设备
    /// </summary>
    public class IODevice
    {
        /// <summary>
        /// Every property starts null or 0, including IoDataItems, which must be assigned before
        /// the indexer is used.
        /// </summary>
        public IODevice()
        {
        }

        /// <summary>
        /// 通过键值取节点
        /// </summary>
        /// <param name="name">设备的键值</param>
        /// <returns>返回设备对象</returns>
        public IODataItem this[string name]
        {
            // Throws NullReferenceException while IoDataItems is null. Otherwise it returns
            // whatever that collection yields for the name.
            get { return IoDataItems[name]; }
        }

        /// <summary>
        /// 设备描述
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODevice_Description")]
        public string Description { get; set; }

        /// <summary>
        /// 设备上一次连接上的时间
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODevice_DeviceConnectLastTime")]
        public string DeviceConnectLastTime { get; private set; }

        /// <summary>
        /// 设备连接参数
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODevice_DeviceConnectPara")]
        public string DeviceConnectPara { get; private set; }

        /// <summary>
        /// 设备上一次连接断开的时间
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODevice_DeviceDisconnectLastTime")]
        public string DeviceDisconnectLastTime { get; private set; }

        /// <summary>
        /// 设备类型
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODevice_DeviceType")]
        public string DeviceType { get; private set; }

        /// <summary>
        /// 设备名称
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODevice_Name")]
        public string Name { get; set; }

        /// <summary>
        /// 设备状态
        /// </summary>
        [ScriptVisible(Description = "ScriptDes_IODevice_Status")]
        public int Status { get; set; }

        /// <summary>
        /// 设备状态改变花费的时间
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_IODevice_SpendTime")]
        public string SpendTime { get; private set; }

        /// <summary>
        /// 设备节点下节点集合
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "IoDataItems")]
        public DataItemCollection IoDataItems { get; set; }
    }
}
