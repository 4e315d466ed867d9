/*
 * Runs a background retry loop that restores the link to the server after it drops. StartReconnect
 * clears the project's connection flag and hands InvokeConnect to the thread pool. The loop waits
 * a configured delay, makes batches of attempts through Connect, and refreshes ReconnDelayText
 * about once a second for display. Connect accepts the link only when the server reports the same
 * project start time as the loaded configuration; otherwise it disconnects and raises
 * ShowServerError. The loop ends on success, on that error, or once the configured duration has
 * passed.
 */
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Model;
using System;
using System.Threading;

namespace LantaDex.HMI.ClientService.Service
{
    /// <summary>
    /// A single shared instance comes from GetInstance; its properties are set from the pool thread
    /// running InvokeConnect.
    /// </summary>
    public class ReConnectHelper : DIAView.Common.Helpers.NotifyPropertyChanged
    {
        private Timer _timer;
        private static ReConnectHelper _instance;
        private DateTime _nextReconnTime;
        private string _text;
        private bool _showServerError;

        public static ReConnectHelper GetInstance()
        {
            return _instance ?? (_instance = new ReConnectHelper());
        }

        public void StartReconnect()
        {
            // The flag is cleared before the worker starts so the project reads as disconnected
            // while retrying; the loop sets it again after each attempt.
            Project.GetInstance().ConStatus = false;
            ThreadPool.QueueUserWorkItem(InvokeConnect);
        }

        public string ReconnDelayText
        {
            get { return _text; }
            set
            {
                _text = value;
                // Unlike ShowServerError, this notifies on every set, even when the text is
                // unchanged.
                OnPropertyChanged("ReconnDelayText"); 
            }
        }

        public bool ShowServerError
        {
            get { return _showServerError; }
            set
            {
                if (_showServerError != value)
                {
                    _showServerError = value;
                    OnPropertyChanged("ShowServerError");
                }
            }
        }

        private void SetDelayText(DateTime startTime, DateTime stopTime, ProjectInfo setting)
        {
            // A duration of 0 means no time limit, so the elapsed time is shown. A positive
            // duration counts down to stopTime and switches to ServerLinkError after it. A
            // negative duration leaves the text unchanged.
            if (setting.HmiReconnectDuration == 0)
            {
                var span = DateTime.Now - startTime;               
                ReconnDelayText = Resources.Resource.Reconnecting + "," +
                                  string.Format(Resources.Resource.ReconnectedTime, string.Format("{0:hh\\:mm\\:ss}", span));               
            }
            else if (setting.HmiReconnectDuration > 0)
            {
                if (DateTime.Now < stopTime)
                {
                    var span = stopTime - DateTime.Now;
                    ReconnDelayText = string.Format("{0}, {1:hh\\:mm\\:ss}",
                        Resources.Resource.Reconnecting, span);
                }
                else
                {
                    ReconnDelayText = Resources.Resource.ServerLinkError;
                }
            }
        }

        private void StartDelay(ProjectInfo setting)
        {
            // For example, a delay of 30 makes the next attempt due 30 seconds from now. The sleep
            // is always one second, because the loop polls _nextReconnTime instead of sleeping the
            // full delay.
            _nextReconnTime = DateTime.Now.AddSeconds(setting.HmiReconnectDelay);
            Thread.Sleep(1000);
        }

        /// <summary>
        /// 获取时间范围，返回双元组Tuple 。第一个时间是开始时间，第二个时间是结束时间
        /// 如果HmiReconnectDuration为0，则没有结束时间（DateTime.MaxValue）。
        /// </summary>
        public Tuple<DateTime, DateTime> GetStartAndStopConnTime()
        {
            //启动时间
            var setting = Project.GetInstance().ProjectConfigInfo.Project;
            var startConnTime = DateTime.Now;
            //停止时间
            var stopConnTime = (setting.HmiReconnectDuration > 0)
                ? startConnTime.AddMinutes(setting.HmiReconnectDuration)
                : DateTime.MaxValue;

            return new Tuple<DateTime, DateTime>(startConnTime, stopConnTime);
        }

        private void InvokeConnect(object state)
        {
            var setting = Project.GetInstance().ProjectConfigInfo.Project;
            //重试次数
            var reconnTimes = setting.HmiConnRetry;
            // stopConnTime is DateTime.MaxValue when no duration is set, so the timeout branch
            // below is never reached in that case.
            Tuple<DateTime, DateTime> timeSpan = GetStartAndStopConnTime();
            // 开始时间
            var startConnTime = timeSpan.Item1;
            var stopConnTime = timeSpan.Item2;
      
            //重试计数器
            var count = 0;
            SetDelayText(startConnTime, stopConnTime, setting);
            StartDelay(setting);
            SetDelayText(startConnTime, stopConnTime, setting);
            while (true)
            {
                if (DateTime.Now >= _nextReconnTime)
                {
                    Project.GetInstance().ConStatus = Connect();
                    SetDelayText(startConnTime, stopConnTime, setting);
                    // count cycles from 1 to reconnTimes. With HmiConnRetry 3 it runs 1, 2, 3 and
                    // then back to 1, so a new delay starts after every third failed attempt. With
                    // 0 it keeps growing, and every attempt is followed by a delay.
                    count = count == reconnTimes ? 1 : count + 1;
                    // ShowServerError is not reset in this class, so once set, a later run also
                    // returns after its first attempt.
                    if (ShowServerError || Project.GetInstance().ConStatus)
                    {
                        return;
                    }
                    if (count >= reconnTimes)
                    {
                        // The timeout is checked only at the end of a batch, so attempts can
                        // continue past stopConnTime until the batch completes.
                        if (DateTime.Now > stopConnTime)
                        {
                            ProxyLogger.Warn(string.Format("Reconnect timeout，startConnTime：{0}，stopConnTime：{1}", startConnTime, stopConnTime));
                            SetDelayText(startConnTime, stopConnTime, setting);
                            return;
                        }
                        else
                        {
                            StartDelay(setting);
                            SetDelayText(startConnTime, stopConnTime, setting);
                        }
                    }
                }
                else
                {
                    // Polling once a second keeps the countdown text current until the next
                    // attempt is due.
                    Thread.Sleep(1000);
                    SetDelayText(startConnTime, stopConnTime, setting);
                }
            }
        }
        public bool Connect()
        {

            string msg;
            // A successful ReConnect is not enough; the server's project start time must also
            // match the loaded configuration.
            if (Project.GetInstance().ReConnect(out msg))
            {
                var projectConfigInfo = Project.GetInstance().ProjectConfigInfo;
                var serverConfigInfo = Project.GetInstance().GetProjectInfo();
                // If either configuration is null, the method returns false without setting
                // ShowServerError, so the loop keeps retrying.
                if (projectConfigInfo != null && serverConfigInfo != null)
                {
                    var projectStartTime = projectConfigInfo.Project.ProjectStartTime;
                    var serverStartTime = serverConfigInfo.Project.ProjectStartTime;
                    //是否是同一次项目
                    if (projectStartTime == serverStartTime)
                    {
                        msg = "ReConnect success";
                        ProxyLogger.Info(msg);
                        Project.GetInstance().ReStart();
                        Project.GetInstance().FireReConnectChanged(false);
                    }
                    else
                    {
                        ProxyLogger.Trace("服务器已经重启，请重启客户端");
                        // A different start time means the server was restarted. The client
                        // disconnects and sets ShowServerError, which ends the loop in
                        // InvokeConnect.
                        ProjectService.GetInstance().DisConnect(null, null);
                        ShowServerError = true;
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
