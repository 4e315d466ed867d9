/*
 * Keeps one shared list of data request tasks, each tagged with a ServiceEnum, and lets callers
 * look up a task either by a subscription's first object path or by service type directly.
 * GetInstance creates the single manager on first use. Tasks are added with Add and found with
 * FindTask, which returns the first match or null. Dispose empties the list but leaves the
 * instance in place. GetSubcibeData asks the project service for the messages held under a
 * subscription's id, passing the task along.
 */
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.HMI.ClientService.Threads
{
    /// <summary>
    /// 数据请求线程
    /// </summary>
    class DataQueueManager : IDisposable
    {

        private static DataQueueManager queueCaches;
        private List<IMessageType> _task = new List<IMessageType>();


        private DataQueueManager()
        {
        }
        public static DataQueueManager GetInstance()
        {
            if (queueCaches == null)
            {
                queueCaches = new DataQueueManager();
            }

            return queueCaches;
        }

        /// <summary>
        /// 添加任务
        /// </summary>
        /// <param name="task"></param>
        public void Add(IMessageType task)
        {
            _task.Add(task);

        }

        /// <summary>
        /// 根据订阅数据类型查找数据请求任务，如果为变量则是Process线程，否则为Current线程
        /// </summary>
        /// <param name="item">订阅数据项</param>
        public IMessageType FindTask(SubscibeItem item)
        {
            // Only the first object path decides the type, so ObjectPaths must hold at least one
            // entry. A path with none of the three prefixes, for example "Tags.A", falls back to
            // ProcessVariable. Matching ignores case, so "VAR.x" counts as a variable.
            ServiceEnum serviceType = ServiceEnum.ProcessVariable;
            if (item.ObjectPaths.First().ToLower().StartsWith("var."))
            {
                serviceType = ServiceEnum.ProcessVariable;
            }
            else if (item.ObjectPaths.First().ToLower().StartsWith("alarms"))
            {
                serviceType = ServiceEnum.Alarm;
            }
            else if (item.ObjectPaths.First().ToLower().StartsWith("recipe"))
            {
                serviceType = ServiceEnum.Recipe;
            }

                return _task.Find(new Predicate<IMessageType>(w => w.MessageType == serviceType));
        }

        /// <summary>
        /// 根据服务类型查找数据请求任务
        /// </summary>
        /// <param name="item">订阅数据项</param>
        public IMessageType FindTask(ServiceEnum serviceTpye)
        {
            return _task.Find(new Predicate<IMessageType>(w => w.MessageType == serviceTpye));
        }

        public void Dispose()
        {
            _task.Clear();
        }
    }

    /// <summary>
    /// 获取返回数据接口
    /// </summary>
    class GetSubcibeData : IGetSubscribeData
    {
        public DIAView.Common.Project.Message[] GetData(SubscibeItem item,IMessageType itask)
        {
            return Service.ProjectService.GetInstance().GetSubscribeAllValues(item.SubscribeId, itask);
        }
    }
}
