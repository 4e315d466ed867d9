/*
 * Single entry point for creating and removing subscriptions. Current-value subscriptions go to
 * the shared DataCenter, and all others become SubscibeItem tasks on the receive threads.
 */
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Service;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace LantaDex.HMI.ClientService.Threads
{
    public class SubPubScribeService : ISubscibeItem
    {
        private static SubPubScribeService _service;
        private SubPubScribeService() { }

        /// <summary>
        /// Creates the instance on the first call and returns that same instance afterwards.
        /// </summary>
        public static SubPubScribeService GetInstance()
        {
            if (_service == null)
            {
                _service = new SubPubScribeService();
            }
            return _service;
        }
        public uint Subscrible(List<string> objectPath,bool isCurrent)
        {
            // For current values the returned id is DataCenter's own SubscribeId, not one created
            // for this call.
            if (isCurrent)
            {
                DataCenter.GetInstance().AddSubscribe(objectPath);
                return DataCenter.GetInstance().SubscribeId;
            }
            ProxyLogger.Trace("###Add Subscrible Task:" + string.Join(",", objectPath) + ","+isCurrent.ToString());
            var item = new SubscibeItem()
            {
                ObjectPaths = new ConcurrentBag<string>(objectPath),
                IsCurrent = isCurrent
            };
            // The manager hands the item to the receive thread whose IsCurrent matches the item's
            // flag, which is false on this path. If no thread matches, the item is dropped.
            ThreadServiceManager.GetInstance().AddTask(item);
            return item.SubscribeId;
        }

        public void RemoveSubScirble(uint id)
        {
            ProxyLogger.Trace("###Remove Subscrible:" + id.ToString());
            // Sent to every receive thread; only the thread holding the id removes it and cancels
            // it on the server.
            ThreadServiceManager.GetInstance().RemoveTask(id);
        }

        public bool ReSubscribe(uint subid, List<string> paths, bool isClearOld)
        {
            return ProjectService.GetInstance().ReSubscribe(subid, paths, isClearOld);
        }
    }
}
