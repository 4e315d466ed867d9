/*
 * Buffers process-variable updates per subscription so they can be collected later. UpdateData
 * wraps each incoming message as a VariableScribleItem and appends it to a concurrent queue keyed
 * by the subscription id. FindItems drains the queue for a key and returns what it took. The
 * queues live in the shared Items dictionary, where producers and consumers on different threads
 * meet.
 */
using LantaDex.HMI.ClientService.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Interface;
using DIAView.Common.Interface;
using Newtonsoft.Json;
using LantaDex.HMI.ClientService.Loggers;

namespace LantaDex.HMI.ClientService.Variable
{
    internal class VariableProcessTask : IVariableProcess
    {
        const int MaxQueueCount = 5000;//缓冲队列的最大值
        public VariableProcessTask()
        {
            Items = new ConcurrentDictionary<Object, ConcurrentQueue<VariableScribleItem>>();
        }

        #region IMessageTask<ConcurrentQueue<VariableScribleItem>,List<VariableScribleItem>> 成员

        public ConcurrentDictionary<Object, ConcurrentQueue<VariableScribleItem>> Items { get; set; }

        public List<VariableScribleItem> FindItems(Object objectPath)
        {
            // An id that never received an update gives null, while a known id with an empty queue
            // gives an empty list.
            if (Items.ContainsKey(objectPath))
            {
                ProxyLogger.Trace("###VariableProcessTask dictinaroy contains:" + objectPath);
                ConcurrentQueue<VariableScribleItem> queue = Items[objectPath];
                // Only the count taken here is dequeued, so items enqueued in the meantime wait
                // for the next call.
                var size = queue.Count;
                List<VariableScribleItem> lst = new List<VariableScribleItem>();
                for (int i = 0; i < size; i++)
                {
                    VariableScribleItem it = new VariableScribleItem();
                    if (queue.TryDequeue(out it))
                    {
                        lst.Add(it);
                    }
                }
                return lst;
            }
            return null;
        }

        public Message InterceptAopGetDataValueItem(String json)
        {
            return Message.ParsingMessage<ITransferObject>(json);
        }
        public void UpdateData(Message item, SubscibeItem sitem)
        {
            // The payload's public Value property is read by reflection; a payload without one
            // leaves Value null.
            var obj = item.Value.GetType().GetProperty("Value")?.GetValue(item.Value, null);
            VariableScribleItem vitem = new VariableScribleItem()
            {
                TriggerTime = item.TimeStamp,
                VariablePath = item.ObjectPath,
                Value = obj
            };
            // The queue is created on the first update for an id. If two threads race, TryAdd
            // keeps a single queue and both then use it through the indexer.
            if (!Items.Keys.Contains(sitem.SubscribeId))
            {
                ConcurrentQueue<VariableScribleItem> queue = new ConcurrentQueue<VariableScribleItem>();
                Items.TryAdd(sitem.SubscribeId, queue);
            }
            //限制最大队列数
            if (Items[sitem.SubscribeId].Count < MaxQueueCount)
            {
                // Once a queue holds MaxQueueCount entries, the new update is dropped rather than
                // the oldest, until FindItems drains the queue.
                Items[sitem.SubscribeId].Enqueue(vitem);
            }
            ProxyLogger.Trace("###VariableProcessTask add item to list:" + sitem.SubscribeId);
        }

        #endregion

        #region IMessageType 成员

        public ServiceEnum MessageType
        {
            get { return ServiceEnum.ProcessVariable; }
        }

        #endregion
    }
}
