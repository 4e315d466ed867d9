/*
 * Runs a batch of CellInfo tasks on its own thread, resolving each one through a ResolveProcess
 * built with the shared ResolveChain, then calls Complete on the GridResolveWorkerMgr. ExcuteAsync
 * sets the batch and starts the thread, and IsBusy and ReadyForProcessing read the thread state
 * under the same lock.
 */
using LantaDex.ReportComponent.SerializeTemplate;
using System.Threading;
using LantaDex.ReportComponent.ResolveTag;
namespace LantaDex.ReportComponent.Behavior
{
    public class GridResolveWorker
    {
        private CellInfo[] cellTasks;
        private GridResolveWorkerMgr workerMgr;
        private Thread excuteThread;
        private int workIndex;

        private ResolveChain chain;
        private object thisSecton = new object();

        public GridResolveWorker(int index,ResolveChain _chain)
        {
            this.workIndex = index;
            this.chain = _chain;
        }

        public void ExcuteAsync(CellInfo[] task, GridResolveWorkerMgr onComplete)
        {
            lock (thisSecton)
            {
                this.workerMgr = onComplete;
                this.cellTasks = task;
                excuteThread = new Thread(ExcuteThread);
                excuteThread.Name = "Resolve Worker Thread " + workIndex;
                excuteThread.Start();

            }
        }

        public void ExitWork()
        {
            // Spins without sleeping until the current thread has stopped, and returns at once if
            // no thread was started.
            do
            {

            } while (IsBusy);
        }

   
        public void ExcuteThread()
        {
            // An empty batch returns without calling Complete.
            if (cellTasks == null || cellTasks.Length == 0)
            {
                return;
            }

            for (int i = 0; i < cellTasks.Length; i++)
            {
                ResolveProcess p = new ResolveProcess(cellTasks[i],chain);
                p.Process();
            }
            workerMgr.Complete();
        }

        public bool IsBusy
        {
            get { lock (thisSecton) { return excuteThread != null && excuteThread.ThreadState != ThreadState.Stopped; } }
        }

        public bool ReadyForProcessing
        {
            get { lock (thisSecton) { return excuteThread == null || excuteThread.ThreadState == ThreadState.Stopped; } }
        }
    }
}
