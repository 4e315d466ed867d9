/*
 * Top of the script lookup chain: model[name] returns Devices[name], so a missing name yields null
 * through DeviceCollection's indexer.
 */
using DIAView.Common.Helpers;
using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// IO数据交换对象
    /// </summary>
    public class IOModel
    {
        public IOModel()
        {
        }

        /// <summary>
        /// 通过键值取设备
        /// </summary>
        /// <param name="name">设备的键值</param>
        /// <returns>返回设备对象</returns>
        [MessageJsonIgnore]
        public IODevice this[string name]
        {
            // Devices is not created by the constructor, so this throws NullReferenceException
            // until Devices is assigned.
            get { return Devices[name]; }
        }

        /// <summary>
        /// 设备集合
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, Description = "ScriptDes_IoDataExchanger_Devices")]
        public DeviceCollection Devices { get; set; }
    }
}
