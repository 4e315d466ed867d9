// Stand-in for the SCADA server: the server side of 002's ProjectService contract (the same name,
// namespace, actions and XML forms as the service reference, without its asynchronous pairs).
using System.ServiceModel;
using PropertyTree = DIAView.Common.DataMember.PropertyTree;
using OperateResult = LantaDex.HMI.ClientService.ProjectServiceReference.OperateResult;
using LantaDex.HMI.ClientService.ProjectServiceReference;

namespace DIAViewServer
{
    [ServiceContract(Name = "ProjectService", Namespace = "http://www.LantaDex.com/")]
    public interface IProjectServiceHost
    {
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/SendHeartbeat", ReplyAction = "http://www.LantaDex.com/ProjectService/SendHeartbeatResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        string SendHeartbeat();

        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/Connection", ReplyAction = "http://www.LantaDex.com/ProjectService/ConnectionResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        CheckResult Connection(ConnectionInfo request);

        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/DisConnection", ReplyAction = "http://www.LantaDex.com/ProjectService/DisConnectionResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        void DisConnection();

        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/AddWebClient", ReplyAction = "http://www.LantaDex.com/ProjectService/AddWebClientResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        bool AddWebClient(string ip);

        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/RemoveWebClient", ReplyAction = "http://www.LantaDex.com/ProjectService/RemoveWebClientResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        void RemoveWebClient(string ip);

        [OperationContract(IsOneWay = true, Action = "http://www.LantaDex.com/ProjectService/Logger")]
        [XmlSerializerFormat(SupportFaults = true)]
        void Logger(string level, string message, bool isSystemLog);

        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/AddSubscribe", ReplyAction = "http://www.LantaDex.com/ProjectService/AddSubscribeResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        uint AddSubscribe(string[] objectPaths, bool isCurrentValueSubscribe);

        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/AddSubscribeAndLoadObject", ReplyAction = "http://www.LantaDex.com/ProjectService/AddSubscribeAndLoadObjectResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        SubscribeInfo AddSubscribeAndLoadObject(string[] objectPaths, bool isCurrentValueSubscribe, string[] typeNames);

        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/RemoveSubscribe", ReplyAction = "http://www.LantaDex.com/ProjectService/RemoveSubscribeResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        void RemoveSubscribe(uint id);

        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/ReSubscribe", ReplyAction = "http://www.LantaDex.com/ProjectService/ReSubscribeResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        bool ReSubscribe(uint id, string[] objectPaths, bool totalClearOld);

        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/GetSubscribeValues", ReplyAction = "http://www.LantaDex.com/ProjectService/GetSubscribeValuesResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        string[] GetSubscribeValues(uint id);

        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/GetObjects", ReplyAction = "http://www.LantaDex.com/ProjectService/GetObjectsResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        TransferItem[] GetObjects(string[] objectPaths, string[] typeNames);

        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/SetObjectValues", ReplyAction = "http://www.LantaDex.com/ProjectService/SetObjectValuesResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        void SetObjectValues(string[] messages);

        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        [ServiceKnownType(typeof(PropertyTree))]
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/SetObjectValue", ReplyAction = "http://www.LantaDex.com/ProjectService/SetObjectValueResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        bool SetObjectValue(string objectPath, string propertyName, object value);

        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        [ServiceKnownType(typeof(PropertyTree))]
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/GetObjectValue", ReplyAction = "http://www.LantaDex.com/ProjectService/GetObjectValueResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        object GetObjectValue(string objectPath, string propertyName);

        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        [ServiceKnownType(typeof(PropertyTree))]
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/RPCInvoke", ReplyAction = "http://www.LantaDex.com/ProjectService/RPCInvokeResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        object RPCInvoke(string objectPath, string methodName, object[] args);
    }
}
