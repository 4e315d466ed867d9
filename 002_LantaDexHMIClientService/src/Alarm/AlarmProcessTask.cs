/*
 * Buffers alarm changes per subscriber and hands them out on request. Incoming JSON becomes a
 * Message holding an AlarmItem. UpdateData then converts that item to a DataRow and enqueues it,
 * tagged with the message's event name, into every subscriber's queue in Items. FindItems is
 * polled with a subscriber id, drains that id's queue and returns the rows grouped into Add,
 * Replace and Remove tables. RemoveItem deletes a subscriber's queue and records the id so later
 * polls for it return null. AddItems enqueues an Add row for the id held in SubscribleId only.
 */
using DIAView.Common.DataMember;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LantaDex.HMI.ClientService.Alarm
{
    class AlarmProcessTask : LantaDex.HMI.ClientService.Interface.IMessageTask< ConcurrentQueue<AlarmDataRowState>,List< AlarmDataTable>>, LantaDex.HMI.ClientService.Interface.IMessageType
    {
        #region 成员变量
        /// <summary>
        /// Zero means no subscriber is set, and AddItems then does nothing.
        /// </summary>
        public  UInt32 SubscribleId = 0;
        /// <summary>
        /// 同步锁
        /// </summary>
        private object IdsLock = new object();
        /// <summary>
        /// Only grows. Once an id is added, FindItems returns null for it from then on. Contains
        /// uses Equals, so the value must match in both type and value.
        /// </summary>
        private List<object> _removedId = new List<object>();
        /// <summary>
        /// 值同步
        /// </summary>
        private ISynchronousAlarmValue _isynchronuousValue;
        /// <summary>
        /// 报警dataset最多存储条数
        /// </summary>
        private int _maxQueueItemCount;
        #endregion 成员变量

        #region 成员属性

        /// <summary>
        ///订阅对象
        /// </summary>
        public ConcurrentDictionary< object, ConcurrentQueue< AlarmDataRowState >> Items { get; set; }

        public int SusbscribleCount;

        /// <summary>
        /// 类型
        /// </summary>
        public ServiceEnum MessageType
        {
            get { return ServiceEnum.Alarm; }
        }
        #endregion 成员属性

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public AlarmProcessTask(ISynchronousAlarmValue isynchronous)
        {
            _isynchronuousValue = isynchronous;
            Items = new ConcurrentDictionary< object, ConcurrentQueue<AlarmDataRowState>>();
            // Each subscriber queue is capped at 5000 rows; UpdateData drops new rows for a full
            // queue.
            _maxQueueItemCount = 5000;
        } 

        #endregion 构造函数

        #region 订阅数据查询
        /// <summary>
        /// 添加订阅对象数据
        /// </summary>
        public void AddItems(LantaDex.HMI.ClientService.Alarm.AlarmItem item)
        {
            if (SubscribleId==0)
            {
                return;
            }
            // Items is concurrent: if another thread adds the key between the check and TryAdd,
            // TryAdd does nothing.
            if (!this.Items.ContainsKey(SubscribleId))
            {
                this.Items.TryAdd(SubscribleId, new ConcurrentQueue<AlarmDataRowState>());
            }
            // Rows added here are marked as Add, so FindItems groups them with additions.
            DataTable template = DataTableToListHelper.ToDataTable(new List<AlarmItem>());
            AlarmDataRowState  row = new AlarmDataRowState() { Data = DataTableToListHelper.ToDataRow<AlarmItem>(item, template), EventName = "Add" };
            this.Items[SubscribleId].Enqueue(row);
        }
        /// <summary>
        /// 移除订阅对象数据
        /// </summary>
        public void RemoveItem(object id)
        {
            ConcurrentQueue<AlarmDataRowState> dd;
            this.Items.TryRemove(id, out dd);
            lock (IdsLock)
            {
                _removedId.Add(id);
            }
        }

        /// <summary>
        /// 从订阅对象数据中查询数据
        /// </summary>
        public List<AlarmDataTable> FindItems(object objectPath)
        {
            lock (IdsLock)
            {
                if (_removedId.Contains(objectPath))
                {
                    return null;
                }
            }
            // Items is keyed by boxed UInt32 values, so the id is converted to match. A value that
            // cannot be converted throws.
            UInt32 id = Convert.ToUInt32(objectPath);
            if (!this.Items.ContainsKey(id))
            {
                // An unknown id is registered on first poll and gets nothing that time. Rows
                // arrive from UpdateData from then on and are returned by the next call.
                this.Items.TryAdd(id, new ConcurrentQueue<AlarmDataRowState>());
                System.Threading.Thread.Sleep(100);
                return null;
            }
            ConcurrentQueue< AlarmDataRowState> queue = this.Items[id];
            // Only the number of rows queued at the start is drained, so rows enqueued during this
            // loop wait for the next poll.
            int loopCount = queue.Count;
            List<DataRow> AddRowStates = new List<DataRow>();
            List<DataRow> RemovedRowStates = new List<DataRow>();
            List<DataRow> ModifiedRowStates = new List<DataRow>();
            for (int i = 0; i < loopCount; i++)
            {
               
                AlarmDataRowState dataRowState = null;
                if (!queue.TryDequeue(out dataRowState))
                {
                    break;
                }
                if (dataRowState.EventName == "Add")
                {
                    AddRowStates.Add(dataRowState.Data);
                }
                else if (dataRowState.EventName == "Replace")
                {
                    ModifiedRowStates.Add(dataRowState.Data);
                }
                else
                {
                    // Any event name other than "Add" or "Replace" is treated as a removal.
                    RemovedRowStates.Add(dataRowState.Data);
                }
            }
            List<AlarmDataTable> AlarmDataTables = new List<AlarmDataTable>();
            // CopyToDataTable throws on an empty sequence, so a table is made only for non-empty
            // groups. An empty queue yields an empty list rather than null.
            if (AddRowStates.Count > 0)
            {
                // The tables always come back in the order Add, Replace, Remove, so the order of
                // events across these groups within one poll is not kept.
                AlarmDataTables.Add(new AlarmDataTable() { Data = AddRowStates.CopyToDataTable(), EventName = "Add" });
            }
            if (ModifiedRowStates.Count > 0)
            {
                AlarmDataTables.Add(new AlarmDataTable() { Data = ModifiedRowStates.CopyToDataTable(), EventName = "Replace" });
            }
            if (RemovedRowStates.Count > 0)
            {
                AlarmDataTables.Add(new AlarmDataTable() { Data = RemovedRowStates.CopyToDataTable(), EventName = "Remove" });
            }
           
            return AlarmDataTables;

        }

        #endregion 订阅数据查询

        #region 处理实时数据

        public Message InterceptAopGetDataValueItem(string json)
        {
    
            return Message.ParsingMessage < LantaDex.HMI.ClientService.Alarm.AlarmItem>(json, true);
        }

        public void UpdateData(Message item, SubscibeItem sitem)
        {
            // With no subscriber queues there is nowhere to deliver, so the item is not converted.
            if (Items.Count==0)
            {
                return;
            }
            var alarmitem = item.Value as LantaDex.HMI.ClientService.Alarm.AlarmItem;
            if (alarmitem == null)
            {
                return;
            }
            // One template is shared by all subscribers, but each queue gets its own row from a
            // separate ToDataRow call.
            DataTable template = DataTableToListHelper.ToDataTable(new List<AlarmItem>());
            foreach (var id in Items)
            {
                AlarmDataRowState row = new AlarmDataRowState() {Data = DataTableToListHelper.ToDataRow(alarmitem, template),  EventName =item.EventName   };
                // A queue already holding 5000 rows gets nothing from this update, and the row is
                // lost for that subscriber.
                if (id.Value.Count < _maxQueueItemCount)
                {
                    id.Value.Enqueue(row);
                }
            }
        }
        #endregion 处理实时数据
    }


    class AlarmDataRow
    {
        public DataRow DataRow { get; set; }
        public string EventName { get; set; }
    }
}
