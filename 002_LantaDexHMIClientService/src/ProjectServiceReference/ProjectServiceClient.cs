namespace LantaDex.HMI.ClientService.ProjectServiceReference
{
    using System;
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ProjectServiceClient : System.ServiceModel.ClientBase<ProjectService>, ProjectService {
        
        private BeginOperationDelegate onBeginSendHeartbeatDelegate;
        
        private EndOperationDelegate onEndSendHeartbeatDelegate;
        
        private System.Threading.SendOrPostCallback onSendHeartbeatCompletedDelegate;
        
        private BeginOperationDelegate onBeginConnectionDelegate;
        
        private EndOperationDelegate onEndConnectionDelegate;
        
        private System.Threading.SendOrPostCallback onConnectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginDisConnectionDelegate;
        
        private EndOperationDelegate onEndDisConnectionDelegate;
        
        private System.Threading.SendOrPostCallback onDisConnectionCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddWebClientDelegate;
        
        private EndOperationDelegate onEndAddWebClientDelegate;
        
        private System.Threading.SendOrPostCallback onAddWebClientCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveWebClientDelegate;
        
        private EndOperationDelegate onEndRemoveWebClientDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveWebClientCompletedDelegate;
        
        private BeginOperationDelegate onBeginLoggerDelegate;
        
        private EndOperationDelegate onEndLoggerDelegate;
        
        private System.Threading.SendOrPostCallback onLoggerCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddSubscribeDelegate;
        
        private EndOperationDelegate onEndAddSubscribeDelegate;
        
        private System.Threading.SendOrPostCallback onAddSubscribeCompletedDelegate;
        
        private BeginOperationDelegate onBeginAddSubscribeAndLoadObjectDelegate;
        
        private EndOperationDelegate onEndAddSubscribeAndLoadObjectDelegate;
        
        private System.Threading.SendOrPostCallback onAddSubscribeAndLoadObjectCompletedDelegate;
        
        private BeginOperationDelegate onBeginRemoveSubscribeDelegate;
        
        private EndOperationDelegate onEndRemoveSubscribeDelegate;
        
        private System.Threading.SendOrPostCallback onRemoveSubscribeCompletedDelegate;
        
        private BeginOperationDelegate onBeginReSubscribeDelegate;
        
        private EndOperationDelegate onEndReSubscribeDelegate;
        
        private System.Threading.SendOrPostCallback onReSubscribeCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetSubscribeValuesDelegate;
        
        private EndOperationDelegate onEndGetSubscribeValuesDelegate;
        
        private System.Threading.SendOrPostCallback onGetSubscribeValuesCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetObjectsDelegate;
        
        private EndOperationDelegate onEndGetObjectsDelegate;
        
        private System.Threading.SendOrPostCallback onGetObjectsCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetObjectValuesDelegate;
        
        private EndOperationDelegate onEndSetObjectValuesDelegate;
        
        private System.Threading.SendOrPostCallback onSetObjectValuesCompletedDelegate;
        
        private BeginOperationDelegate onBeginSetObjectValueDelegate;
        
        private EndOperationDelegate onEndSetObjectValueDelegate;
        
        private System.Threading.SendOrPostCallback onSetObjectValueCompletedDelegate;
        
        private BeginOperationDelegate onBeginGetObjectValueDelegate;
        
        private EndOperationDelegate onEndGetObjectValueDelegate;
        
        private System.Threading.SendOrPostCallback onGetObjectValueCompletedDelegate;
        
        private BeginOperationDelegate onBeginRPCInvokeDelegate;
        
        private EndOperationDelegate onEndRPCInvokeDelegate;
        
        private System.Threading.SendOrPostCallback onRPCInvokeCompletedDelegate;
        
        public ProjectServiceClient() {
        }
        
        public ProjectServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProjectServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProjectServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProjectServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public event System.EventHandler<SendHeartbeatCompletedEventArgs> SendHeartbeatCompleted;
        
        public event System.EventHandler<ConnectionCompletedEventArgs> ConnectionCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> DisConnectionCompleted;
        
        public event System.EventHandler<AddWebClientCompletedEventArgs> AddWebClientCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RemoveWebClientCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LoggerCompleted;
        
        public event System.EventHandler<AddSubscribeCompletedEventArgs> AddSubscribeCompleted;
        
        public event System.EventHandler<AddSubscribeAndLoadObjectCompletedEventArgs> AddSubscribeAndLoadObjectCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> RemoveSubscribeCompleted;
        
        public event System.EventHandler<ReSubscribeCompletedEventArgs> ReSubscribeCompleted;
        
        public event System.EventHandler<GetSubscribeValuesCompletedEventArgs> GetSubscribeValuesCompleted;
        
        public event System.EventHandler<GetObjectsCompletedEventArgs> GetObjectsCompleted;
        
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> SetObjectValuesCompleted;
        
        public event System.EventHandler<SetObjectValueCompletedEventArgs> SetObjectValueCompleted;
        
        public event System.EventHandler<GetObjectValueCompletedEventArgs> GetObjectValueCompleted;
        
        public event System.EventHandler<RPCInvokeCompletedEventArgs> RPCInvokeCompleted;
        
        public string SendHeartbeat() {
            return base.Channel.SendHeartbeat();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSendHeartbeat(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSendHeartbeat(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string EndSendHeartbeat(System.IAsyncResult result) {
            return base.Channel.EndSendHeartbeat(result);
        }
        
        private System.IAsyncResult OnBeginSendHeartbeat(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginSendHeartbeat(callback, asyncState);
        }
        
        private object[] OnEndSendHeartbeat(System.IAsyncResult result) {
            string retVal = this.EndSendHeartbeat(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSendHeartbeatCompleted(object state) {
            if ((this.SendHeartbeatCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SendHeartbeatCompleted(this, new SendHeartbeatCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SendHeartbeatAsync() {
            this.SendHeartbeatAsync(null);
        }
        
        public void SendHeartbeatAsync(object userState) {
            if ((this.onBeginSendHeartbeatDelegate == null)) {
                this.onBeginSendHeartbeatDelegate = new BeginOperationDelegate(this.OnBeginSendHeartbeat);
            }
            if ((this.onEndSendHeartbeatDelegate == null)) {
                this.onEndSendHeartbeatDelegate = new EndOperationDelegate(this.OnEndSendHeartbeat);
            }
            if ((this.onSendHeartbeatCompletedDelegate == null)) {
                this.onSendHeartbeatCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSendHeartbeatCompleted);
            }
            base.InvokeAsync(this.onBeginSendHeartbeatDelegate, null, this.onEndSendHeartbeatDelegate, this.onSendHeartbeatCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LantaDex.HMI.ClientService.ProjectServiceReference.CheckResult LantaDex.HMI.ClientService.ProjectServiceReference.ProjectService.Connection(LantaDex.HMI.ClientService.ProjectServiceReference.ConnectionInfo request) {
            return base.Channel.Connection(request);
        }
        
        public int Connection(string Password, out bool IsSuccess) {
            LantaDex.HMI.ClientService.ProjectServiceReference.ConnectionInfo inValue = new LantaDex.HMI.ClientService.ProjectServiceReference.ConnectionInfo();
            inValue.Password = Password;
            LantaDex.HMI.ClientService.ProjectServiceReference.CheckResult retVal = ((LantaDex.HMI.ClientService.ProjectServiceReference.ProjectService)(this)).Connection(inValue);
            IsSuccess = retVal.IsSuccess;
            return retVal.CheckResultType;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult LantaDex.HMI.ClientService.ProjectServiceReference.ProjectService.BeginConnection(LantaDex.HMI.ClientService.ProjectServiceReference.ConnectionInfo request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginConnection(request, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginConnection(string Password, System.AsyncCallback callback, object asyncState) {
            LantaDex.HMI.ClientService.ProjectServiceReference.ConnectionInfo inValue = new LantaDex.HMI.ClientService.ProjectServiceReference.ConnectionInfo();
            inValue.Password = Password;
            return ((LantaDex.HMI.ClientService.ProjectServiceReference.ProjectService)(this)).BeginConnection(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LantaDex.HMI.ClientService.ProjectServiceReference.CheckResult LantaDex.HMI.ClientService.ProjectServiceReference.ProjectService.EndConnection(System.IAsyncResult result) {
            return base.Channel.EndConnection(result);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public int EndConnection(System.IAsyncResult result, out bool IsSuccess) {
            LantaDex.HMI.ClientService.ProjectServiceReference.CheckResult retVal = ((LantaDex.HMI.ClientService.ProjectServiceReference.ProjectService)(this)).EndConnection(result);
            IsSuccess = retVal.IsSuccess;
            return retVal.CheckResultType;
        }
        
        private System.IAsyncResult OnBeginConnection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string Password = ((string)(inValues[0]));
            return this.BeginConnection(Password, callback, asyncState);
        }
        
        private object[] OnEndConnection(System.IAsyncResult result) {
            bool IsSuccess = this.GetDefaultValueForInitialization<bool>();
            int retVal = this.EndConnection(result, out IsSuccess);
            return new object[] {
                    IsSuccess,
                    retVal};
        }
        
        private void OnConnectionCompleted(object state) {
            if ((this.ConnectionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ConnectionCompleted(this, new ConnectionCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ConnectionAsync(string Password) {
            this.ConnectionAsync(Password, null);
        }
        
        public void ConnectionAsync(string Password, object userState) {
            if ((this.onBeginConnectionDelegate == null)) {
                this.onBeginConnectionDelegate = new BeginOperationDelegate(this.OnBeginConnection);
            }
            if ((this.onEndConnectionDelegate == null)) {
                this.onEndConnectionDelegate = new EndOperationDelegate(this.OnEndConnection);
            }
            if ((this.onConnectionCompletedDelegate == null)) {
                this.onConnectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnConnectionCompleted);
            }
            base.InvokeAsync(this.onBeginConnectionDelegate, new object[] {
                        Password}, this.onEndConnectionDelegate, this.onConnectionCompletedDelegate, userState);
        }
        
        public void DisConnection() {
            base.Channel.DisConnection();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginDisConnection(System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginDisConnection(callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndDisConnection(System.IAsyncResult result) {
            base.Channel.EndDisConnection(result);
        }
        
        private System.IAsyncResult OnBeginDisConnection(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return this.BeginDisConnection(callback, asyncState);
        }
        
        private object[] OnEndDisConnection(System.IAsyncResult result) {
            this.EndDisConnection(result);
            return null;
        }
        
        private void OnDisConnectionCompleted(object state) {
            if ((this.DisConnectionCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.DisConnectionCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void DisConnectionAsync() {
            this.DisConnectionAsync(null);
        }
        
        public void DisConnectionAsync(object userState) {
            if ((this.onBeginDisConnectionDelegate == null)) {
                this.onBeginDisConnectionDelegate = new BeginOperationDelegate(this.OnBeginDisConnection);
            }
            if ((this.onEndDisConnectionDelegate == null)) {
                this.onEndDisConnectionDelegate = new EndOperationDelegate(this.OnEndDisConnection);
            }
            if ((this.onDisConnectionCompletedDelegate == null)) {
                this.onDisConnectionCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnDisConnectionCompleted);
            }
            base.InvokeAsync(this.onBeginDisConnectionDelegate, null, this.onEndDisConnectionDelegate, this.onDisConnectionCompletedDelegate, userState);
        }
        
        public bool AddWebClient(string ip) {
            return base.Channel.AddWebClient(ip);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddWebClient(string ip, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddWebClient(ip, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndAddWebClient(System.IAsyncResult result) {
            return base.Channel.EndAddWebClient(result);
        }
        
        private System.IAsyncResult OnBeginAddWebClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ip = ((string)(inValues[0]));
            return this.BeginAddWebClient(ip, callback, asyncState);
        }
        
        private object[] OnEndAddWebClient(System.IAsyncResult result) {
            bool retVal = this.EndAddWebClient(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddWebClientCompleted(object state) {
            if ((this.AddWebClientCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddWebClientCompleted(this, new AddWebClientCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddWebClientAsync(string ip) {
            this.AddWebClientAsync(ip, null);
        }
        
        public void AddWebClientAsync(string ip, object userState) {
            if ((this.onBeginAddWebClientDelegate == null)) {
                this.onBeginAddWebClientDelegate = new BeginOperationDelegate(this.OnBeginAddWebClient);
            }
            if ((this.onEndAddWebClientDelegate == null)) {
                this.onEndAddWebClientDelegate = new EndOperationDelegate(this.OnEndAddWebClient);
            }
            if ((this.onAddWebClientCompletedDelegate == null)) {
                this.onAddWebClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddWebClientCompleted);
            }
            base.InvokeAsync(this.onBeginAddWebClientDelegate, new object[] {
                        ip}, this.onEndAddWebClientDelegate, this.onAddWebClientCompletedDelegate, userState);
        }
        
        public void RemoveWebClient(string ip) {
            base.Channel.RemoveWebClient(ip);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveWebClient(string ip, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveWebClient(ip, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemoveWebClient(System.IAsyncResult result) {
            base.Channel.EndRemoveWebClient(result);
        }
        
        private System.IAsyncResult OnBeginRemoveWebClient(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string ip = ((string)(inValues[0]));
            return this.BeginRemoveWebClient(ip, callback, asyncState);
        }
        
        private object[] OnEndRemoveWebClient(System.IAsyncResult result) {
            this.EndRemoveWebClient(result);
            return null;
        }
        
        private void OnRemoveWebClientCompleted(object state) {
            if ((this.RemoveWebClientCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveWebClientCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveWebClientAsync(string ip) {
            this.RemoveWebClientAsync(ip, null);
        }
        
        public void RemoveWebClientAsync(string ip, object userState) {
            if ((this.onBeginRemoveWebClientDelegate == null)) {
                this.onBeginRemoveWebClientDelegate = new BeginOperationDelegate(this.OnBeginRemoveWebClient);
            }
            if ((this.onEndRemoveWebClientDelegate == null)) {
                this.onEndRemoveWebClientDelegate = new EndOperationDelegate(this.OnEndRemoveWebClient);
            }
            if ((this.onRemoveWebClientCompletedDelegate == null)) {
                this.onRemoveWebClientCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveWebClientCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveWebClientDelegate, new object[] {
                        ip}, this.onEndRemoveWebClientDelegate, this.onRemoveWebClientCompletedDelegate, userState);
        }
        
        public void Logger(string level, string message, bool isSystemLog) {
            base.Channel.Logger(level, message, isSystemLog);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginLogger(string level, string message, bool isSystemLog, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogger(level, message, isSystemLog, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndLogger(System.IAsyncResult result) {
            base.Channel.EndLogger(result);
        }
        
        private System.IAsyncResult OnBeginLogger(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string level = ((string)(inValues[0]));
            string message = ((string)(inValues[1]));
            bool isSystemLog = ((bool)(inValues[2]));
            return this.BeginLogger(level, message, isSystemLog, callback, asyncState);
        }
        
        private object[] OnEndLogger(System.IAsyncResult result) {
            this.EndLogger(result);
            return null;
        }
        
        private void OnLoggerCompleted(object state) {
            if ((this.LoggerCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.LoggerCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void LoggerAsync(string level, string message, bool isSystemLog) {
            this.LoggerAsync(level, message, isSystemLog, null);
        }
        
        public void LoggerAsync(string level, string message, bool isSystemLog, object userState) {
            if ((this.onBeginLoggerDelegate == null)) {
                this.onBeginLoggerDelegate = new BeginOperationDelegate(this.OnBeginLogger);
            }
            if ((this.onEndLoggerDelegate == null)) {
                this.onEndLoggerDelegate = new EndOperationDelegate(this.OnEndLogger);
            }
            if ((this.onLoggerCompletedDelegate == null)) {
                this.onLoggerCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoggerCompleted);
            }
            base.InvokeAsync(this.onBeginLoggerDelegate, new object[] {
                        level,
                        message,
                        isSystemLog}, this.onEndLoggerDelegate, this.onLoggerCompletedDelegate, userState);
        }
        
        public uint AddSubscribe(string[] objectPaths, bool isCurrentValueSubscribe) {
            return base.Channel.AddSubscribe(objectPaths, isCurrentValueSubscribe);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddSubscribe(string[] objectPaths, bool isCurrentValueSubscribe, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddSubscribe(objectPaths, isCurrentValueSubscribe, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public uint EndAddSubscribe(System.IAsyncResult result) {
            return base.Channel.EndAddSubscribe(result);
        }
        
        private System.IAsyncResult OnBeginAddSubscribe(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] objectPaths = ((string[])(inValues[0]));
            bool isCurrentValueSubscribe = ((bool)(inValues[1]));
            return this.BeginAddSubscribe(objectPaths, isCurrentValueSubscribe, callback, asyncState);
        }
        
        private object[] OnEndAddSubscribe(System.IAsyncResult result) {
            uint retVal = this.EndAddSubscribe(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddSubscribeCompleted(object state) {
            if ((this.AddSubscribeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddSubscribeCompleted(this, new AddSubscribeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddSubscribeAsync(string[] objectPaths, bool isCurrentValueSubscribe) {
            this.AddSubscribeAsync(objectPaths, isCurrentValueSubscribe, null);
        }
        
        public void AddSubscribeAsync(string[] objectPaths, bool isCurrentValueSubscribe, object userState) {
            if ((this.onBeginAddSubscribeDelegate == null)) {
                this.onBeginAddSubscribeDelegate = new BeginOperationDelegate(this.OnBeginAddSubscribe);
            }
            if ((this.onEndAddSubscribeDelegate == null)) {
                this.onEndAddSubscribeDelegate = new EndOperationDelegate(this.OnEndAddSubscribe);
            }
            if ((this.onAddSubscribeCompletedDelegate == null)) {
                this.onAddSubscribeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddSubscribeCompleted);
            }
            base.InvokeAsync(this.onBeginAddSubscribeDelegate, new object[] {
                        objectPaths,
                        isCurrentValueSubscribe}, this.onEndAddSubscribeDelegate, this.onAddSubscribeCompletedDelegate, userState);
        }
        
        public LantaDex.HMI.ClientService.ProjectServiceReference.SubscribeInfo AddSubscribeAndLoadObject(string[] objectPaths, bool isCurrentValueSubscribe, string[] typeNames) {
            return base.Channel.AddSubscribeAndLoadObject(objectPaths, isCurrentValueSubscribe, typeNames);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginAddSubscribeAndLoadObject(string[] objectPaths, bool isCurrentValueSubscribe, string[] typeNames, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginAddSubscribeAndLoadObject(objectPaths, isCurrentValueSubscribe, typeNames, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LantaDex.HMI.ClientService.ProjectServiceReference.SubscribeInfo EndAddSubscribeAndLoadObject(System.IAsyncResult result) {
            return base.Channel.EndAddSubscribeAndLoadObject(result);
        }
        
        private System.IAsyncResult OnBeginAddSubscribeAndLoadObject(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] objectPaths = ((string[])(inValues[0]));
            bool isCurrentValueSubscribe = ((bool)(inValues[1]));
            string[] typeNames = ((string[])(inValues[2]));
            return this.BeginAddSubscribeAndLoadObject(objectPaths, isCurrentValueSubscribe, typeNames, callback, asyncState);
        }
        
        private object[] OnEndAddSubscribeAndLoadObject(System.IAsyncResult result) {
            LantaDex.HMI.ClientService.ProjectServiceReference.SubscribeInfo retVal = this.EndAddSubscribeAndLoadObject(result);
            return new object[] {
                    retVal};
        }
        
        private void OnAddSubscribeAndLoadObjectCompleted(object state) {
            if ((this.AddSubscribeAndLoadObjectCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.AddSubscribeAndLoadObjectCompleted(this, new AddSubscribeAndLoadObjectCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void AddSubscribeAndLoadObjectAsync(string[] objectPaths, bool isCurrentValueSubscribe, string[] typeNames) {
            this.AddSubscribeAndLoadObjectAsync(objectPaths, isCurrentValueSubscribe, typeNames, null);
        }
        
        public void AddSubscribeAndLoadObjectAsync(string[] objectPaths, bool isCurrentValueSubscribe, string[] typeNames, object userState) {
            if ((this.onBeginAddSubscribeAndLoadObjectDelegate == null)) {
                this.onBeginAddSubscribeAndLoadObjectDelegate = new BeginOperationDelegate(this.OnBeginAddSubscribeAndLoadObject);
            }
            if ((this.onEndAddSubscribeAndLoadObjectDelegate == null)) {
                this.onEndAddSubscribeAndLoadObjectDelegate = new EndOperationDelegate(this.OnEndAddSubscribeAndLoadObject);
            }
            if ((this.onAddSubscribeAndLoadObjectCompletedDelegate == null)) {
                this.onAddSubscribeAndLoadObjectCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnAddSubscribeAndLoadObjectCompleted);
            }
            base.InvokeAsync(this.onBeginAddSubscribeAndLoadObjectDelegate, new object[] {
                        objectPaths,
                        isCurrentValueSubscribe,
                        typeNames}, this.onEndAddSubscribeAndLoadObjectDelegate, this.onAddSubscribeAndLoadObjectCompletedDelegate, userState);
        }
        
        public void RemoveSubscribe(uint id) {
            base.Channel.RemoveSubscribe(id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRemoveSubscribe(uint id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRemoveSubscribe(id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndRemoveSubscribe(System.IAsyncResult result) {
            base.Channel.EndRemoveSubscribe(result);
        }
        
        private System.IAsyncResult OnBeginRemoveSubscribe(object[] inValues, System.AsyncCallback callback, object asyncState) {
            uint id = ((uint)(inValues[0]));
            return this.BeginRemoveSubscribe(id, callback, asyncState);
        }
        
        private object[] OnEndRemoveSubscribe(System.IAsyncResult result) {
            this.EndRemoveSubscribe(result);
            return null;
        }
        
        private void OnRemoveSubscribeCompleted(object state) {
            if ((this.RemoveSubscribeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RemoveSubscribeCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RemoveSubscribeAsync(uint id) {
            this.RemoveSubscribeAsync(id, null);
        }
        
        public void RemoveSubscribeAsync(uint id, object userState) {
            if ((this.onBeginRemoveSubscribeDelegate == null)) {
                this.onBeginRemoveSubscribeDelegate = new BeginOperationDelegate(this.OnBeginRemoveSubscribe);
            }
            if ((this.onEndRemoveSubscribeDelegate == null)) {
                this.onEndRemoveSubscribeDelegate = new EndOperationDelegate(this.OnEndRemoveSubscribe);
            }
            if ((this.onRemoveSubscribeCompletedDelegate == null)) {
                this.onRemoveSubscribeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRemoveSubscribeCompleted);
            }
            base.InvokeAsync(this.onBeginRemoveSubscribeDelegate, new object[] {
                        id}, this.onEndRemoveSubscribeDelegate, this.onRemoveSubscribeCompletedDelegate, userState);
        }
        
        public bool ReSubscribe(uint id, string[] objectPaths, bool totalClearOld) {
            return base.Channel.ReSubscribe(id, objectPaths, totalClearOld);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginReSubscribe(uint id, string[] objectPaths, bool totalClearOld, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginReSubscribe(id, objectPaths, totalClearOld, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndReSubscribe(System.IAsyncResult result) {
            return base.Channel.EndReSubscribe(result);
        }
        
        private System.IAsyncResult OnBeginReSubscribe(object[] inValues, System.AsyncCallback callback, object asyncState) {
            uint id = ((uint)(inValues[0]));
            string[] objectPaths = ((string[])(inValues[1]));
            bool totalClearOld = ((bool)(inValues[2]));
            return this.BeginReSubscribe(id, objectPaths, totalClearOld, callback, asyncState);
        }
        
        private object[] OnEndReSubscribe(System.IAsyncResult result) {
            bool retVal = this.EndReSubscribe(result);
            return new object[] {
                    retVal};
        }
        
        private void OnReSubscribeCompleted(object state) {
            if ((this.ReSubscribeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.ReSubscribeCompleted(this, new ReSubscribeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void ReSubscribeAsync(uint id, string[] objectPaths, bool totalClearOld) {
            this.ReSubscribeAsync(id, objectPaths, totalClearOld, null);
        }
        
        public void ReSubscribeAsync(uint id, string[] objectPaths, bool totalClearOld, object userState) {
            if ((this.onBeginReSubscribeDelegate == null)) {
                this.onBeginReSubscribeDelegate = new BeginOperationDelegate(this.OnBeginReSubscribe);
            }
            if ((this.onEndReSubscribeDelegate == null)) {
                this.onEndReSubscribeDelegate = new EndOperationDelegate(this.OnEndReSubscribe);
            }
            if ((this.onReSubscribeCompletedDelegate == null)) {
                this.onReSubscribeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnReSubscribeCompleted);
            }
            base.InvokeAsync(this.onBeginReSubscribeDelegate, new object[] {
                        id,
                        objectPaths,
                        totalClearOld}, this.onEndReSubscribeDelegate, this.onReSubscribeCompletedDelegate, userState);
        }
        
        public string[] GetSubscribeValues(uint id) {
            return base.Channel.GetSubscribeValues(id);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetSubscribeValues(uint id, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetSubscribeValues(id, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public string[] EndGetSubscribeValues(System.IAsyncResult result) {
            return base.Channel.EndGetSubscribeValues(result);
        }
        
        private System.IAsyncResult OnBeginGetSubscribeValues(object[] inValues, System.AsyncCallback callback, object asyncState) {
            uint id = ((uint)(inValues[0]));
            return this.BeginGetSubscribeValues(id, callback, asyncState);
        }
        
        private object[] OnEndGetSubscribeValues(System.IAsyncResult result) {
            string[] retVal = this.EndGetSubscribeValues(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetSubscribeValuesCompleted(object state) {
            if ((this.GetSubscribeValuesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetSubscribeValuesCompleted(this, new GetSubscribeValuesCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetSubscribeValuesAsync(uint id) {
            this.GetSubscribeValuesAsync(id, null);
        }
        
        public void GetSubscribeValuesAsync(uint id, object userState) {
            if ((this.onBeginGetSubscribeValuesDelegate == null)) {
                this.onBeginGetSubscribeValuesDelegate = new BeginOperationDelegate(this.OnBeginGetSubscribeValues);
            }
            if ((this.onEndGetSubscribeValuesDelegate == null)) {
                this.onEndGetSubscribeValuesDelegate = new EndOperationDelegate(this.OnEndGetSubscribeValues);
            }
            if ((this.onGetSubscribeValuesCompletedDelegate == null)) {
                this.onGetSubscribeValuesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetSubscribeValuesCompleted);
            }
            base.InvokeAsync(this.onBeginGetSubscribeValuesDelegate, new object[] {
                        id}, this.onEndGetSubscribeValuesDelegate, this.onGetSubscribeValuesCompletedDelegate, userState);
        }
        
        public LantaDex.HMI.ClientService.ProjectServiceReference.TransferItem[] GetObjects(string[] objectPaths, string[] typeNames) {
            return base.Channel.GetObjects(objectPaths, typeNames);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetObjects(string[] objectPaths, string[] typeNames, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetObjects(objectPaths, typeNames, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public LantaDex.HMI.ClientService.ProjectServiceReference.TransferItem[] EndGetObjects(System.IAsyncResult result) {
            return base.Channel.EndGetObjects(result);
        }
        
        private System.IAsyncResult OnBeginGetObjects(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] objectPaths = ((string[])(inValues[0]));
            string[] typeNames = ((string[])(inValues[1]));
            return this.BeginGetObjects(objectPaths, typeNames, callback, asyncState);
        }
        
        private object[] OnEndGetObjects(System.IAsyncResult result) {
            LantaDex.HMI.ClientService.ProjectServiceReference.TransferItem[] retVal = this.EndGetObjects(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetObjectsCompleted(object state) {
            if ((this.GetObjectsCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetObjectsCompleted(this, new GetObjectsCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetObjectsAsync(string[] objectPaths, string[] typeNames) {
            this.GetObjectsAsync(objectPaths, typeNames, null);
        }
        
        public void GetObjectsAsync(string[] objectPaths, string[] typeNames, object userState) {
            if ((this.onBeginGetObjectsDelegate == null)) {
                this.onBeginGetObjectsDelegate = new BeginOperationDelegate(this.OnBeginGetObjects);
            }
            if ((this.onEndGetObjectsDelegate == null)) {
                this.onEndGetObjectsDelegate = new EndOperationDelegate(this.OnEndGetObjects);
            }
            if ((this.onGetObjectsCompletedDelegate == null)) {
                this.onGetObjectsCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetObjectsCompleted);
            }
            base.InvokeAsync(this.onBeginGetObjectsDelegate, new object[] {
                        objectPaths,
                        typeNames}, this.onEndGetObjectsDelegate, this.onGetObjectsCompletedDelegate, userState);
        }
        
        public void SetObjectValues(string[] messages) {
            base.Channel.SetObjectValues(messages);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetObjectValues(string[] messages, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetObjectValues(messages, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public void EndSetObjectValues(System.IAsyncResult result) {
            base.Channel.EndSetObjectValues(result);
        }
        
        private System.IAsyncResult OnBeginSetObjectValues(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string[] messages = ((string[])(inValues[0]));
            return this.BeginSetObjectValues(messages, callback, asyncState);
        }
        
        private object[] OnEndSetObjectValues(System.IAsyncResult result) {
            this.EndSetObjectValues(result);
            return null;
        }
        
        private void OnSetObjectValuesCompleted(object state) {
            if ((this.SetObjectValuesCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetObjectValuesCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetObjectValuesAsync(string[] messages) {
            this.SetObjectValuesAsync(messages, null);
        }
        
        public void SetObjectValuesAsync(string[] messages, object userState) {
            if ((this.onBeginSetObjectValuesDelegate == null)) {
                this.onBeginSetObjectValuesDelegate = new BeginOperationDelegate(this.OnBeginSetObjectValues);
            }
            if ((this.onEndSetObjectValuesDelegate == null)) {
                this.onEndSetObjectValuesDelegate = new EndOperationDelegate(this.OnEndSetObjectValues);
            }
            if ((this.onSetObjectValuesCompletedDelegate == null)) {
                this.onSetObjectValuesCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetObjectValuesCompleted);
            }
            base.InvokeAsync(this.onBeginSetObjectValuesDelegate, new object[] {
                        messages}, this.onEndSetObjectValuesDelegate, this.onSetObjectValuesCompletedDelegate, userState);
        }
        
        public bool SetObjectValue(string objectPath, string propertyName, object value) {
            return base.Channel.SetObjectValue(objectPath, propertyName, value);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSetObjectValue(string objectPath, string propertyName, object value, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSetObjectValue(objectPath, propertyName, value, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public bool EndSetObjectValue(System.IAsyncResult result) {
            return base.Channel.EndSetObjectValue(result);
        }
        
        private System.IAsyncResult OnBeginSetObjectValue(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string objectPath = ((string)(inValues[0]));
            string propertyName = ((string)(inValues[1]));
            object value = ((object)(inValues[2]));
            return this.BeginSetObjectValue(objectPath, propertyName, value, callback, asyncState);
        }
        
        private object[] OnEndSetObjectValue(System.IAsyncResult result) {
            bool retVal = this.EndSetObjectValue(result);
            return new object[] {
                    retVal};
        }
        
        private void OnSetObjectValueCompleted(object state) {
            if ((this.SetObjectValueCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.SetObjectValueCompleted(this, new SetObjectValueCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void SetObjectValueAsync(string objectPath, string propertyName, object value) {
            this.SetObjectValueAsync(objectPath, propertyName, value, null);
        }
        
        public void SetObjectValueAsync(string objectPath, string propertyName, object value, object userState) {
            if ((this.onBeginSetObjectValueDelegate == null)) {
                this.onBeginSetObjectValueDelegate = new BeginOperationDelegate(this.OnBeginSetObjectValue);
            }
            if ((this.onEndSetObjectValueDelegate == null)) {
                this.onEndSetObjectValueDelegate = new EndOperationDelegate(this.OnEndSetObjectValue);
            }
            if ((this.onSetObjectValueCompletedDelegate == null)) {
                this.onSetObjectValueCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnSetObjectValueCompleted);
            }
            base.InvokeAsync(this.onBeginSetObjectValueDelegate, new object[] {
                        objectPath,
                        propertyName,
                        value}, this.onEndSetObjectValueDelegate, this.onSetObjectValueCompletedDelegate, userState);
        }
        
        public object GetObjectValue(string objectPath, string propertyName) {
            return base.Channel.GetObjectValue(objectPath, propertyName);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginGetObjectValue(string objectPath, string propertyName, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetObjectValue(objectPath, propertyName, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public object EndGetObjectValue(System.IAsyncResult result) {
            return base.Channel.EndGetObjectValue(result);
        }
        
        private System.IAsyncResult OnBeginGetObjectValue(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string objectPath = ((string)(inValues[0]));
            string propertyName = ((string)(inValues[1]));
            return this.BeginGetObjectValue(objectPath, propertyName, callback, asyncState);
        }
        
        private object[] OnEndGetObjectValue(System.IAsyncResult result) {
            object retVal = this.EndGetObjectValue(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetObjectValueCompleted(object state) {
            if ((this.GetObjectValueCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.GetObjectValueCompleted(this, new GetObjectValueCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void GetObjectValueAsync(string objectPath, string propertyName) {
            this.GetObjectValueAsync(objectPath, propertyName, null);
        }
        
        public void GetObjectValueAsync(string objectPath, string propertyName, object userState) {
            if ((this.onBeginGetObjectValueDelegate == null)) {
                this.onBeginGetObjectValueDelegate = new BeginOperationDelegate(this.OnBeginGetObjectValue);
            }
            if ((this.onEndGetObjectValueDelegate == null)) {
                this.onEndGetObjectValueDelegate = new EndOperationDelegate(this.OnEndGetObjectValue);
            }
            if ((this.onGetObjectValueCompletedDelegate == null)) {
                this.onGetObjectValueCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetObjectValueCompleted);
            }
            base.InvokeAsync(this.onBeginGetObjectValueDelegate, new object[] {
                        objectPath,
                        propertyName}, this.onEndGetObjectValueDelegate, this.onGetObjectValueCompletedDelegate, userState);
        }
        
        public object RPCInvoke(string objectPath, string methodName, object[] args) {
            return base.Channel.RPCInvoke(objectPath, methodName, args);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginRPCInvoke(string objectPath, string methodName, object[] args, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginRPCInvoke(objectPath, methodName, args, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public object EndRPCInvoke(System.IAsyncResult result) {
            return base.Channel.EndRPCInvoke(result);
        }
        
        private System.IAsyncResult OnBeginRPCInvoke(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string objectPath = ((string)(inValues[0]));
            string methodName = ((string)(inValues[1]));
            object[] args = ((object[])(inValues[2]));
            return this.BeginRPCInvoke(objectPath, methodName, args, callback, asyncState);
        }
        
        private object[] OnEndRPCInvoke(System.IAsyncResult result) {
            object retVal = this.EndRPCInvoke(result);
            return new object[] {
                    retVal};
        }
        
        private void OnRPCInvokeCompleted(object state) {
            if ((this.RPCInvokeCompleted != null)) {
                InvokeAsyncCompletedEventArgs e = ((InvokeAsyncCompletedEventArgs)(state));
                this.RPCInvokeCompleted(this, new RPCInvokeCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        public void RPCInvokeAsync(string objectPath, string methodName, object[] args) {
            this.RPCInvokeAsync(objectPath, methodName, args, null);
        }
        
        public void RPCInvokeAsync(string objectPath, string methodName, object[] args, object userState) {
            if ((this.onBeginRPCInvokeDelegate == null)) {
                this.onBeginRPCInvokeDelegate = new BeginOperationDelegate(this.OnBeginRPCInvoke);
            }
            if ((this.onEndRPCInvokeDelegate == null)) {
                this.onEndRPCInvokeDelegate = new EndOperationDelegate(this.OnEndRPCInvoke);
            }
            if ((this.onRPCInvokeCompletedDelegate == null)) {
                this.onRPCInvokeCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnRPCInvokeCompleted);
            }
            base.InvokeAsync(this.onBeginRPCInvokeDelegate, new object[] {
                        objectPath,
                        methodName,
                        args}, this.onEndRPCInvokeDelegate, this.onRPCInvokeCompletedDelegate, userState);
        }
    }
}
