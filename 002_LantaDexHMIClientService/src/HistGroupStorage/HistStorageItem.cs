/*
 * Describes one stored history value. Its value type text, storage mode, real storage column, name
 * and expression are plain properties. Description has no field and is read from and written to
 * the DataCenter under this object's path.
 */
using System;
using System.ComponentModel;
using System.Linq;
using DIAView.Common;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Service;
using Enum = System.Enum;

namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    [Serializable()]
    public class HistStorageItem : ProxyBase
    {
        #region Properties
        /// <summary>
        /// 值的类型
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.PublicAndPrivate)]
        public string StoredValueTypeStr { get; set; }
        /// <summary>
        /// 值的记录模式
        /// </summary>
        public StoredMode StoredValueMode { get; set; }
        /// <summary>
        /// 数据实际存储的列
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.PublicAndPrivate)]
        public string RealColName { get; set; }

        /// <summary>
        /// The key the item collection indexes by, ignoring case; it must be non-empty for the item
        /// to be added there.
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.PublicAndPrivate)]
        public  string Name { get; set; }
        [ScriptVisible(ScriptVisibleLevel.PublicAndPrivate)]
        public string Expression { get; set; }

        #endregion

        #region get from dataCenter
          /// <summary>
        /// 描述
        /// </summary>
        [ScriptVisible]
        public string Description
        {
            get
            {
                // Asks the DataCenter singleton for the "Description" member of ObjectPath on
                // every read; the string cast lets null through but throws for a non-string value.
                return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "Description");
            }
            set
            {
                // Written through the base class's UpdateObjectValue; nothing is cached here, so
                // the next read goes back to the DataCenter.
                UpdateObjectValue("Description", value);
            }
        }

        #endregion 
    }
}
