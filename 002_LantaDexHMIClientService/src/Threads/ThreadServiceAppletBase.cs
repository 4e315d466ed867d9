/*
 * Runs a background loop that sleeps for GetTotalMilliSecond, then calls ExcuteThreadAction, and
 * repeats until Stop sets a flag. Subclasses supply the action, the interval and the
 * AutoResetEvent that the loop signals on exit and that Stop waits on. IsPause is only a flag for
 * subclasses to check; the loop itself keeps running while paused.
 */
using System.Threading;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Loggers;

namespace LantaDex.HMI.ClientService.Threads
{
    internal abstract class ThreadServiceAppletBase : IServiceApplet
    {
        /// <summary>
        /// Set by subclasses. When it is null, Stop returns without waiting for the thread.
        /// </summary>
        protected AutoResetEvent _autoSet;
        const int _initWaitTime = 50;
        private Thread _totalThread;
        private bool _isStop;
        public AutoResetEvent StopEvent
        {
            get
            {
                return _autoSet;
            }
        }
        public bool IsPause
        {
            get;
            set;
        }
        public virtual void Stop()
        {
            _isStop = true;
            // If the thread was never started or no event was provided, there is nothing to wait
            // for.
            if (_totalThread == null || _autoSet==null)
                return;
            if (_totalThread.ThreadState == ThreadState.WaitSleepJoin)
            {
                _totalThread.Interrupt();
            }
            // Waits at most one second. With a longer interval the thread may still be sleeping
            // when Stop returns; it exits after that sleep when it sees the flag.
            _autoSet.WaitOne(1000);
            ProxyLogger.Info(GetType().Name + " stopped.");
        }
        public void Dispose()
        {
            // Only drops the thread reference, so a later Start creates a new thread.
            _totalThread = null;
        }
        public virtual int GetTotalMilliSecond()
        {
            return _initWaitTime;
        }

        public virtual void Start()
        {
            // A live thread is reused, so repeated Start calls do not add threads.
            if (_totalThread == null || !_totalThread.IsAlive)
            {
                _isStop = false;
                _totalThread = new Thread(ThreadFun);
                _totalThread.IsBackground = true;
                _totalThread.Start();
            }
        }
        private void ThreadFun(object obj)
        {
            try
            {
                while (!_isStop)
                {
                    // The sleep comes first, so the first action runs one full interval after
                    // Start.
                    Thread.Sleep(GetTotalMilliSecond());
                    if (_isStop)
                    {
                        break;
                    }
                    else
                    {
                        ExcuteThreadAction(obj);
                    }
                }
                // Tells Stop that the loop has exited. An exception skips this step, so Stop waits
                // until its timeout.
                if (_autoSet != null)
                {
                    _autoSet.Set();
                }
                ProxyLogger.Info(GetType().Name + " thread exit.");
            }
            catch (System.Exception e)
            {
                ProxyLogger.Error(e);
            }
        }
        protected string ThreadName
        {
            get;
            set;
        }

        public virtual void ExcuteThreadAction(object obj)
        {

        }
    }
}
