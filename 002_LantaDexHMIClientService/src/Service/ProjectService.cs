/*
 * Wraps a single shared client proxy to a project server, through which the HMI connects, reads
 * and writes object values, runs RPC calls, manages data subscriptions, sends heartbeats and
 * forwards log entries. Connect saves the password and builds a fresh proxy through OnInit, then
 * runs a connection handshake bounded to one second. ReConnect rebuilds the proxy and reuses the
 * saved password, so Connect must have run at least once first. Every other call goes through the
 * proxy built by the latest OnInit. Endpoint-not-found and timeout exceptions turn into a neutral
 * return value without logging, and other exceptions are logged unless UtilHelper marks them as
 * suppressed.
 */
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Resources;
using LantaDex.HMI.ClientService.Loggers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using DIAView.Common;
using DIAView.Common.DataMember;
using DIAView.Common.Log;
using LantaDex.HMI.ClientService.Interface;
using DIAView.Common.Project;

namespace LantaDex.HMI.ClientService.Service
{
    /// <summary>
    /// Reached only through GetInstance, so all callers share one proxy, one saved password and one
    /// set of proxy settings.
    /// </summary>
    public class ProjectService : IDisposable, IServerService
    {
        /// <summary>
        /// DIAProject.Service
        /// </summary>
        private ProjectServiceClient _projectServiceClient;

        /// <summary>
        /// _projectDirectory
        /// </summary>
        private string _projectDirectory = string.Empty;

        /// <summary>
        /// ProjectService
        /// </summary>
        private static ProjectService _instance = null;
        /// <summary>
        /// Set by Connect so that ReConnect can authenticate again without the caller passing the
        /// password a second time.
        /// </summary>
        private string _password;
        /// <summary>
        /// Replaced on every Connect call and null when that argument is omitted.
        /// </summary>
        private WebProxyInfo _webProxyInfo;
        /// <summary>
        /// exception
        /// </summary>
        private bool _exception;

        #region Ctor
        /// <summary>
        /// Ctor ProjectService
        /// </summary>
        private ProjectService()
        {

        }

        /// <summary>
        /// Creates the instance lazily on the first call, and every later call returns that same
        /// object.
        /// </summary>
        public static ProjectService GetInstance()
        {
            if (_instance == null)
                return _instance = new ProjectService();
            return _instance;
        }

        /// <summary>
        /// Exposes the current proxy as an untyped object; it stays null until OnInit has run and
        /// changes each time OnInit runs again.
        /// </summary>
        public object ServiceClient
        {
            get { return _projectServiceClient; }
        }
        #endregion

        /// <summary>
        /// OnInit
        /// </summary>
        /// <param name="connectStr"></param>
        public void OnInit(string connectStr, string guid)
        {
            // Each call swaps in a new proxy from ServiceClientHelper for the given connection
            // string and guid, and every method below then uses that newest proxy.
            _projectServiceClient = ServiceClientHelper.GetInstance().CreateServiceClient(ClientType.ProjectService,connectStr, guid);
        }

        #region Interface Methods
        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <param name="connectStr">参数，Server=ip:port;ProjName=工程路径名称;UserName=用户名</param>
        /// <param name="password">用户密码校验字符串</param>
        /// <param name="guid">guid</param>
        /// <returns></returns>
        public bool Connect(string connectStr, string password, string guid,out string message,WebProxyInfo webProxyInfo=null)
        {
            // The password and proxy settings are saved before the attempt, so a later ReConnect
            // reuses them even when this attempt fails.
            _password = password;
            _webProxyInfo = webProxyInfo;
            OnInit(connectStr, guid);
            // Starts from the generic connection error text; InvokeConnect replaces it only when
            // the server reports one of the failure codes it recognises.
            message = ClientHelper.ConErrorMessage;
            try
            {
                return InvokeConnect(password,ref message);
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                // These two failure kinds get fixed messages and are not logged; any other
                // exception leaves the generic message in place and returns false.
                if (exception is System.ServiceModel.EndpointNotFoundException)
                {
                    message = "Reconnection fail";
                    return false;
                }
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                {
                    message = "ReConnection timed out";
                    return false;
                }
                #endregion
                // Unexpected errors are logged with their stack trace unless UtilHelper marks them
                // as suppressed.
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
                return false;
            }

        }

        /// <summary>
        /// Runs the handshake asynchronously and returns the server's success flag, writing a
        /// localized reason into message when the server rejects the connection for a known reason.
        /// </summary>
        private bool InvokeConnect(string password,ref string message)
        {
            string serverMessage = string.Empty;
            IAsyncResult result = _projectServiceClient.BeginConnection(password, null, null);
            // Blocks for at most 1000 ms waiting for the asynchronous call to finish; false means
            // it did not complete in that time.
            bool success = result.AsyncWaitHandle.WaitOne(1000, false);
            if(!success)
            {
                // On timeout the method returns before EndConnection runs, so message keeps
                // whatever text the caller preset.
                return false;
            }
            // The out parameter overwrites success with the server's own verdict, and the returned
            // code is cast to CheckResultType to pick the reason.
            CheckResultType checkResultType = (CheckResultType)_projectServiceClient.EndConnection(result, out success);
            if (!success)
            {
                #region switch CheckResultType
                // Each known code maps to one resource string; for example PasswordCheckedFailure
                // sets the UserPasswordAuthenticationFailed text and the method returns false. A
                // code not listed here leaves serverMessage empty.
                if (checkResultType == CheckResultType.WebClientHaveConnect)
                {
                    serverMessage = Resources.Resource.AlreadyOneWebClientConnection;
                }

                if (checkResultType == CheckResultType.ClientsHaveReacherTheMaximum)
                {
                    serverMessage = Resources.Resource.ClientsHaveReacherTheMaximum;
                }

                if (checkResultType == CheckResultType.ProjectNotRun)
                {
                    serverMessage = Resources.Resource.ProjectNotRunOrNotExisted;
                }

                if (checkResultType == CheckResultType.AuthenticateFailure)
                {
                    serverMessage = Resources.Resource.ServerAuthorizationFailed;
                }

                if (checkResultType == CheckResultType.PasswordCheckedFailure)
                {
                    serverMessage = Resources.Resource.UserPasswordAuthenticationFailed;
                }
                #endregion
            }
            #region !string.IsNullOrEmpty(serverMessage)
            // The caller's message changes only when a reason was found, so a successful
            // connection or an unlisted code keeps the preset text.
            if (!string.IsNullOrEmpty(serverMessage))
            {
                message = serverMessage;
            }
            #endregion
            return success;
        }

        /// <summary>
        /// Disconnect
        /// </summary>
        public void DisConnect(string connStr=null,string guid=null)
        {
            try
            {
                // The proxy is rebuilt only when both arguments are non-empty; otherwise the
                // existing proxy from the last OnInit is disconnected.
                if (!string.IsNullOrEmpty(guid) && !string.IsNullOrEmpty(connStr))
                {
                    OnInit(connStr, guid);
                }
                _projectServiceClient.DisConnection();
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                // Errors from disconnecting are never rethrown; endpoint and timeout failures are
                // ignored silently.
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return;
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return;
                #endregion
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
            }
        }
        /// <summary>
        /// Unlike Connect, every failure here is treated the same way: message stays generic, and
        /// the error is logged without a stack trace, endpoint and timeout cases included, unless
        /// it is suppressed.
        /// </summary>
        public bool ReConnect(string connectStr, string guid,out string message)
        { 
            message = ClientHelper.ConErrorMessage;
            try
            {
                OnInit(connectStr, guid);
                return InvokeConnect(_password,ref message);
            }
            catch(Exception exception)
            {
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error("ReConnect: Failed. " + exception.Message);
                return false;
            }
        }
        /// <summary>
        /// RPCInvoke
        /// </summary>
        /// <param name="path"></param>
        /// <param name="methodname"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public object RPCInvoke(string path, string methodname, params object[] args)
        {
            try
            {
                // DataTable and DataSet arguments are wrapped in container objects before they are
                // sent to the server.
                args = CheckArgs(args);
                return _projectServiceClient.RPCInvoke(path, methodname, args) as object;
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return null;
                #endregion
                #region TimeoutExceptio
                if (exception is TimeoutException)
                    return null;
                #endregion
                // Failures here are logged as warnings rather than errors. A null return cannot be
                // told apart from a remote method that returned null.
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Warn(exception.Message);
                return null;
            }
        }

        /// <summary>
        /// GetObjects
        /// </summary>
        /// <param name="paths"></param>
        /// <param name="typename"></param>
        /// <returns></returns>
        public TransferItem[] GetObjects(List<string> paths, string[] typename = null)
        {
            try
            {
                // A null list throws here inside the try, so it ends in the generic handler and
                // returns null like a communication failure.
                return _projectServiceClient.GetObjects(paths.ToArray(), typename);
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return null;
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return null;
                #endregion
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// GetSubscribeValues
        /// </summary>
        /// <returns></returns>
        public List<string> GetSubscribeValues(uint subid)
        {
            try
            {
                string[] data = _projectServiceClient.GetSubscribeValues(subid);
                // A null answer from the server and a failed call both give null, so callers see
                // no difference between them.
                if (data == null)
                {
                    return null;
                }
                return data.ToList();
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return null;
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return null;
                #endregion
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error(exception.Message);
                return null;
            }
        }
        /// <summary>
        /// GetObjectValue
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public object GetObjectValue(string objectPath, string propertyName)
        {
            try
            {
                // Returns null on any caught failure, the same as a property whose value is null.
                return _projectServiceClient.GetObjectValue(objectPath, propertyName) as object;
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return null;
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return null;
                #endregion
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// AddSubscribe
        /// </summary>
        /// <param name="dataPaths"></param>
        public uint AddSubscribe(string[] dataPaths, bool isCurrentvalue)
        {
            try
            {
                // An empty path array returns 0 without contacting the server, the same value
                // every failure returns, so 0 means no subscription was made.
                if (dataPaths.Length == 0)
                {
                    return 0;
                }
                // The using block puts a StopwatchLogger around the server call and disposes it
                // whether the call returns or throws.
                using (StopwatchLogger logger = new StopwatchLogger("HMI添加订阅", "Subscribe", "HMI添加订阅开始"))
                {
                    uint id = _projectServiceClient.AddSubscribe(dataPaths, isCurrentvalue);
                    // After the server accepts the subscription, paths beginning with "var." in
                    // any case are refreshed locally; for example ["var.Tank1","sys.Time","VAR.x"]
                    // refreshes ["var.Tank1","VAR.x"]. If AddSubscribe throws, no refresh happens.
                    Project.GetInstance().RefreshVariableValues(dataPaths.Where(it => it.StartsWith("var.", StringComparison.OrdinalIgnoreCase)).ToList());
                    // Collecting a stack trace has a cost, so it is gathered only while stopwatch
                    // logging is enabled.
                    if (StopwatchLogger.StopwatchLogEnable)
                    {
                        string trace = StackTraceHelper.GetStackTrace();
                        logger.Log(string.Format("订阅id: {0}, paths: {1}, trace: {2}", id, string.Join(",", dataPaths), trace), "HMI添加订阅");
                    }
                    return id;
                }
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return 0;
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return 0;
                #endregion
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
                return 0;
            }
        }

        /// <summary>
        /// RemoveSubscribe
        /// </summary>
        /// <param name="subid"></param>
        public void RemoveSubscribe(uint subid)
        {
            try
            {
                using (StopwatchLogger logger = new StopwatchLogger("HMI移除订阅", "Subscribe", "HMI移除订阅开始"))
                {
                    if (StopwatchLogger.StopwatchLogEnable)
                    {
                        string trace = StackTraceHelper.GetStackTrace();
                        logger.Log(string.Format("订阅id: {0}, trace: {1}", subid, trace), "HMI移除订阅");
                    }
                    // The removal is logged first, and the server is asked to drop the
                    // subscription only while Project reports a live connection; otherwise nothing
                    // is sent.
                    if (Project.GetInstance().ConStatus)
                        _projectServiceClient.RemoveSubscribe(subid);
                }
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return;
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return;
                #endregion
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
            }
        }

        /// <summary>
        /// ReSubscribe
        /// </summary>
        /// <param name="paths"></param>
        /// <param name="isClearOld"></param>
        /// <returns></returns>
        public bool ReSubscribe(uint subid, List<string> paths, bool isClearOld)
        {
            try
            {
                using (StopwatchLogger logger = new StopwatchLogger("HMI重新订阅", "Subscribe", "HMI重新订阅开始"))
                {
                    if (StopwatchLogger.StopwatchLogEnable)
                    {
                        string trace = StackTraceHelper.GetStackTrace();
                        logger.Log(string.Format("重新订阅id: {0}, isClearOld: {1}, paths: {2} trace: {3}", subid, isClearOld, string.Join(",", paths), trace), "HMI重新订阅");
                    }
                    // Unlike AddSubscribe, the local "var." refresh runs before the server call,
                    // so it still happens when ReSubscribe then fails.
                    Project.GetInstance().RefreshVariableValues(paths.Where(it => it.StartsWith("var.", StringComparison.OrdinalIgnoreCase)).ToList());
                    return _projectServiceClient.ReSubscribe(subid, paths.ToArray(), isClearOld);
                }
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return false;
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return false;
                #endregion
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// SendHeartbeat
        /// </summary>
        /// <returns></returns>
        public string SendHeartbeat()
        {
            try
            {
                // Callers read the result as status text: "Connection fail" for an unreachable
                // endpoint, "Connection time out" for a timeout, and an empty string for any other
                // error.
                return _projectServiceClient.SendHeartbeat();
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return "Connection fail";
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return "Connection time out";
                #endregion
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// SetObjectValues
        /// </summary>
        /// <param name="messages"></param>
        public void SetObjectValues(List<string> messages)
        {
            try
            {
                // Sends all messages in one call; a null list throws inside the try and is handled
                // like any other failure.
                _projectServiceClient.SetObjectValues(messages.ToArray());
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return;
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return;
                #endregion
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
            }
        }

        /// <summary>
        /// SetObjectValue
        /// </summary>
        /// <param name="path"></param>
        /// <param name="property"></param>
        /// <param name="value"></param>
        public void SetObjectValue(string path, string property, object value)
        {
            try
            {
                // Any caught failure is swallowed, so callers get no sign that the write did not
                // reach the server.
                _projectServiceClient.SetObjectValue(path, property, value);
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return;
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return;
                #endregion
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
            }
        }
        public void Logger(string level, string message, bool isSystemLog)
        {
            try
            {
                // Entries are forwarded only when a proxy exists and its channel is Opened; in any
                // other state they are dropped without error.
                if (_projectServiceClient != null && _projectServiceClient.State == System.ServiceModel.CommunicationState.Opened)
                    _projectServiceClient.Logger(level, message, isSystemLog);
            }
            catch (Exception exception)
            {
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return;
                #region TimeoutException
                if (exception is TimeoutException)
                    return;
                #endregion
                // Unlike the other handlers, this one logs every remaining exception without
                // checking whether it is suppressed.
                ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
            }
           
        }
        #endregion

        /// <summary>
        /// Fetches the raw value strings for a subscription and converts each one into a Message
        /// through itask; any failure, including in that conversion, returns null.
        /// </summary>
        internal DIAView.Common.Project.Message[] GetSubscribeAllValues(uint id, IMessageType itask)
        {
            try
            {

                string[] data = _projectServiceClient.GetSubscribeValues(id);
                
                return GetDataValueItems(data,itask);
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return null;
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return null;
                #endregion
                if (!UtilHelper.IsSuppressException(exception))
                    ProxyLogger.Warn(exception.Message);
                return null;
            }
        }
        /// <summary>
        /// Returns null for null input and an empty array for empty input; otherwise it returns one
        /// Message per string, in the same order, each built by InterceptAopGetDataValueItem.
        /// </summary>
        private DIAView.Common.Project.Message[] GetDataValueItems(string[] objectValueItems,IMessageType itask)
        {
            if (objectValueItems == null)
                return null;
            List<DIAView.Common.Project.Message> messages = new List<DIAView.Common.Project.Message>();
            foreach (string messageStr in objectValueItems)
            {
                messages.Add(itask.InterceptAopGetDataValueItem(messageStr));
            }
            return messages.ToArray();
        }
        /// <summary>
        /// RemoveGuidXml
        /// </summary>
        private void RemoveGuidXml()
        {
            try
            {
                // Deletes GuidConfig.xml in the application base directory if it exists; an error
                // during the check or delete is logged, not thrown.
                string configFile = AppDomain.CurrentDomain.BaseDirectory + "GuidConfig.xml";
                if (System.IO.File.Exists(configFile))
                {
                    System.IO.File.Delete(configFile);
                }
            }
            catch (Exception exception)
            {
                ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Disconnects the current proxy if one exists; the field and the shared instance
                // keep their references afterwards.
                if (_projectServiceClient != null)
                    _projectServiceClient.DisConnection();
            }
            catch (Exception exception)
            {
                #region EndpointNotFoundException
                if (exception is System.ServiceModel.EndpointNotFoundException)
                    return;
                #endregion
                #region TimeoutException
                if (exception is TimeoutException)
                    return;
                #endregion
                ProxyLogger.Error(exception.Message + Environment.NewLine + exception.StackTrace);
                return;
            }
        }
        /// <summary>
        /// Replaces DataTable and DataSet entries inside the same array it receives, so an array
        /// the caller passes directly is changed too; for example {5, dt} becomes {5,
        /// DataTableContainer holding dt}. A null or empty array is returned as it is.
        /// </summary>
        private object[] CheckArgs(object[] args)
        {
            if (args != null && args.Length > 0)
            {
                for (int i = 0; i < args.Length; i++)
                {
                    if (args[i] is DataTable)
                    {
                        DataTable dt = args[i] as DataTable;
                        args[i] = new DataTableContainer() { DataTable = dt };
                    }
                    else if (args[i] is DataSet)
                    {
                        DataSet ds = args[i] as DataSet;
                        args[i] = new DataSetContainer() { DataSet = ds };
                    }
                }
            }
            return args;
        }
    }
    /// <summary>
    /// Plain holder for proxy settings passed to Connect; the port is kept as a string, not a
    /// number.
    /// </summary>
    public class WebProxyInfo
    {
        public string IP { get; set; }
        public string Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool Enable { get; set; }
    }
}
