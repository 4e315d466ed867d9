/*
 * Owns the client's worker threads as one singleton. The constructor creates two receive threads,
 * one for current values and one for process values, and a write thread and a heartbeat thread are
 * created on first use. Start, Stop, Pause and ReStart fan out to these threads. Subscription
 * tasks go to the receive thread whose IsCurrent flag matches the item.
 */
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Model;
using System.Collections.Generic;
using System.Linq;
namespace LantaDex.HMI.ClientService.Threads
{
    internal class ThreadServiceManager : IServiceApplet
    {
        List<IReceiveServiceApplet> _receiveThreads;
        WriteThreadServiceApplet _writeService;
        HeartBeatServiceApplet _beatService;
        static ThreadServiceManager _applet;
        private ThreadServiceManager()
        {
            _receiveThreads = new List<IReceiveServiceApplet>();

            // Each receive thread gets its own unsignalled event. Stop relies on the list holding
            // exactly these two threads in this order.
            _receiveThreads.Add(new ReceiveCurrentServiceApplet(new System.Threading.AutoResetEvent(false)));
            _receiveThreads.Add(new ReceiveProccesServiceApplet(new System.Threading.AutoResetEvent(false)));
        }
        public WriteThreadServiceApplet WriteService
        {
            get
            {
                // Created lazily, so reading WriteService in Pause, Stop or anywhere else creates
                // the thread object if it does not exist yet.
                if (_writeService == null)
                {
                    _writeService = new WriteThreadServiceApplet(new System.Threading.AutoResetEvent(false));
                }
                return _writeService;
            }
        }
        public HeartBeatServiceApplet BeatService
        {
            get
            {
                if (_beatService == null)
                {
                    _beatService = new HeartBeatServiceApplet(new System.Threading.AutoResetEvent(false));
                }
                return _beatService;
            }
        }

        public static ThreadServiceManager GetInstance()
        {
            if (_applet == null)
            {
                _applet = new ThreadServiceManager();
            }
            return _applet;
        }

        public void Start()
        {
            // The write and heartbeat threads start even when there are no receive threads.
            WriteService.Start();
            BeatService.Start();
            if (_receiveThreads==null|| _receiveThreads.Count==0)
            {
                return;
            }
            _receiveThreads.ForEach(w =>
            {
                w.Start();
            });
        }
        /// <summary>
        /// Reads the first two receive threads by index and casts them to ThreadServiceAppletBase,
        /// so the list must hold exactly these two. All four threads are stopped before any is
        /// disposed, so each thread reference is kept until its own Stop has finished waiting.
        /// </summary>
        public void Stop()
        {
            if (_receiveThreads == null || _receiveThreads.Count == 0)
            {
                return;
            }
            (_receiveThreads[0] as ThreadServiceAppletBase).Stop();
            (_receiveThreads[1] as ThreadServiceAppletBase).Stop();
            WriteService.Stop();
            BeatService.Stop();

            (_receiveThreads[0] as ThreadServiceAppletBase).Dispose();
            (_receiveThreads[1] as ThreadServiceAppletBase).Dispose();
            WriteService.Dispose();
            BeatService.Dispose();
        }
        /// <summary>
        /// Only receive threads that are DispatchThreadServiceApplet are flagged. Paused threads
        /// keep looping but skip their work, and pending writes stay queued until ReStart.
        /// </summary>
        public void Pause()
        {
            if (_receiveThreads != null && _receiveThreads.Count > 0)
            {
                foreach (var w in _receiveThreads)
                {
                    if (w is DispatchThreadServiceApplet)
                    {
                       (w as DispatchThreadServiceApplet).IsPause=true;
                    }
                }
            }
            WriteService.IsPause = true;
            BeatService.IsPause = true;
            
           
        }
        /// <summary>
        /// Clears the same pause flags that Pause sets.
        /// </summary>
        public void ReStart()
        {
            if (_receiveThreads != null && _receiveThreads.Count > 0)
            {
                foreach (var w in _receiveThreads)
                {
                    if (w is DispatchThreadServiceApplet)
                    {
                        (w as DispatchThreadServiceApplet).IsPause=false;
                    }
                }
            }
            WriteService.IsPause = false;
            BeatService.IsPause = false;
        }
        public void AddTask(SubscibeItem item)
        {
            if (_receiveThreads==null||_receiveThreads.Count==0)
            {
                return;
            }
            // The first receive thread with a matching IsCurrent takes the item. If none matches,
            // the item is silently dropped.
            var task = _receiveThreads.Find(w => w.IsCurrent == item.IsCurrent);
            if (task!=null)
            {
                task.AddTask(item);
            }
        }

        public void RemoveTask(uint id)
        {
            if (_receiveThreads == null || _receiveThreads.Count == 0)
            {
                return;
            }
            // Every receive thread is asked; only the one holding the id acts on it.
            _receiveThreads.ForEach(w => w.RemoveTask(id));
        }

        public bool IsExistsForObject(string objectPath)
        {
            if (_receiveThreads == null || _receiveThreads.Count == 0)
            {
                return false;
            }
            // True if any receive thread holds a subscription whose paths include objectPath.
            return _receiveThreads.Any(w => w.IsExistsForObject(objectPath));
        }
    }
}
