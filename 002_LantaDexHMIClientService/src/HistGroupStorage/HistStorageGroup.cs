/*
 * Script-facing model of one history storage group, filled from JSON by
 * HistGroupStorageApplet.InitRootGroup. It owns its child items and its condition holder, and it
 * offers a name indexer over the items. Description reads go to DataCenter and WriteValue goes to
 * the project service, both by ObjectPath, instead of to local fields.
 */
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.ClientService.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using Script = DIAView.Common.Script;

namespace LantaDex.HMI.ClientService.HistGroupStorage
{
    public class HistStorageGroup : ProxyBase
    {
        /// <summary>
        /// 存储记录分组
        /// </summary>
        public HistStorageGroup()
        {
            // Both are created up front, so a group built through this constructor never has a
            // null item list or condition holder.
            this.ChildHistRecordItems = new List<HistStorageItem>();
            this.HistConditions = new HistStorageConditions();
        }

        [Script.ScriptVisibleAttribute(Script.ScriptVisibleLevel.Outer)]
        public string Name { get; set; }

        [Script.ScriptVisibleAttribute(Script.ScriptVisibleLevel.Outer)]
        public string TableName { get; set; }
        /// <summary>
        /// 存储记录存储过程唯一id值
        /// </summary>
        public int UniqueIdentifier { get; set; }


        /// <summary>
        /// 说明
        /// </summary>
        [Script.ScriptVisibleAttribute]
        public string Description { get {
                // Read from DataCenter by ObjectPath on every access, so the value reflects that
                // store; there is no backing field.
                return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "Description");   
            }
            set
            {
                UpdateObjectValue("Description", value);
            }
        }

        /// <summary>
        /// 存储记录属性
        /// </summary>
        public List<HistStorageItem> ChildHistRecordItems { get; set; }

        public HistStorageConditions HistConditions { get; set; }

        public HistDbClear HistDbClear { get; set; }

        public HistDbConn HistDbConn { get; set; }

        public object this[string name] { 
            get
            {
                // Returns the first child item whose Name equals name, or null when none does.
                var retItem = ChildHistRecordItems.FirstOrDefault(o => o.Name.Equals(name));
                if (retItem != null && retItem.Name == null) return null;
                return retItem;
            }
        }

        public void WriteValue(string propertyName,object value)
        {
            // Writes through the project service by this group's ObjectPath; no local property is
            // changed by this call.
            Service.ProjectService.GetInstance().SetObjectValue(this.ObjectPath, propertyName, value);
        }
    }
}
