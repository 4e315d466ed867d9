/*
 * Connects the client to a server through the Project singleton, either with a bounded retry loop
 * (Login) or a ten-second timed loop (ConnectServer). Both paths first drop any existing
 * connection keyed by ip and port, and set Project's ConStatus to true on success. The retrying
 * Login raises each attempt number through a private CountEvent, and its handler forwards that
 * number to a BackgroundWorker when one is stored. Exceptions in either loop are logged and turned
 * into a false result.
 */
using System;
using System.ComponentModel;
using System.Threading;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.Login
{
    public class LoginManager
    {
        /// <summary>
        /// Lazily created single instance returned by GetInstance; all callers share the fields
        /// below.
        /// </summary>
        private static LoginManager _loginManager;
        /// <summary>
        /// Start of the ten-second window that ConnectServer measures against; reset on each
        /// ConnectServer call.
        /// </summary>
        private DateTime _startTime;
        /// <summary>
        /// Only the BackgroundWorker overload of Login assigns this, so the other overloads keep
        /// reporting to whatever worker an earlier call left here.
        /// </summary>
        private BackgroundWorker _backgroundWorker;
        /// <summary>
        /// concount is the attempt number. At 0 the next attempt calls Connect with the given
        /// address, and above 0 it calls ReConnect. The field is reset to 0 at the start of each
        /// retrying Login call.
        /// </summary>
        private int concount;
        public static LoginManager GetInstance()
        {
            return _loginManager ?? (_loginManager = new LoginManager());
        }


        /// <summary>
        /// Upper bound on the attempt number before the retry loop in Login gives up; with the
        /// default 4, a failed Connect is followed by ReConnects at counts 1 to 4, five tries in
        /// all.
        /// </summary>
        public int ErrorConTimes { get { return _errorConTimes; } set { _errorConTimes = value; } }

       

        private int _errorConTimes = 4;

        public bool Login(string ip, string port, string password, out string message)
        {
            CountEvent+=LoginManager_CountEvent;
            return Login(ip, port, password, out message, (WebProxyInfo)null);
        }

        /// <summary>
        /// 登陆
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="password"></param>
        /// <param name="message"></param>
        /// <param name="background">后台线程用于汇报进度</param>
        /// <returns></returns>
        public bool Login(string ip, string port, string password, out string message,BackgroundWorker background,WebProxyInfo webProxyInfo=null)
        { 
             _backgroundWorker = background;
            CountEvent += LoginManager_CountEvent;
            return Login(ip, port, password, out message, webProxyInfo);
        }

        /// <summary>
        /// The attempt number becomes the progress value; this is skipped when no worker is stored
        /// or it does not report progress, since ReportProgress would throw then.
        /// </summary>
        private void LoginManager_CountEvent(object sender, CountEvetntArgs e)
        {
            if (_backgroundWorker != null && _backgroundWorker.WorkerReportsProgress)
            {
             _backgroundWorker.ReportProgress(e.Count);
            }
        }
        private event EventHandler<CountEvetntArgs> CountEvent;
        private void FireCountEvent(int count)
        {
           // Copies the delegate to a local so the null check and the call see the same subscriber
           // list.
           var ha= CountEvent;
            ha?.Invoke(this, new CountEvetntArgs() { Count = count });
        }
        /// <summary>
        /// 尝试登陆服务器，会重复连接
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="password"></param>
        /// <param name="message"></param>
        /// <param name="webProxyInfo"></param>
        /// <returns></returns>
        public bool Login(string ip, string port, string password,out string message, WebProxyInfo webProxyInfo=null )
        {
            try
            {
                // Each login starts with a first Connect; later tries in it are ReConnects.
                concount = 0;
                DisconnectBeforeLogin(ip, port);
                bool connectSuccess = false; 
                // Trace with ErrorConTimes 4 and no success: Connect at count 0, then ReConnect at
                // 1 to 4, with a 2 s sleep after each of the first four failures, so about 8 s of
                // waiting before false is returned and message holds the last ReConnect text.
                while (true)
                {
                   
                    // ReConnect is called without the address, password or proxy; only the first
                    // pass hands them to Connect.
                    if (concount>0)
                    {
                        FireCountEvent(concount);
                        var isReconnSuccess = Project.GetInstance().ReConnect(out message);
                        if (isReconnSuccess)
                        {
                            ProxyLogger.Info("Connect server successconnect times：" + concount);
                            connectSuccess = true;
                            Project.GetInstance().ConStatus = true;
                            break;
                        }

                        // Failure stops the loop once concount reaches or passes _errorConTimes.
                        if (concount >= _errorConTimes)
                        {
                            ProxyLogger.Info("Connect server fail，connect times：" + concount);
                            break;
                        }
                        concount++;
                        
                        // 重连
                    }
                    else
                    {
                        FireCountEvent(concount);
                        connectSuccess = Project.GetInstance().Connect(ip, port, password, out message, webProxyInfo);
                        if (connectSuccess)
                        {
                            Project.GetInstance().ConStatus = true;
                            ProxyLogger.Info("Connect server success!");
                            break;

                        }
                        concount++;
                    }
                    Thread.Sleep(2000);
                }
               
                return connectSuccess;
            }
            catch (Exception ex)
            {
                // Any exception ends the whole retry loop at once and returns false with an empty
                // message.
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                message=string.Empty;
                return false;
            }
           
        }

       

        /// <summary>
        /// 登陆只做服务器通讯，不重复连接
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        /// <param name="password"></param>
        /// <param name="webProxyInfo"></param>
        /// <returns></returns>
        public bool ConnectServer(string ip, string port, string password, WebProxyInfo webProxyInfo=null)
        {
            try
            {
                DisconnectBeforeLogin(ip, port);
                string message;
                bool connectSuccess = false;
                 _startTime = DateTime.Now;
                // Polls Connect once a second; the 10 s limit includes time spent inside Connect
                // and is checked only before each try, so a slow try can run past it.
                while (true)
                {
                    if ((DateTime.Now - _startTime).TotalMilliseconds >= 10000)
                    {
                        ProxyLogger.Info("Connect server failed，timeout 10s！");
                        break;
                    }
                    connectSuccess = Project.GetInstance().Connect(ip, port, password, out message, webProxyInfo);
                    if (connectSuccess)
                    {
                        Project.GetInstance().ConStatus = true;
                        break;
                    }
                    Thread.Sleep(1000);
                }
                // Connect's message is discarded, so a false result carries no reason.
                return connectSuccess;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }

        }

        /// <summary>
        /// 登陆前断开若干连接
        /// </summary>
        /// <param name="ip"></param>
        /// <param name="port"></param>
        public   void DisconnectBeforeLogin(string ip, string port)
        {
            // With a missing host or port nothing is disconnected; otherwise the key joins them
            // with a colon, so host and 5000 give host:5000.
            if (string.IsNullOrEmpty(ip) || string.IsNullOrEmpty(port))
            {
                return;
            }
            Project proj = Project.GetInstance();
            proj.Disconnect(ip + ":" + port);
         
        }
    }


    /// <summary>
    /// Carries the attempt number from the retry loop in Login; 0 marks the first Connect.
    /// </summary>
    class CountEvetntArgs :EventArgs
    {
        public int Count { get; set; }
    }
}
