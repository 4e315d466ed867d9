/*
 * Singleton wrapper over the utility service client for heartbeats and server time. Each call that
 * fails aborts the client and recreates it from the project connection string, then returns a
 * fallback value. The server-minus-local time difference is kept in ClientTimeSpan, which
 * GetHmiNow adds to the local clock.
 */
using System;
using System.ServiceModel;
using LantaDex.HMI.Core;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.UtilityServiceReference;

namespace LantaDex.HMI.ClientService.Service
{
    public class UtilitiyService : IServerService
    {
        private UtilityServiceClient _utiltiyService;
        private static UtilitiyService _instance;

        public object ServiceClient
        {
            get { return _utiltiyService; }
        }

        public static UtilitiyService GetInstance()
        {
            if (_instance == null)
                return _instance = new UtilitiyService();
            return _instance;
        }

        public void OnInit(string connectStr, string guid)
        {
            _utiltiyService = ServiceClientHelper.GetInstance().CreateServiceClient(ClientType.UtilityService, connectStr, guid);
        }

        public string SendHeartbeat()
        {
            try
            {
                return _utiltiyService.SendHeartbeat();
            }
            catch (Exception ex)
            {
                ProxyLogger.Trace(ex.Message + "\r\n" + ex.StackTrace);
                // The faulted client is aborted and a new one created so the next heartbeat can
                // reconnect; this call still returns an empty string.
                _utiltiyService.Abort();
                OnInit(Project.GetInstance().ConnectionStr, Project.GetInstance().Guid);
            }
            return string.Empty;
        }

        public DateTime GetServerDateTime()
        {
            try
            {
                return _utiltiyService.GetServerDateTime();
            }
            catch (Exception)
            {
                _utiltiyService.Abort();
                OnInit(Project.GetInstance().ConnectionStr, Project.GetInstance().Guid);
            }
            // On failure the local time is returned, so a span computed from it comes out close to
            // zero.
            return DateTime.Now;
        }

        public DateTime ServerSysDateTime { get; set; }

        public TimeSpan ClientTimeSpan { get; set; }

        /// <summary>
        /// 获取相对客户端服务器的当前时间,应在获取服务器时间函数后使用
        /// </summary>
        /// <returns></returns>
        internal DateTime GetHmiNow()
        {
            // Example: server 10:00:05 and local 10:00:00 give ClientTimeSpan +5 s, so a local
            // 10:02:00 is reported as 10:02:05.
            DateTime currentTime;
            try
            {
                currentTime = DateTime.Now;
                currentTime = currentTime.Add(ClientTimeSpan);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message+ "\r\n"+ex.StackTrace);
                currentTime = DateTime.Now;
            }
            return currentTime;
        }

        /// <summary>
        /// 该方法是为了弥补系统启动时服务器端时间和客户端时间有误差的而增加的。在客户端启动完成后，调用该方法会获取到服务器端时间，记录客户端与服务器端的时间差值。
        /// </summary>
        internal void ReSetClientServerTime()
        {
            DateTime serverDateTime = GetServerDateTime();
            //如果客户端需要同步服务器时间，则直接进行同步
            if (Project.GetInstance().ProjectConfigInfo.Project.IsSynServerTime)
            {
                // After the local clock has been set to the server time, the span computed next is
                // close to zero.
                LocalTimeSync.SyncSysTime(serverDateTime);
            }
            ClientTimeSpan = serverDateTime - DateTime.Now;
        }

        public void ReClientTime()
        {
            DateTime serverDateTime = GetServerDateTime();
            // Refreshes the offset only, without changing the system clock.
            ClientTimeSpan = serverDateTime - DateTime.Now;
        }

    }
}
