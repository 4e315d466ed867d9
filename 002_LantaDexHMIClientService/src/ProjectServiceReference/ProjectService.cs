using System;
using System.ServiceModel;

namespace LantaDex.HMI.ClientService.ProjectServiceReference
{    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "ProjectServiceReference.ProjectService", Namespace = "http://www.LantaDex.com/")]    
    public interface ProjectService
    {
        /// <summary>
        /// 发送应用程序心跳信号
        /// </summary>
        /// <returns></returns>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/SendHeartbeat", ReplyAction = "http://www.LantaDex.com/ProjectService/SendHeartbeatResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        string SendHeartbeat();

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/SendHeartbeat", ReplyAction = "http://www.LantaDex.com/ProjectService/SendHeartbeatResponse")]
        IAsyncResult BeginSendHeartbeat(AsyncCallback callback, object asyncState);

        string EndSendHeartbeat(IAsyncResult result);

        /// <summary>
        /// 连接服务端
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/Connection", ReplyAction = "http://www.LantaDex.com/ProjectService/ConnectionResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        CheckResult Connection(ConnectionInfo request);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/Connection", ReplyAction = "http://www.LantaDex.com/ProjectService/ConnectionResponse")]
        IAsyncResult BeginConnection(ConnectionInfo request, AsyncCallback callback, object asyncState);

        CheckResult EndConnection(IAsyncResult result);

        /// <summary>
        /// 断开服务端连接
        /// </summary>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/DisConnection", ReplyAction = "http://www.LantaDex.com/ProjectService/DisConnectionResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        void DisConnection();

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/DisConnection", ReplyAction = "http://www.LantaDex.com/ProjectService/DisConnectionResponse")]
        IAsyncResult BeginDisConnection(AsyncCallback callback, object asyncState);

        void EndDisConnection(IAsyncResult result);

        /// <summary>
        /// Web客户端连接
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/AddWebClient", ReplyAction = "http://www.LantaDex.com/ProjectService/AddWebClientResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        bool AddWebClient(string ip);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/AddWebClient", ReplyAction = "http://www.LantaDex.com/ProjectService/AddWebClientResponse")]
        IAsyncResult BeginAddWebClient(string ip, AsyncCallback callback, object asyncState);

        bool EndAddWebClient(IAsyncResult result);

        /// <summary>
        /// Web客户端断开连接
        /// </summary>
        /// <param name="ip"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/RemoveWebClient", ReplyAction = "http://www.LantaDex.com/ProjectService/RemoveWebClientResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        void RemoveWebClient(string ip);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/RemoveWebClient", ReplyAction = "http://www.LantaDex.com/ProjectService/RemoveWebClientResponse")]
        IAsyncResult BeginRemoveWebClient(string ip, AsyncCallback callback, object asyncState);

        void EndRemoveWebClient(IAsyncResult result);

        /// <summary>
        /// 添加日志
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        /// <param name="isSystemLog"></param>
        [OperationContract(IsOneWay = true, Action = "http://www.LantaDex.com/ProjectService/Logger")]
        [XmlSerializerFormat(SupportFaults = true)]
        void Logger(string level, string message, bool isSystemLog);

        [OperationContract(IsOneWay = true, AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/Logger")]
        IAsyncResult BeginLogger(string level, string message, bool isSystemLog, AsyncCallback callback, object asyncState);

        void EndLogger(IAsyncResult result);

        /// <summary>
        /// 添加变量订阅
        /// </summary>
        /// <param name="objectPaths"></param>
        /// <param name="isCurrentValueSubscribe"></param>
        /// <returns>订阅ID</returns>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/AddSubscribe", ReplyAction = "http://www.LantaDex.com/ProjectService/AddSubscribeResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        uint AddSubscribe(string[] objectPaths, bool isCurrentValueSubscribe);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/AddSubscribe", ReplyAction = "http://www.LantaDex.com/ProjectService/AddSubscribeResponse")]
        IAsyncResult BeginAddSubscribe(string[] objectPaths, bool isCurrentValueSubscribe, AsyncCallback callback, object asyncState);

        uint EndAddSubscribe(IAsyncResult result);

        /// <summary>
        /// 添加变量订阅并返回变量值
        /// </summary>
        /// <param name="objectPaths"></param>
        /// <param name="isCurrentValueSubscribe"></param>
        /// <param name="typeNames"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/AddSubscribeAndLoadObject", ReplyAction = "http://www.LantaDex.com/ProjectService/AddSubscribeAndLoadObjectResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        SubscribeInfo AddSubscribeAndLoadObject(string[] objectPaths, bool isCurrentValueSubscribe, string[] typeNames);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/AddSubscribeAndLoadObject", ReplyAction = "http://www.LantaDex.com/ProjectService/AddSubscribeAndLoadObjectResponse")]
        IAsyncResult BeginAddSubscribeAndLoadObject(string[] objectPaths, bool isCurrentValueSubscribe, string[] typeNames, AsyncCallback callback, object asyncState);

        SubscribeInfo EndAddSubscribeAndLoadObject(IAsyncResult result);

        /// <summary>
        /// 取消变量订阅
        /// </summary>
        /// <param name="id"></param>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/RemoveSubscribe", ReplyAction = "http://www.LantaDex.com/ProjectService/RemoveSubscribeResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        void RemoveSubscribe(uint id);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/RemoveSubscribe", ReplyAction = "http://www.LantaDex.com/ProjectService/RemoveSubscribeResponse")]
        IAsyncResult BeginRemoveSubscribe(uint id, AsyncCallback callback, object asyncState);

        void EndRemoveSubscribe(IAsyncResult result);

        /// <summary>
        /// 重新订阅
        /// </summary>
        /// <returns></returns>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/ReSubscribe", ReplyAction = "http://www.LantaDex.com/ProjectService/ReSubscribeResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        bool ReSubscribe(uint id, string[] objectPaths, bool totalClearOld);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/ReSubscribe", ReplyAction = "http://www.LantaDex.com/ProjectService/ReSubscribeResponse")]
        IAsyncResult BeginReSubscribe(uint id, string[] objectPaths, bool totalClearOld, AsyncCallback callback, object asyncState);

        bool EndReSubscribe(IAsyncResult result);

        /// <summary>
        /// 获取变量订阅值
        /// </summary>
        /// <returns></returns>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/GetSubscribeValues", ReplyAction = "http://www.LantaDex.com/ProjectService/GetSubscribeValuesResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        string[] GetSubscribeValues(uint id);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/GetSubscribeValues", ReplyAction = "http://www.LantaDex.com/ProjectService/GetSubscribeValuesResponse")]
        IAsyncResult BeginGetSubscribeValues(uint id, AsyncCallback callback, object asyncState);

        string[] EndGetSubscribeValues(IAsyncResult result);

        /// <summary>
        /// 获取变量列表
        /// </summary>
        /// <param name="objectPaths"></param>
        /// <param name="typeNames"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/GetObjects", ReplyAction = "http://www.LantaDex.com/ProjectService/GetObjectsResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        TransferItem[] GetObjects(string[] objectPaths, string[] typeNames);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/GetObjects", ReplyAction = "http://www.LantaDex.com/ProjectService/GetObjectsResponse")]
        IAsyncResult BeginGetObjects(string[] objectPaths, string[] typeNames, AsyncCallback callback, object asyncState);

        TransferItem[] EndGetObjects(IAsyncResult result);

        /// <summary>
        /// 设置变量列表
        /// </summary>
        /// <param name="messages"></param>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/SetObjectValues", ReplyAction = "http://www.LantaDex.com/ProjectService/SetObjectValuesResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        void SetObjectValues(string[] messages);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/SetObjectValues", ReplyAction = "http://www.LantaDex.com/ProjectService/SetObjectValuesResponse")]
        IAsyncResult BeginSetObjectValues(string[] messages, AsyncCallback callback, object asyncState);

        void EndSetObjectValues(IAsyncResult result);

        /// <summary>
        /// 设置变量值
        /// </summary>
        /// <param name="objectPath"></param>
        /// <param name="propertyName"></param>
        /// <param name="value"></param>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/SetObjectValue", ReplyAction = "http://www.LantaDex.com/ProjectService/SetObjectValueResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        bool SetObjectValue(string objectPath, string propertyName, object value);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/SetObjectValue", ReplyAction = "http://www.LantaDex.com/ProjectService/SetObjectValueResponse")]
        IAsyncResult BeginSetObjectValue(string objectPath, string propertyName, object value, AsyncCallback callback, object asyncState);

        bool EndSetObjectValue(IAsyncResult result);

        /// <summary>
        /// 获取变量值
        /// </summary>
        /// <param name="objectPath"></param>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/GetObjectValue", ReplyAction = "http://www.LantaDex.com/ProjectService/GetObjectValueResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        object GetObjectValue(string objectPath, string propertyName);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/GetObjectValue", ReplyAction = "http://www.LantaDex.com/ProjectService/GetObjectValueResponse")]
        IAsyncResult BeginGetObjectValue(string objectPath, string propertyName, AsyncCallback callback, object asyncState);

        object EndGetObjectValue(IAsyncResult result);

        /// <summary>
        /// 远程调用函数
        /// </summary>
        /// <param name="objectPath"></param>
        /// <param name="methodName"></param>
        /// <param name="args"></param>
        [OperationContract(Action = "http://www.LantaDex.com/ProjectService/RPCInvoke", ReplyAction = "http://www.LantaDex.com/ProjectService/RPCInvokeResponse")]
        [XmlSerializerFormat(SupportFaults = true)]
        [ServiceKnownType(typeof(DataTableContainer))]
        [ServiceKnownType(typeof(DataSetContainer))]
        [ServiceKnownType(typeof(SignData))]
        [ServiceKnownType(typeof(SignCommentData))]
        [ServiceKnownType(typeof(HmiSignConfig))]
        [ServiceKnownType(typeof(FaceRecognitionConfig))]
        [ServiceKnownType(typeof(OperateResult))]
        object RPCInvoke(string objectPath, string methodName, object[] args);

        [OperationContract(AsyncPattern = true, Action = "http://www.LantaDex.com/ProjectService/RPCInvoke", ReplyAction = "http://www.LantaDex.com/ProjectService/RPCInvokeResponse")]
        IAsyncResult BeginRPCInvoke(string objectPath, string methodName, object[] args, AsyncCallback callback, object asyncState);

        object EndRPCInvoke(IAsyncResult result);
    }

    /// <summary>
    /// 签名者类型
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.LantaDex.com/")]
    public enum SignCommentType
    {
        Operator,
        Verifier
    }

    /// <summary>
    /// 签名类型
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.LantaDex.com/")]
    public enum SignOperateType
    {
        Unknow,
        UserEdit,
        OperateVar,
        ReceipWrite,
        ReceipSave,
        WindowOpen,
        AckAlarm,
        SystemExit,
        Audit
    }

    /// <summary>
    /// 签名确认类型
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.LantaDex.com/")]
    public enum SignConfirmType
    {
        None,
        Operate,
        OperateAndVerify
    }
}
