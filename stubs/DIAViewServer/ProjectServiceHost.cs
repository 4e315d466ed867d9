// Stand-in for the SCADA server: ProjectService, answering from the ServerProject it holds. RPC
// commands it does not know give null, the empty result the client handles.
using System;
using System.Linq;
using System.ServiceModel;
using LantaDex.HMI.ClientService.ProjectServiceReference;

namespace DIAViewServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ProjectServiceHost : IProjectServiceHost
    {
        private readonly ServerProject _project;

        public ProjectServiceHost(ServerProject project)
        {
            _project = project;
        }

        public string SendHeartbeat()
        {
            return "OK";
        }

        public CheckResult Connection(ConnectionInfo request)
        {
            var success = _project.CheckPassword(Password(request));
            Console.WriteLine("Connection: " + (success ? "accepted" : "refused (password)"));
            return new CheckResult((int)(success ? CheckResultType.Success : CheckResultType.PasswordCheckedFailure), success);
        }

        /// <summary>
        /// The password of the request; read from the message's header where the host's formatter leaves
        /// message-contract headers unread (Mono).
        /// </summary>
        private static string Password(ConnectionInfo request)
        {
            if (request != null && request.Password != null)
            {
                return request.Password;
            }

            var headers = OperationContext.Current.IncomingMessageHeaders;
            var index = headers.FindHeader("Password", "http://contracts.example/");
            return index < 0 ? null : headers.GetHeader<string>(index);
        }

        public void DisConnection()
        {
        }

        public bool AddWebClient(string ip)
        {
            return false;
        }

        public void RemoveWebClient(string ip)
        {
        }

        public void Logger(string level, string message, bool isSystemLog)
        {
            Console.WriteLine("Client log [" + level + "] " + message);
        }

        public uint AddSubscribe(string[] objectPaths, bool isCurrentValueSubscribe)
        {
            return _project.AddSubscribe(objectPaths, isCurrentValueSubscribe);
        }

        public SubscribeInfo AddSubscribeAndLoadObject(string[] objectPaths, bool isCurrentValueSubscribe, string[] typeNames)
        {
            return null;
        }

        public void RemoveSubscribe(uint id)
        {
            _project.RemoveSubscribe(id);
        }

        public bool ReSubscribe(uint id, string[] objectPaths, bool totalClearOld)
        {
            return _project.ReSubscribe(id, objectPaths, totalClearOld);
        }

        public string[] GetSubscribeValues(uint id)
        {
            return _project.GetSubscribeValues(id);
        }

        public TransferItem[] GetObjects(string[] objectPaths, string[] typeNames)
        {
            return _project.GetObjects(objectPaths)
                .Select(i => new TransferItem { TypeName = i.TypeName, ObjectInfos = i.ObjectInfos.ToArray() })
                .ToArray();
        }

        public void SetObjectValues(string[] messages)
        {
            _project.SetValues(messages);
        }

        public bool SetObjectValue(string objectPath, string propertyName, object value)
        {
            return _project.SetValue(objectPath, propertyName, value);
        }

        public object GetObjectValue(string objectPath, string propertyName)
        {
            return _project.GetValue(objectPath, propertyName);
        }

        public object RPCInvoke(string objectPath, string methodName, object[] args)
        {
            args = args ?? new object[0];
            switch (objectPath + "." + methodName)
            {
                case "ServerCmd.GetProjectInfo":
                    return _project.GetProjectInfo();
                case "VarCmd.GetRootModeGroup":
                    return _project.GetTree("Var");
                case "AlarmCmd.GetRootModeGroup":
                    return _project.GetTree("Alarm");
                case "AlarmCmd.GetAlarmItemCount":
                    return _project.GetAlarmCount(args.Length > 0 ? Convert.ToString(args[0]) : string.Empty);
                case "AlarmCmd.AlarmReponse":
                case "AlarmCmd.ResponseAlarm":
                    return args.Length > 1 && _project.Acknowledge(Convert.ToString(args[0]), Convert.ToInt32(args[1]));
                case "RecipeCmd.LoadRecipeItem":
                    return args.Length > 1 && _project.LoadRecipeItem(Convert.ToString(args[0]), Convert.ToString(args[1]));
                case "UserCmd.UserLogin":
                    return args.Length > 1 && _project.CheckUser(Convert.ToString(args[0]), Convert.ToString(args[1])) ? 0 : 1;
                case "ReportCmd.GetAllReportTempName":
                    return _project.GetReportTemplateNames();
                case "ESignCmd.GetFaceRecognitionConfig":
                    return _project.GetFaceRecognitionConfig();
                default:
                    return null;
            }
        }
    }
}
