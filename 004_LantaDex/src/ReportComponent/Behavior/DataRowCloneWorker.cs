/*
 * Runs one unit of work on its own named thread and reports back to a manager when the work ends.
 * ExcuteAsync stores the task and the manager under a lock and then starts a fresh thread. The
 * thread body checks that a task was given and calls the manager's Complete. IsBusy and
 * ReadyForProcessing are exact opposites; both read the thread state under the same lock, so a
 * caller can pick an idle worker before handing it the next task.
 */
using LantaDex.ReportComponent.Model;
using System.IO.MemoryMappedFiles;
using System.Threading;

namespace LantaDex.ReportComponent.Behavior
{
    public class DataRowCloneWorker
    {
        private RowTasks cellTasks;

        private DataRowCloneMgr workerMgr;

        private Thread excuteThread;

        /// <summary>
        /// Used here only to name the thread, so index 3 gives "Resolve Worker Thread 3".
        /// </summary>
        private int workIndex = 0;
        private object thisSecton = new object();

        public DataRowCloneWorker(int index)
        {
            workIndex = index;
        }

        public void ExcuteAsync(RowTasks task, DataRowCloneMgr onComplete)
        {
            lock (thisSecton)
            {
                workerMgr = onComplete;
                cellTasks = task;
                excuteThread = new Thread(ExcuteThread);
                excuteThread.Name = "Resolve Worker Thread " + workIndex.ToString();
                excuteThread.Start();
            }
        }

        public void ExitWork()
        {
            if (excuteThread != null)
            {
                excuteThread.Abort();
            }
        }

        public void ExcuteThread()
        {
            // When no task was given, the thread ends without calling Complete, so the manager is
            // never told that this run finished.
            if (cellTasks == null)
                return;
            workerMgr.Complete();
        }

        public bool IsBusy
        {
            get
            {
                lock (thisSecton)
                {
                    return excuteThread != null && excuteThread.ThreadState != ThreadState.Stopped;

                }
            }
        }

        public bool ReadyForProcessing
        {
            get
            {
                lock (thisSecton)
                {
                    return excuteThread == null || excuteThread.ThreadState == ThreadState.Stopped;

                }
            }
        }
    }
}
