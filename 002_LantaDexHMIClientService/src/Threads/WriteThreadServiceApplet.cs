/*
 * Collects queued value writes and sends them to the server in one call per interval. AddWriteTask
 * only adds to the queue. The base class thread drains the queue every WriteTimeout milliseconds
 * (100 by default), turns each item into a Message string and passes the whole batch to
 * ProjectService.SetObjectValues.
 */
using DIAView.Common.Interface;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Service;
using System.Threading;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;

namespace LantaDex.HMI.ClientService.Threads
{
    internal class WriteThreadServiceApplet : ThreadServiceAppletBase
    {
        private ConcurrentQueue<DataValueItem> _items;
        static WriteThreadServiceApplet _serviceApplet;

        string writeOunt;
        public WriteThreadServiceApplet(AutoResetEvent autoset)
        {
            _autoSet = autoset;
            _items = new ConcurrentQueue<DataValueItem>();
            // Read once at construction. A non-numeric value makes the interval conversion throw
            // inside the thread loop.
            writeOunt = ConfigurationManager.AppSettings["WriteTimeout"];
            ThreadName = "Write Process";
        }

        public void AddWriteTask(DataValueItem info)
        {
            _items.Enqueue(info);
        }

        public override int GetTotalMilliSecond()
        {
            if (!string.IsNullOrEmpty(writeOunt))
            {
                return System.Convert.ToInt32(writeOunt);
            }
            return 100;
        }

        public override void ExcuteThreadAction(object obj)
        {
            // While paused, queued writes are kept and sent after ReStart.
            if (IsPause || _items.Count == 0)
            {
                return;
            }
            // Drains only the count seen at this point, so items added during this pass wait for
            // the next tick. Example: 3 queued items give one SetObjectValues call with 3 strings.
            int count = _items.Count;
            List<string> messages = new List<string>();
            for (int i = 0; i < count; i++)
            {
                DataValueItem item = new DataValueItem();
                if (_items.TryDequeue(out item))
                {

                    // Each item becomes a message carrying its object path, its property name and
                    // its value wrapped in a TransferObject.
                    Message message = new Message(item.ObjectPath, item.PropertyName, new TransferObject<object>() { Value = item.Value });
                    messages.Add(message.ToString());
                }
            }
            ProxyLogger.Trace("###Write Variable Value:" + string.Join(",", messages));
            ProjectService.GetInstance().SetObjectValues(messages);
        }

        public override void Stop()
        {
            base.Stop();
            // Once the thread has stopped, any pending writes are discarded without being sent.
            DataValueItem item = new DataValueItem();
            while (_items.TryDequeue(out item))
            {
                item = new DataValueItem();
            }
        }
    }
}
