using System.Threading;
using LantaDex.ReportComponent.SerializeTemplate;

namespace LantaDex.ReportComponent.Behavior
{
    /// <summary>
    /// Counts the workers running. Each finished worker signals that one is free; when none is
    /// left running the "all done" event given at construction is set.
    /// </summary>
    public abstract class WorkerManagerBase
    {
        private readonly AutoResetEvent allDone;
        private readonly AutoResetEvent workerFree = new AutoResetEvent(false);
        private readonly object sync = new object();
        private int running;

        protected WorkerManagerBase(AutoResetEvent allDone)
        {
            this.allDone = allDone;
        }

        /// <summary>
        /// Counts a worker as started.
        /// </summary>
        protected void OnStarted()
        {
            lock (sync)
            {
                running++;
            }
        }

        /// <summary>
        /// Called by a worker when its task is done.
        /// </summary>
        public void Complete()
        {
            lock (sync)
            {
                if (running > 0)
                {
                    running--;
                }
                if (running == 0)
                {
                    allDone.Set();
                }
            }
            workerFree.Set();
        }

        /// <summary>
        /// Waits until a running worker finished; returns at once when none is running. Sets the
        /// "all done" event when no worker is left running.
        /// </summary>
        public void WaitForAvailableWorker()
        {
            bool busy;
            lock (sync)
            {
                busy = running > 0;
            }
            if (busy)
            {
                workerFree.WaitOne();
            }
            lock (sync)
            {
                if (running == 0)
                {
                    allDone.Set();
                }
            }
        }
    }

    /// <summary>
    /// Hands row clone tasks to the workers.
    /// </summary>
    public class DataRowCloneMgr : WorkerManagerBase
    {
        public DataRowCloneMgr(AutoResetEvent allDone)
            : base(allDone)
        {
        }

        /// <summary>Starts the worker on the task.</summary>
        public void StartWorker(DataRowCloneWorker worker, RowTasks task)
        {
            OnStarted();
            worker.ExcuteAsync(task, this);
        }
    }

    /// <summary>
    /// Hands cell resolving tasks to the workers.
    /// </summary>
    public class GridResolveWorkerMgr : WorkerManagerBase
    {
        public GridResolveWorkerMgr(AutoResetEvent allDone)
            : base(allDone)
        {
        }

        /// <summary>Starts the worker on the cells.</summary>
        public void StartWorker(GridResolveWorker worker, CellInfo[] task)
        {
            OnStarted();
            worker.ExcuteAsync(task, this);
        }
    }
}
