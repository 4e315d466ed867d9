/*
 * Polls the server on a timer for the values of every subscription held in _items, and hands each
 * returned string to the matching data task. The base class thread calls ExcuteThreadAction once
 * per interval, and the interval comes from the ReadTimeout setting. Removing an item by id also
 * cancels its subscription on the server. Pause stops the polling work, and Stop drops all items
 * after the thread ends.
 */
using DIAView.Common.Log;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.ClientService.Resources;
using LantaDex.HMI.Core.Common;
using System.Collections.Concurrent;
using System.Configuration;
using System.Linq;

namespace LantaDex.HMI.ClientService.Threads
{
    internal class DispatchThreadServiceApplet : ThreadServiceAppletBase, IReceiveServiceApplet
    {
        /// <summary>
        /// Subscriptions keyed by subscription id. ExcuteThreadAction locks this dictionary while
        /// it polls.
        /// </summary>
        protected ConcurrentDictionary<uint, SubscibeItem> _items;
        /// <summary>
        /// Only checked for null here: a null manager turns every poll into a no-op.
        /// </summary>
        private IGetSubscribeData _dataManager;
        public DispatchThreadServiceApplet()
        {
            _items = new ConcurrentDictionary<uint, SubscibeItem>();
            _dataManager = new GetSubcibeData();
            // Read once at construction, so a later change to the setting has no effect on this
            // instance.
            _readOunt = ConfigurationManager.AppSettings["ReadTimeout"];
        }
        string _readOunt;
        public bool IsCurrent
        {
            get;
            protected set;
        }

        public override void ExcuteThreadAction(object obj)
        {
            lock (_items)
            {
                if (_dataManager == null || IsPause)
                    return;

                // Works on a snapshot of the items, so entries added or removed during the loop do
                // not disturb iteration.
                var items = _items.Values.ToList();
                var proxy = LantaDex.HMI.ClientService.Service.ProjectService.GetInstance().ServiceClient as ProjectServiceReference.ProjectServiceClient;
                foreach (var item in items)
                {
                    //重连订阅Id改变，方便记录冲连后获取数据过滤规则
                    var task = DataQueueManager.GetInstance().FindTask(item);
                    // Items with no registered task are skipped without a server call.
                    if (task != null)
                        try
                        {
                            var data = proxy.GetSubscribeValues(item.SubscribeId);

                            if (data == null)
                                continue;
                            foreach (var str in data)
                            {
                                // The task converts each raw string into a Message before updating
                                // the item's data with it.
                                Message msg = task.InterceptAopGetDataValueItem(str);
                                task.UpdateData(msg, item);
                            }
                        }
                        catch (System.Exception e)
                        {
                            // A failure on one item is logged unless suppressed, and the loop then
                            // moves on to the next item.
                            if (!UtilHelper.IsSuppressException(e))
                                ProxyLogger.Error(Resource.ServerLinkError +", "+ e.Message + ", "+ e.StackTrace);
                        }
                }
            }
        }

        public override int GetTotalMilliSecond()
        {
            // Interval in milliseconds between polls. A non-numeric setting makes Convert.ToInt32
            // throw inside the thread loop, whose catch logs the error and ends the loop.
            if (!string.IsNullOrEmpty(_readOunt))
            {
                return System.Convert.ToInt32(_readOunt);
            }
            return 100;
        }

        /// <summary>
        /// Does nothing in this class; derived classes may override it to add items.
        /// </summary>
        public virtual void AddTask(SubscibeItem item)
        {

        }
        public bool IsExistsForObject(string objectPath)
        {
            var items = _items.Values.ToList();
            // Paths compare case-insensitively, so "Line1.Speed" matches "line1.speed".
            return items.Exists(w => w.ObjectPaths.Contains(objectPath, System.StringComparer.OrdinalIgnoreCase));
        }

        public void RemoveTask(uint id)
        {
            using (StopwatchLogger log = new StopwatchLogger("移除订阅项", "Subscribe", "移除订阅项开始"))
            {
                var value = new SubscibeItem();
                // The server subscription is removed only if this applet held the id. The manager
                // can therefore call every receive thread, and only the owner reaches the server.
                if (_items.TryRemove(id, out value))
                {
                    LantaDex.HMI.ClientService.Service.ProjectService.GetInstance().RemoveSubscribe(id);
                    // The stack trace is collected only when stopwatch logging is enabled.
                    if (StopwatchLogger.StopwatchLogEnable)
                    {
                        string trace = StackTraceHelper.GetStackTrace();
                        log.Log($"HMI线程:【{ThreadName}】移除订阅id: {id}, trace: {trace}", "移除订阅项", false);
                    }
                }
            }
        }
        public void SetSubscribelData(IGetSubscribeData _data)
        {
            _dataManager = _data;
        }

        public override void Stop()
        {
            // Stopping first waits up to one second for the poll loop to exit before the items are
            // dropped.
            base.Stop();
            _items.Clear();
        }
    }
}
