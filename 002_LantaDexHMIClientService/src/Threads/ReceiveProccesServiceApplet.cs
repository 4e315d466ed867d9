/*
 * Subscription thread for process data: each item added is registered with the server as a
 * subscription and kept under the id the server returns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Service;
using DIAView.Common.Project;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Resources;
using LantaDex.HMI.ClientService.Loggers;
using DIAView.Common.Interface;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Helper;

namespace LantaDex.HMI.ClientService.Threads
{
    class ReceiveProccesServiceApplet : DispatchThreadServiceApplet
    {
        public ReceiveProccesServiceApplet(AutoResetEvent autoSet)
        {
            _autoSet = autoSet;
            IsCurrent = false;
            ThreadName = "Receive Process";
        }

        public override void AddTask(SubscibeItem item)
        {
            item.SubscribeId = ProjectService.GetInstance().AddSubscribe(item.ObjectPaths.ToArray(), item.IsCurrent);
            // TryAdd keeps any entry already stored under the same id instead of replacing it.
            _items.TryAdd(item.SubscribeId, item);
        }
    }
}
