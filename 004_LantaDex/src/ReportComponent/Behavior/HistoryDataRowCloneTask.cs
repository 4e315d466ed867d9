/*
 * A single shared instance hands RowTasks row ranges to four DataRowCloneWorker threads, one range
 * per worker at a time. It blocks the calling thread until the list is empty. Callers queue ranges
 * with AddSingleTask or AddTasks and then call ParseWorkerThread.
 */
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading;

namespace LantaDex.ReportComponent.Behavior
{
    public class HistoryDataRowCloneTask
    {
        private static HistoryDataRowCloneTask manageTasks;

        /// <summary>
        /// Creates the instance on the first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static HistoryDataRowCloneTask CreateSingleInstance()
        {
            if (manageTasks == null)
            {
                manageTasks = new HistoryDataRowCloneTask();
            }
            return manageTasks;
        }


        public const int TaskByThread = 1000;
        private DataRowCloneWorker[] works;

        public List<RowTasks> taskInfoList = new List<RowTasks>();

        private HistoryDataRowCloneTask()
        {
        }

        /// <summary>
        /// 添加计算任务
        /// </summary>
        /// <param name="cell"></param>
        public void AddSingleTask(RowTasks cell)
        {
            this.taskInfoList.Add(cell);
        }

        public void AddTasks(List<RowTasks> cell)
        {
            this.taskInfoList.AddRange(cell);
        }

        /// <summary>
        /// 停止计算线程
        /// </summary>
        public void ExitWorkerThread()
        {
            // Unlike GridTasksManagement, pending ranges stay in the list; this only waits for
            // each worker's current range to end.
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

        public void ParseWorkerThread()
        {
            if (IsExistRunningThread())
            {
                return;
            }
            // Four new workers are created per call. A call made while any previous worker is busy
            // returns at once.
            works = new DataRowCloneWorker[4];
            for (int i = 0; i < works.Length; i++)
            {
                works[i] = new DataRowCloneWorker(i);
            }
            AutoResetEvent mgrEvent = new AutoResetEvent(false);
            DataRowCloneMgr mgr = new DataRowCloneMgr(mgrEvent);
            bool isContinue = true;
            while (isContinue)
            {

                foreach (DataRowCloneWorker item in works)
                {
                    if (item.ReadyForProcessing)
                    {

                        if (taskInfoList.Count == 0)
                        {
                            isContinue = false;
                            break;
                        }

                        // Ranges are taken in queue order, one per free worker, and removed from
                        // the list before the worker starts.
                        RowTasks tasks = taskInfoList[0];
                        taskInfoList.Remove(tasks);
                        mgr.StartWorker(item, tasks);
                        mgrEvent.Reset();
                    }
                }

                // This wait also runs once more after the list empties, before the loop ends.
                mgr.WaitForAvailableWorker();
            }
            // Waits up to four minutes on the manager's event before returning.
            mgrEvent.WaitOne(TimeSpan.FromMinutes(4), false);
        }
    }

    /// <summary>
    /// One range of rows, given to a worker as a single task.
    /// </summary>
    public class RowTasks
    {
        public int StartRow { get; set; }
        public int EndRow { get; set; }
    }
}
