/*
 * Hands queued CellInfo tasks to resolve workers in batches of up to TaskByThread and blocks the
 * calling thread until the queue is empty. Callers fill taskInfoList with AddSingleTask or
 * AddTasks, then call ParseWorkerThread with the ResolveChain to use. ExitWorkerThread drops the
 * pending tasks and waits for running batches to end.
 */
using LantaDex.ReportComponent.ResolveTag;
using LantaDex.ReportComponent.SerializeTemplate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
namespace LantaDex.ReportComponent.Behavior
{
    public class GridTasksManagement
    {
        private const int TaskByThread = 1000;
        private GridResolveWorker[] works;

        public List<CellInfo> taskInfoList = new List<CellInfo>();

        public GridTasksManagement()
        {
        }

        /// <summary>
        /// 添加计算任务
        /// </summary>
        /// <param name="cell"></param>
        public void AddSingleTask(CellInfo cell)
        {
            this.taskInfoList.Add(cell);
        }

        public void AddTasks(List<CellInfo> cell)
        {
            this.taskInfoList.AddRange(cell);
        }

        /// <summary>
        /// 停止计算线程
        /// </summary>
        public void ExitWorkerThread()
        {
            // Pending tasks are dropped, but each worker's current batch is still waited for.
            this.taskInfoList.Clear();
            if (works == null || works.Length == 0)
            {
                return;
            }
            foreach (var item in works)
            {
                item.ExitWork();
            }
        }

        private bool IsExistRunningThread()
        {
            if (works == null || works.Length == 0)
            {
                return false;
            }

            foreach (var item in works)
            {
                if (item.IsBusy)
                {
                    return true;
                }
            }
            return false;
        }

        public void ParseWorkerThread(ResolveChain resolve)
        {
            if (IsExistRunningThread())
            {
                return;
            }
            // A new single worker is created on each call. A call made while a previous worker is
            // still busy returns at once and leaves the queue untouched.
            works = new GridResolveWorker[1];
            for (int i = 0; i < works.Length; i++)
            {
                works[i] = new GridResolveWorker(i, resolve);
            }
            AutoResetEvent mgrEvent = new AutoResetEvent(false);
            GridResolveWorkerMgr mgr = new GridResolveWorkerMgr(mgrEvent);
            bool isContinue = true;
            while (isContinue)
            {

                foreach (GridResolveWorker item in works)
                {
                    if (item.ReadyForProcessing)
                    {

                        // When the queue is empty the inner loop stops, but the wait for a free
                        // worker below still runs once more before the outer loop ends.
                        if (taskInfoList.Count == 0)
                        {
                            isContinue = false;
                            break;
                        }

                        CellInfo[] tasks;
                        // Batches are taken from the front, so 2500 queued tasks go out as 1000,
                        // 1000 and 500.
                        if (taskInfoList.Count < TaskByThread)
                        {
                            tasks = taskInfoList.GetRange(0,taskInfoList.Count).ToArray();
                        }
                        else
                        {
                            tasks = taskInfoList.GetRange(0, TaskByThread).ToArray();
                        }
                        taskInfoList.RemoveRange(0,tasks.Length);
                        mgr.StartWorker(item, tasks);
                        mgrEvent.Reset();
                    }
                }
                mgr.WaitForAvailableWorker();
            }
            // After the last batch has started, waits up to 10 seconds on the manager's event
            // before returning.
            mgrEvent.WaitOne(TimeSpan.FromSeconds(10), false);

        }
    }
}
