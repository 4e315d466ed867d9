/*
 * Acts as the client-side hub for an HMI project: a lazily created single instance that builds
 * every service applet, registers each under a lowercase key, and drives them through connect,
 * start, pause, restart, stop and dispose. The expected order is Connect (which fixes
 * ConnectionStr and whether the server is local), then Start, which loads the project
 * configuration, starts the file and utility services and every applet, and finally the refresh
 * thread. Window code feeds member paths to SubscribeWindowObjects, which trims trailing member
 * names so only object paths reach the shared subscription list. Reconnect and close notifications
 * are forwarded to HmiManager, and the client id is kept in a text file beside the executable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using LantaDex.HMI.ClientService.Alarm;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.DataBase;
using LantaDex.HMI.ClientService.ElectronicSign;
using LantaDex.HMI.ClientService.History;
using LantaDex.HMI.ClientService.HistGroupStorage;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.IO;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Login;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.OperationRecord;
using LantaDex.HMI.ClientService.OperationVariable;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Recipe;
using LantaDex.HMI.ClientService.Report;
using LantaDex.HMI.ClientService.SystemVariable;
using LantaDex.HMI.ClientService.Threads;
using LantaDex.HMI.ClientService.User;
using LantaDex.HMI.ClientService.UserScript;
using LantaDex.HMI.ClientService.VarRecord;
using LantaDex.HMI.ClientService.Variable;
using LantaDex.HMI.Core.Common;
using DIAView.Common.Log;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.StructVariable;
using LantaDex.HMI.ClientService.Helper;
using LantaDex.HMI.Core.Core;

namespace LantaDex.HMI.ClientService.Service
{
    /// <summary>
    /// Shared hub whose state lives in one instance returned by GetInstance; the constructor is
    /// private, so no other instance can be created.
    /// </summary>
    public class Project : IDisposable
    {
        /// <summary>
        /// Each pattern matches one trailing ".Member" suffix at the end of a path for one service
        /// family, so ConvertPath can cut a property path down to its object path; for example
        /// "var.Line1.Tank.ValueAsDouble" becomes "var.Line1.Tank".
        /// </summary>
        private static readonly Regex regforvar = new Regex(@"(\.(AbsolutePath|DeadBand|DecimalPlaces|EngineeringUnit|InitValue|IsInitValueSaved|IsVariablePersistent|MaxValue|MinValue|Name|ParentGroup|UniqueIdentifier|ValueAndUnit|ValueAsDouble|Value|Description|ValueAsBool|ValueAsString|ToString))$", RegexOptions.Compiled);
        private static readonly Regex regforio = new Regex(@"(\.(Description|DeviceConnectLastTime|DeviceDisconnectLastTime|DeviceConnectPara|DeviceType|Name|SpendTime|Status|GetDeviceStatus|Address|DataConversionTypeInt|Description|MeasureHigh|MeasureLow|ScanTime|VariablePath))$", RegexOptions.Compiled);
        private static readonly Regex regforalarm = new Regex(@"(\.(LastTriggerTime|DelayValue|LowLowValue|LowLowContent|LowValue|LowContent|HighValue|HighContent|HighHighValue|HighHighContent|LimitDeadBandValue|LowerDeviationValue|LowerDeviationContent|UpperDeviationValue|UpperDeviationContent|DeviationTargetValue|DeviationDeadBandValue|RateOfChangeValue|RateOfChangeContent|RateOfChangeUnit|UniqueIdentifier|Name|AbsolutePath|Level|Description|AlarmType|Status))$", RegexOptions.Compiled);
        private static readonly Regex regforscript = new Regex(@"(\.(Expression|StartTime|EndTime|WeekDays|MonthDays|IntTriggerMode|Interval|ScriptContent|IsEnable|Description|IsEnableEndTime))$", RegexOptions.Compiled);
        private static readonly Regex regfordb = new Regex(@"(\.(IsPaging|MaxPagingCount|Description))$", RegexOptions.Compiled);
        private static readonly Regex regforhist = new Regex(@"(\.(Name|Description|Expression|RealColName|StoredValueTypeStr|TableName))$", RegexOptions.Compiled);

        /// <summary>
        /// Root of the per-server local cache folders used by CreateLocalProjectFile when the
        /// server is remote.
        /// </summary>
        private readonly string _tempFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "LantaDexClient");

        private UserProgramInterface _programInterface;
        /// <summary>
        /// Backing field for the lazily created single instance.
        /// </summary>
        private static Project _appletsManager;
        /// <summary>
        /// Cached client id; filled on first read of Guid from the id file or from a newly
        /// generated value.
        /// </summary>
        private string _guid;

        /// <summary>
        /// Created on first access to ServerApplets and filled by the constructor.
        /// </summary>
        private Dictionary<string, IServiceApplet> _serverApplets;
        /// <summary>
        /// Server host as left by ClientHelper.IsLocalIp during Connect; also used as a prefix of
        /// the remote cache folder name.
        /// </summary>
        private string _serverName;
        /// <summary>
        /// Working project folder chosen by CreateLocalProjectFile: a local cache folder for a
        /// remote server, otherwise the server's own project directory.
        /// </summary>
        private string _projectDirectory;

        /// <summary>
        ///维护一个重新连接服务器窗口的实例
        /// </summary>
        // A ReConnectWindow, held as object so that this class loads where WPF is absent.
        private object _reConnectWindow;

        /// <summary>
        /// Builds all applets first and then registers them, so every property is non-null before
        /// anything reads the dictionary.
        /// </summary>
        private Project()
        {
            #region 初始化Hmi服务

            VariableApplet = new VariableApplet();
            HistoryApplet = new HistoryApplet();
            DataBaseApplet = new DataBaseApplet();
            VarRecordApplet = new VarRecordApplet();
            AlarmApplet = new AlarmApplet();
            ReportApplet = new ReportApplet();
            HistGroupStorageApplet = new HistGroupStorageApplet();
            // The recipe applet receives the variable applet created just above, so VariableApplet
            // must be constructed before it.
            RecipeApplet = new RecipeApplet(VariableApplet);
            UserApplet = new UserApplet();
            UserScriptApplet = new UserScriptApplet();
            // The IO applet comes from its own GetInstance rather than a new object, so this
            // instance is shared with any other code that asks for it.
            IoServiceApplet = IoServiceApplet.GetInstance();
            SystemVariableApplet = new SystemVariableApplet();
            OperationVariableApplet = new OperationVariableApplet();
            ESignApplet = new ESignApplet();
            StructVariableApplet = new StructVariableApplet();
            OperationRecordApplet = new OperationRecordApplet();

            #endregion

            #region 添加Hmi服务到ServerApplets

            // Keys are the enum names in lowercase, which is what the indexer compares against;
            // Dictionary.Add throws if two entries produce the same key.
            ServerApplets.Add(ServiceType.Var.ToString().ToLower(), VariableApplet);
            ServerApplets.Add(ServiceType.History.ToString().ToLower(), HistoryApplet); //历史数据
            ServerApplets.Add(ServiceType.HistGroupsStorage.ToString().ToLower(), HistGroupStorageApplet); //历史组合
            ServerApplets.Add(ServiceType.VarRecord.ToString().ToLower(), VarRecordApplet);
            ServerApplets.Add(ServiceType.DbAccess.ToString().ToLower(), DataBaseApplet);
            ServerApplets.Add(ServiceType.Alarm.ToString().ToLower(), AlarmApplet);
            ServerApplets.Add(ServiceType.Report.ToString().ToLower(), ReportApplet);
            ServerApplets.Add(ServiceType.Recipe.ToString().ToLower(), RecipeApplet);
            ServerApplets.Add(ServiceType.User.ToString().ToLower(), UserApplet);
            ServerApplets.Add(ServiceType.Script.ToString().ToLower(), UserScriptApplet);
            ServerApplets.Add(ServiceType.IO.ToString().ToLower(), IoServiceApplet);
            ServerApplets.Add(ServiceType.Sys.ToString().ToLower(), SystemVariableApplet);
            ServerApplets.Add(ServiceType.Operation.ToString().ToLower(), OperationVariableApplet);
            ServerApplets.Add(ServiceType.ESign.ToString().ToLower(), ESignApplet);
            ServerApplets.Add(ServiceType.StructVar.ToString().ToLower(), StructVariableApplet);
            ServerApplets.Add(ServiceType.OperationRecord.ToString().ToLower(), OperationRecordApplet);

            #endregion
        }

        /// <summary>
        /// 获取Project对象实例
        /// </summary>
        /// <returns>Project对象实例</returns>
        public static Project GetInstance()
        {
            // Creates the instance on the first call and returns that same object on every later
            // call.
            return _appletsManager ?? (_appletsManager = new Project());
        }

        /// <summary>
        /// 获取变量服务
        /// </summary>
        internal VariableApplet VariableApplet { get; set; }

        /// <summary>
        /// 获取历史数据服务
        /// </summary>
        internal HistoryApplet HistoryApplet { get; set; }

        /// <summary>
        /// 获取数据库服务
        /// </summary>
        internal DataBaseApplet DataBaseApplet { get; set; }

        /// <summary>
        /// 获取变量记录服务
        /// </summary>
        internal VarRecordApplet VarRecordApplet { get; set; }

        /// <summary>
        /// 获取报警服务
        /// </summary>
        internal AlarmApplet AlarmApplet { get; set; }

        /// <summary>
        /// 获取报表服务
        /// </summary>
        internal ReportApplet ReportApplet { get; set; }

        /// <summary>
        /// 获取历史数据组合记录服务
        /// </summary>
        internal HistGroupStorageApplet HistGroupStorageApplet { get; set; }

        /// <summary>
        /// 获取配方服务
        /// </summary>
        internal RecipeApplet RecipeApplet { get; set; }

        /// <summary>
        /// 获取用户服务
        /// </summary>
        internal UserApplet UserApplet { get; set; }

        /// <summary>
        /// 获取用户脚本服务
        /// </summary>
        internal UserScriptApplet UserScriptApplet { get; set; }

        /// <summary>
        /// 获取IO服务
        /// </summary>
        internal IoServiceApplet IoServiceApplet { get; set; }

        /// <summary>
        /// 系统变量
        /// </summary>
        internal SystemVariableApplet SystemVariableApplet { get; set; }

        /// <summary>
        /// 操作变量
        /// </summary>
        public OperationVariableApplet OperationVariableApplet { get; set; }

        /// <summary>
        /// 电子签名
        /// </summary>
        internal ESignApplet ESignApplet { get; set; }

        /// <summary>
        /// 结构体变量
        /// </summary>
        internal StructVariableApplet StructVariableApplet { get; set; }

        /// <summary>
        /// 操作记录
        /// </summary>
        internal OperationRecordApplet OperationRecordApplet { get; set; }

        /// <summary>
        /// 获取与项目服务器通讯的proxy对象
        /// </summary>
        internal ProjectService ProjectService => ProjectService.GetInstance();

        /// <summary>
        /// 获取文件管理服务
        /// </summary>
        internal FileManagerService FileManageService => FileManagerService.GetInstance();

        /// <summary>
        /// 获取功能服务
        /// </summary>
        internal UtilitiyService UtilitySevice => UtilitiyService.GetInstance();

        /// <summary>
        /// 获取服务器时间
        /// </summary>
        public DateTime GetServerDateTime => UtilitiyService.GetInstance().GetServerDateTime();

        /// <summary>
        /// 获取所有Hmi服务
        /// </summary>
        public Dictionary<string, IServiceApplet> ServerApplets => _serverApplets ?? (_serverApplets = new Dictionary<string, IServiceApplet>());

        /// <summary>
        /// 获取项目配置信息
        /// </summary>
        public ProjectConfigInfo ProjectConfigInfo { get; private set; }

        /// <summary>
        /// 获取连接服务器字符串
        /// </summary>
        public string ConnectionStr { get; set; }

        /// <summary>
        /// 获取当前连接状态
        /// </summary>
        public string ConnectStatus => ProjectService.SendHeartbeat();

        /// <summary>
        /// 用户交互
        /// </summary>
        public UserProgramInterface UserProgramInterface
        {
            // Created on first read and reused afterwards.
            get { return _programInterface ?? (_programInterface = new UserProgramInterface()); }
        }

        #region Operators

        /// <summary>
        /// 操作符重载
        /// </summary>
        /// <param name="name">key值</param>
        /// <returns>相应服务</returns>
        public IServiceApplet this[string name]
        {
            get
            {
                try
                {
                    // Lowercasing makes lookups case-insensitive, so "IO" and "io" find the same
                    // applet.
                    return ServerApplets[name.ToLower()];
                }
                catch(Exception exception)
                {
                    // An unknown name (KeyNotFoundException) or a null name ends here; callers get
                    // null and must check for it.
                    ProxyLogger.Error(exception.Message + "\r\n" + exception.StackTrace);
                    return null;
                }
            }
        }

        #endregion

        #region Opreations

        /// <summary>
        /// 连接服务器
        /// </summary>
        /// <param name="conIp">IP</param>
        /// <param name="conPort">端口</param>
        /// <param name="password">密码</param>
        /// <param name="message">错误信息</param>
        /// <param name="webProxyInfo">webProxy配置信息</param>
        /// <returns>连接结果</returns>
        public bool Connect(string conIp, string conPort, string password, out string message, WebProxyInfo webProxyInfo = null)
        {
            // conIp is passed by ref, so ConnectionStr and _serverName use whatever value
            // IsLocalIp leaves in it.
            var result = ClientHelper.IsLocalIp(ref conIp);
            // Host and port joined with a colon; for host "hmi-srv" and port "9000" this gives
            // "hmi-srv:9000", the string later used by ReConnect and Start.
            ConnectionStr = conIp + ":" + conPort;
            _serverName = conIp;

            // The static local-server flag set here decides later whether Start and ReStart sync
            // the clock, whether Stop may stop the server, and where CreateLocalProjectFile puts
            // files.
            if (result)
            {
                ClientHelper.IsLocalServer = true;
            }
            else
            {
                ClientHelper.IsLocalServer = false;
            }

            // Reading Guid here may create or read the id file, so the same client id is sent on
            // every connection from this install.
            if (!ProjectService.Connect(ConnectionStr, password, Guid, out message, webProxyInfo))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 重新连接
        /// </summary>
        /// <param name="message">错误信息</param>
        /// <returns>结果</returns>
        public bool ReConnect(out string message)
        {
            // Reuses the connection string and client id stored by the last Connect; calling it
            // before Connect sends a null connection string.
            return ProjectService.ReConnect(ConnectionStr, Guid, out message);
        }

        /// <summary>
        /// 断开连接
        /// </summary>
        /// <param name="connstr">连接字符串</param>
        public void Disconnect(string connstr)
        {
            ProjectService.DisConnect(connstr, Guid);
        }

        /// <summary>
        /// 连接状态
        /// </summary>
        public bool ConStatus { get; set; }
        /// <summary>
        ///启动服务
        /// </summary>
        public bool Start(out string message)
        {
            // Depends on ConnectionStr from a prior Connect call.
            return Onstart(ConnectionStr, Guid, out message);
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        /// <param name="connectionStr">连接字符串</param>
        /// <param name="guid">guid</param>
        /// <param name="message">错误信息</param>
        /// <returns>结果</returns>
        private bool Onstart(string connectionStr, string guid, out string message)
        {
            try
            {
                message = string.Empty;
                // The configuration is fetched first because later steps such as Stop and
                // CreateLocalProjectFile read ProjectConfigInfo.Project; an empty reply leaves it
                // null and startup carries on.
                ProjectConfigInfo = GetProjectInfo();
                FileManageService.Start();
                UtilitySevice.OnInit(connectionStr, guid);
                // Each applet is started in its own try block, so one failing applet is logged and
                // the rest still start.
                foreach (var item in ServerApplets)
                {
                    try
                    {
                        // Relies on the applet's own Start; the order follows the dictionary's
                        // enumeration of the registrations made in the constructor.
                        item.Value.Start();
                    }
                    catch (Exception exception)
                    {
                        ProxyLogger.Error(exception.Message + "," + exception.StackTrace);
                    }
                }

                // Only a remote server needs the client clock realigned; a local one already
                // shares the same clock.
                if (!ClientHelper.IsLocalServer)
                {
                    UtilitySevice.ReSetClientServerTime();
                }

                //启动刷新线程，所有远程的变量都由该线程进行刷新同步
                ThreadServiceManager.GetInstance().Start();
                // The refresh thread has just been started after all applets, so it never runs
                // against applets that have not been started yet.
                return true;
            }
            catch (Exception e)
            {
                message = ProxyLogger.GetExceptionInfo(e);
                ProxyLogger.Error(message);
                // Any failure outside the per-applet blocks rolls back by stopping the thread and
                // applets and disposing the server proxy, and the caller gets the text in message.
                Dispose();
                return false;
            }
        }

        /// <summary>
        /// 停止工程
        /// </summary>
        public void Stop()
        {
            try
            {
                // The refresh thread is stopped before the applets so it does not keep syncing
                // values into stopped applets.
                ThreadServiceManager.GetInstance().Stop();

                foreach (var item in ServerApplets)
                {
                    item.Value.Stop();
                }

                // ConStatus false (for example after Pause) skips every call to the server.
                if (ConStatus)
                {
                    // For a local server, unless the project runs in the background or another
                    // process named "WebHMI.RunTime" exists, the client asks the server itself to
                    // stop.
                    if (ClientHelper.IsLocalServer && !ProjectConfigInfo.Project.IsRunInbackground && Process.GetProcessesByName("WebHMI.RunTime").Length == 0)
                    {
                        ProxyLogger.Info("RPCInvoke StopServer");
                        ProjectService.GetInstance().RPCInvoke(CommandName.ServerCmd.ToString(), "StopServer", null);
                        // Returning here skips DisConnect and the "Project Stopped" log line.
                        return;
                    }

                    // Otherwise only this client's connection is dropped.
                    ProjectService.DisConnect(null, null);
                }

                ProxyLogger.Info("Project Stopped");
            }
            catch (Exception exception)
            {
                // Failures during stop are logged at Info level and not rethrown, so shutdown
                // continues.
                ProxyLogger.Info(exception.Message + "\r\n" + exception.StackTrace);
            }
        }

        /// <summary>
        /// 暂停服务
        /// </summary>
        public void Pause()
        {
            try
            {
                // Clearing ConStatus first means a later Stop will not call the server.
                ConStatus = false;
                ThreadServiceManager.GetInstance().Pause();
            }
            catch (Exception exception)
            {
                ProxyLogger.Error(exception.Message + "\r\n" + exception.StackTrace);
            }
        }


        /// <summary>
        /// 恢复服务
        /// </summary>
        public void Resume()
        {
            // Does not restart the refresh thread itself; it raises the reconnect notification
            // with true through HmiManager.
            FireReConnectChanged(true);
        }

        /// <summary>
        /// 重新启动服务
        /// </summary>
        public void ReStart()
        {
            // Pulls current values for every subscribed path before the refresh thread resumes, so
            // displays do not keep stale values.
            RefreshVariableValues(DataCenter.GetInstance().GetSubscribeList());
            // Fixed one-second wait between the value refresh and the clock reset and thread
            // restart.
            Thread.Sleep(1000);
            if (!ClientHelper.IsLocalServer)
            {
                UtilitySevice.ReSetClientServerTime();
            }

            // Runs last so the thread starts from freshly refreshed values and, for a remote
            // server, a realigned clock.
            ThreadServiceManager.GetInstance().ReStart();
        }

        /// <summary>
        /// 释放所有资源
        /// </summary>
        public void Dispose()
        {
            // Same teardown order as Stop: thread first, then applets, then the server proxy;
            // unlike Stop it never talks to the server about stopping.
            ThreadServiceManager.GetInstance().Stop();
            ProxyLogger.Info("ThreadServiceManager stoped");

            foreach (var item in ServerApplets)
            {
                item.Value.Stop();
            }

            // ProjectService comes from ProjectService.GetInstance() on each read, so this
            // disposes that instance.
            if (ProjectService != null)
            {
                ProjectService.Dispose();
            }
        }

        /// <summary>
        /// Strips the trailing member name from each path by its family prefix and hands the result
        /// to addToSubList; paths with other prefixes pass through unchanged.
        /// </summary>
        private void ConvertPath(List<string> paths, Action<string> addToSubList)
        {
            foreach (var item in paths)
            {
                // The prefix is everything before the first dot, lowercased, so "Var.A.Value"
                // gives "var"; a path with no dot yields the whole string.
                var prefix = Regex.Match(item, @"^[^.]*").Value.ToLower();
                var result = item;
                // Only one suffix is removed: "alarm.Tank.Status" becomes "alarm.Tank", while
                // "var.A.Value.Name" becomes "var.A.Value".
                switch (prefix)
                {
                    case "var":
                        result = regforvar.Replace(item, string.Empty);
                        break;
                    case "alarm":
                        result = regforalarm.Replace(item, string.Empty);
                        break;
                    case "io":
                        result = regforio.Replace(item, string.Empty);
                        break;
                    case "script":
                        result = regforscript.Replace(item, string.Empty);
                        break;
                    case "dbaccess":
                        result = regfordb.Replace(item, string.Empty);
                        break;
                    case "histrecord":
                        result = regforhist.Replace(item, string.Empty);
                        break;
                }
                
                // Called once per input path, including those not changed, so the output has as
                // many entries as the input.
                addToSubList(result);
            }
        }

        /// <summary>
        /// 窗口加载时订阅当前窗口变量(路径)
        /// </summary>
        /// <param name="containedVarPathList">当前窗口包含变量信息的列表 </param>
        public void SubscribeWindowObjects(List<WindowPathItem> containedVarPathList)
        {
            try
            {
                // Null or empty input returns without touching the subscription list.
                if (containedVarPathList == null || containedVarPathList.Count <= 0)
                {
                    return;
                }

                var allPaths = new List<string>();
                foreach (WindowPathItem item in containedVarPathList)
                {
                    allPaths.AddRange(item.Paths);
                }

                // Empty paths are dropped and duplicates removed ignoring case, but before suffix
                // stripping, so "var.A.Value" and "var.A.Name" both survive and both become
                // "var.A".
                allPaths = allPaths.Where(containvar => !string.IsNullOrEmpty(containvar)).Distinct(StringComparer.OrdinalIgnoreCase).ToList(); //去重

                if (allPaths.Count <= 0)
                {
                    return;
                }

                var subDiffPaths = new List<string>(); //需要订阅的对象列表
                using (var logger = new StopwatchLogger("订阅窗口变量", "Subscribe", "订阅窗口变量开始"))
                {
                    // Fills subDiffPaths with the object paths that are handed to DataCenter.
                    ConvertPath(allPaths, str => subDiffPaths.Add(str));
                    if (StopwatchLogger.StopwatchLogEnable)
                    {
                        logger.Log("未订阅对象：" + string.Join(",", subDiffPaths), "订阅窗口变量");
                        logger.Log("已订阅对象：" + string.Join(",", DataCenter.GetInstance().GetSubscribeList()), "订阅窗口变量");
                    }

                    // A result with zero entries is logged and ends the method; the second log
                    // line runs only if stopwatch logging is enabled.
                    if (DataCenter.GetInstance().AddSubscribe(subDiffPaths).Count == 0)
                    {
                        logger.Log("当前窗口订阅变量数量为0", "订阅窗口变量");
                        return;
                    }

                    if (StopwatchLogger.StopwatchLogEnable)
                    {
                        logger.Log($"订阅完成，订阅id:{DataCenter.GetInstance().SubscribeId}，已订阅对象：{string.Join(",", DataCenter.GetInstance().GetSubscribeList())}", "订阅窗口变量");
                    }
                }
            }
            catch (Exception exception)
            {
                ProxyLogger.Error(exception.Message + "\r\n" + exception.StackTrace);
            }
        }

        /// <summary>
        /// Fetches current values for the given paths from the server and writes them into the
        /// variable applet for the analog, text and digital kinds; an empty list or an empty reply
        /// returns without changes.
        /// </summary>
        internal void RefreshVariableValues(List<string> objPaths)
        {
            if (objPaths.Count <= 0)
            {
                return;
            }

            // One server call covers all paths; null or an empty array means nothing is updated.
            var variableContainer = ProjectService.GetObjects(objPaths);
            if (variableContainer == null || variableContainer.Length == 0)
            {
                return;
            }

            // The same container is passed three times, once per variable kind, with the type name
            // as a string matching the generic type.
            VariableApplet.UpdateVariableValue<SerializableAnalogVariable>(variableContainer, "AnalogVariable");
            VariableApplet.UpdateVariableValue<SerializableTextVariable>(variableContainer, "TextVariable");
            VariableApplet.UpdateVariableValue<SerializableDigitalVariable>(variableContainer, "DigitalVariable");
        }

        /// <summary>
        /// Needs ProjectConfigInfo from Start and the local-server flag from Connect.
        /// </summary>
        public void CreateLocalProjectFile()
        {
            if (!ClientHelper.IsLocalServer)
            {
                if (!Directory.Exists(_tempFolder))
                {
                    Directory.CreateDirectory(_tempFolder);
                }

                // Folder name is the server name followed by the project folder name; for
                // _serverName "hmi-srv" and ProjectDirectory "D:\Proj\Line1" this gives
                // "...\LantaDexClient\hmi-srvLine1".
                _projectDirectory = Path.Combine(_tempFolder, _serverName + Path.GetFileNameWithoutExtension(ProjectConfigInfo.Project.ProjectDirectory));

                if (!Directory.Exists(_projectDirectory))
                {
                    Directory.CreateDirectory(_projectDirectory);
                }
            }
            else
            {
                // A local server shares the file system, so its project directory is used directly
                // with no copy.
                _projectDirectory = ProjectConfigInfo.Project.ProjectDirectory;
            }
        }

        /// <summary>
        /// 获取报表模版的绝对路径
        /// </summary>
        /// <param name="fileName">文件名</param>
        /// <param name="extension">扩展名</param>
        /// <returns></returns>
        public string GetReportTemplateAbsolutePath(string fileName, string extension)
        {
            return FileManageService.GetReportTemplateAbsolutePath(fileName, extension);
        }

        /// <summary>
        /// 获取当前窗口语言列表
        /// </summary>
        /// <returns></returns>
        public string[] GetResCultures()
        {
            // Results are cast with as, so an unexpected reply type yields null rather than an
            // exception.
            return ProjectService.RPCInvoke("ResCmd", "GetResCultures") as string[];
        }

        /// <summary>
        /// 获取工程运行语言
        /// </summary>
        /// <returns></returns>
        public string GetRunCulture()
        {
            return ProjectService.RPCInvoke("ResCmd", "GetRunCulture") as string;
        }

        /// <summary>
        /// 获取工程默认语言
        /// </summary>
        /// <returns></returns>
        public string GetDefaultCulture()
        {
            return ProjectService.RPCInvoke("ResCmd", "GetDefaultCulture") as string;
        }

        /// <summary>
        /// 获取资源表
        /// </summary>
        /// <returns></returns>
        public DataTable GetResourceDataTable()
        {
            // The table arrives wrapped in a container; a null or wrong-typed reply returns null.
            var temp = ProjectService.RPCInvoke("ResCmd", "GetResourceDataTable") as DataTableContainer;
            return temp?.DataTable;
        }

        /// <summary>
        /// 获取系统资源
        /// </summary>
        public DataTable GetSystemResourceDataTable()
        {
            var temp = ProjectService.RPCInvoke("ResCmd", "GetSystemResourceDataTable") as DataTableContainer;
            return temp?.DataTable;
        }

        internal void HmiLogger(string level, string message, bool isSystemLog)
        {
            ProjectService.Logger(level, message, isSystemLog);
        }

        internal ProjectConfigInfo GetProjectInfo()
        {
            // A direct cast is used here, so a non-string reply throws an InvalidCastException,
            // while null passes through to the empty check.
            string jsonProjectConfigInfo = (string)ProjectService.RPCInvoke(CommandName.ServerCmd.ToString(), "GetProjectInfo");

            if (string.IsNullOrEmpty(jsonProjectConfigInfo))
            {
                return null;
            }

            // Also stores the result in ProjectConfigInfo, so calling this alone refreshes the
            // cached configuration.
            ProjectConfigInfo = DataConvert.DeserializeJsonToObject<ProjectConfigInfo>(jsonProjectConfigInfo);
            return ProjectConfigInfo;
        }

        /// <summary>
        /// 获取或者设置唯一标识客户端ID
        /// </summary>
        public string Guid
        {
            // Lazy: the id file is read only when no id is cached yet, and a value set through the
            // setter is returned without touching the file.
            get
            {
                if (string.IsNullOrEmpty(_guid))
                {
                   // A missing, empty or unreadable file gives an empty string, which leads to a
                   // new id below.
                   var localGuid = GetGuidInXml();
                    if (string.IsNullOrEmpty(localGuid))
                    {
                        // A new id is generated and written back so the next run of the client
                        // reuses it.
                        _guid = System.Guid.NewGuid().ToString();
                        SetGuidInXml(_guid);
                    }
                    else
                    {
                        _guid = localGuid;
                    }
                }

                return _guid;
            }

            set
            {
                _guid = value;
            }
        }

        /// <summary>
        /// Returns the file's whole text as the id, without XML parsing; any I/O error is logged
        /// and treated as no id.
        /// </summary>
        private string GetGuidInXml()
        {
            try
            {
                // The file sits in the application's base directory, so each installation has its
                // own id.
                var directoryPath = AppDomain.CurrentDomain.BaseDirectory + @"GuidConfig.xml";
                if (!File.Exists(directoryPath))
                {
                    // Creates an empty file and closes it at once so the later write can open it.
                    File.Create(directoryPath).Close();
                    return string.Empty;
                }

                // The text is returned exactly as stored, including any whitespace.
                var localGuid = File.ReadAllText(directoryPath);
                if (string.IsNullOrEmpty(localGuid))
                {
                    return string.Empty;
                }
                else
                {
                    return localGuid;
                }
            }
            catch (Exception exception)
            {
                ProxyLogger.Error(exception.Message + "\r\n" + exception.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Writes the id as the file's entire content; errors are logged and not rethrown.
        /// </summary>
        private void SetGuidInXml(string guid)
        {
            try
            {
                var directoryPath = AppDomain.CurrentDomain.BaseDirectory + @"GuidConfig.xml";
                if (!File.Exists(directoryPath))
                {
                    // Runs before the empty-id check, so the file exists afterwards even if
                    // nothing is written.
                    File.Create(directoryPath);
                }
                if (string.IsNullOrEmpty(guid))
                {
                    return;
                }

                // WriteAllText replaces any earlier content.
                File.WriteAllText(directoryPath, guid);
            }
            catch (Exception exception)
            {
                ProxyLogger.Error(exception.Message + "\r\n" + exception.StackTrace);
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// 断线重连事件
        /// </summary>
        public event EventHandler<ReConnectEventArgs> ReConnectChanged;

        /// <summary>
        /// 触发断线重连事件
        /// </summary>
        /// <param name="openOrCloseWindow">是否打开相应窗口</param>
        public void FireReConnectChanged(bool openOrCloseWindow)
        {
            // Routes to HmiManager rather than to this class's own event.
            HmiManager_ReConnectChanged(openOrCloseWindow);
        }

        /// <summary>
        /// 开启重连服务器窗口
        /// </summary>
        public void ShowReConnectWindow()
        {
            try
            {
                // The field is set before ShowDialog, which blocks until the window closes, so a
                // call made meanwhile sees it non-null and opens no second window; only
                // CloseReconnectWindow clears it.
                if (_reConnectWindow == null)
                {
                    // Owned by the application's main window so it stays above it while modal; the
                    // cast in CloseReconnectWindow relies on this type.
                    var reConnectWindow = new ReConnectWindow() { Owner = System.Windows.Application.Current.MainWindow };
                    _reConnectWindow = reConnectWindow;
                    reConnectWindow.ShowDialog();
                }
            }
            catch (Exception exception)
            {
                CoreLogger.Error(exception.Message);
            }
        }

        /// <summary>
        /// 关闭重连服务器窗口
        /// </summary>
        public void CloseReconnectWindow()
        {
            // Doing nothing when the field is null makes repeated close calls harmless.
            if (_reConnectWindow != null)
            {
                ((ReConnectWindow)_reConnectWindow).Close();
                _reConnectWindow = null;
            }
        }

        /// <summary>
        /// The flag is stored on HmiManager before its event fires, so handlers can read whether
        /// the process is being killed.
        /// </summary>
        private void HmiManager_Closed(bool isProcessKill)
        {
            // Must precede FireClosed; reversing the two would let handlers see the previous
            // value.
            HmiManager.GetInstance().IsProcessKill = isProcessKill;
            HmiManager.GetInstance().FireClosed();
        }

        /// <summary>
        /// 触发重连事件方法
        /// </summary>
        /// <param name="isOpenWindow"></param>
        public void HmiManager_ReConnectChanged(bool isOpenWindow)
        {
            // Stored first so that handlers of HmiManager's event read whether to open or close
            // the reconnect window.
            HmiManager.GetInstance().IsOpenReConnectWindow = isOpenWindow;
            HmiManager.GetInstance().FireReConnectChanged();
        }

        /// <summary>
        /// 关闭事件
        /// </summary>
        public event EventHandler<ClosedEventArgs> Closed;

        /// <summary>
        /// 触发关闭事件
        /// </summary>
        public void FireClosed(bool isProcessKill = false)
        {
            HmiManager_Closed(isProcessKill);
        }

        /// <summary>
        /// 检测到服务器出故障事件回调声明
        /// </summary>
        public delegate void ServiceNotResponse();

        /// <summary>
        /// 当与服务器的心跳超时后触发此事件
        /// </summary>
        public event ServiceNotResponse ServiceNotResponsed;

        /// <summary>
        /// 服务器故障事件触发处理函数
        /// </summary>
        protected virtual void OnServiceNotResponsed()
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a NullReferenceException.
            var handler = ServiceNotResponsed;
            if (handler != null)
            {
                handler();
            }
        }
        #endregion
    }
}
