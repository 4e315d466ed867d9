namespace LantaDex.HMI.ClientService.ProjectServiceReference {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ConnectionInfo", WrapperNamespace="http://contracts.example/", IsWrapped=true)]
    public class ConnectionInfo {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://contracts.example/")]
        public string Password;
        
        public ConnectionInfo() {
        }
        
        public ConnectionInfo(string Password) {
            this.Password = Password;
        }
    }
    
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CheckResult", WrapperNamespace="http://contracts.example/", IsWrapped=true)]
    public class CheckResult {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://contracts.example/")]
        public int CheckResultType;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://contracts.example/")]
        public bool IsSuccess;
        
        public CheckResult() {
        }
        
        public CheckResult(int CheckResultType, bool IsSuccess) {
            this.CheckResultType = CheckResultType;
            this.IsSuccess = IsSuccess;
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://contracts.example/")]
    public class SubscribeInfo : System.ComponentModel.INotifyPropertyChanged {
        
        private uint subscribeIdField;
        
        private TransferItem[] objectInfosField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public uint SubscribeId {
            get {
                return this.subscribeIdField;
            }
            set {
                this.subscribeIdField = value;
                this.RaisePropertyChanged("SubscribeId");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        public TransferItem[] ObjectInfos {
            get {
                return this.objectInfosField;
            }
            set {
                this.objectInfosField = value;
                this.RaisePropertyChanged("ObjectInfos");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://contracts.example/")]
    public class TransferItem : System.ComponentModel.INotifyPropertyChanged {
        
        private string typeNameField;
        
        private string[] objectInfosField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string TypeName {
            get {
                return this.typeNameField;
            }
            set {
                this.typeNameField = value;
                this.RaisePropertyChanged("TypeName");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=1)]
        public string[] ObjectInfos {
            get {
                return this.objectInfosField;
            }
            set {
                this.objectInfosField = value;
                this.RaisePropertyChanged("ObjectInfos");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://contracts.example/")]
    public class PropertyTree : System.ComponentModel.INotifyPropertyChanged {
        
        private string nameField;
        
        private string pathField;
        
        private string[] childrenField;
        
        private PropertyTree[] childPageField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.RaisePropertyChanged("Name");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Path {
            get {
                return this.pathField;
            }
            set {
                this.pathField = value;
                this.RaisePropertyChanged("Path");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=2)]
        public string[] Children {
            get {
                return this.childrenField;
            }
            set {
                this.childrenField = value;
                this.RaisePropertyChanged("Children");
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Order=3)]
        public PropertyTree[] ChildPage {
            get {
                return this.childPageField;
            }
            set {
                this.childPageField = value;
                this.RaisePropertyChanged("ChildPage");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://contracts.example/")]
    public class DataTableContainer : System.ComponentModel.INotifyPropertyChanged {
        
        private System.Data.DataTable dataTableField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.Data.DataTable DataTable {
            get {
                return this.dataTableField;
            }
            set {
                this.dataTableField = value;
                this.RaisePropertyChanged("DataTable");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://contracts.example/")]
    public class DataSetContainer : System.ComponentModel.INotifyPropertyChanged {
        
        private System.Data.DataSet dataSetField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public System.Data.DataSet DataSet {
            get {
                return this.dataSetField;
            }
            set {
                this.dataSetField = value;
                this.RaisePropertyChanged("DataSet");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://contracts.example/")]
    public class SignData : System.ComponentModel.INotifyPropertyChanged {
        
        private string operateIdField;
        
        private string sourceField;
        
        private string loginUserNameField;
        
        private string targetNameField;
        
        private SignOperateType operateTypeField;
        
        private SignConfirmType signTypeField;
        
        private string beforeValueField;
        
        private string afterValueField;
        
        private string descriptionField;
        
        private string operatorNameField;
        
        private string operatorCommentField;
        
        private System.DateTime operatorConfirmDateTimeField;
        
        private string verifierNameField;
        
        private string verifierCommentField;
        
        private System.DateTime verifierConfirmDateTimeField;
        
        private System.DateTime confirmDateTimeField;
        
        private string recordHashCodeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string OperateId {
            get {
                return this.operateIdField;
            }
            set {
                this.operateIdField = value;
                this.RaisePropertyChanged("OperateId");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
                this.RaisePropertyChanged("Source");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string LoginUserName {
            get {
                return this.loginUserNameField;
            }
            set {
                this.loginUserNameField = value;
                this.RaisePropertyChanged("LoginUserName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string TargetName {
            get {
                return this.targetNameField;
            }
            set {
                this.targetNameField = value;
                this.RaisePropertyChanged("TargetName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public SignOperateType OperateType {
            get {
                return this.operateTypeField;
            }
            set {
                this.operateTypeField = value;
                this.RaisePropertyChanged("OperateType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public SignConfirmType SignType {
            get {
                return this.signTypeField;
            }
            set {
                this.signTypeField = value;
                this.RaisePropertyChanged("SignType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string BeforeValue {
            get {
                return this.beforeValueField;
            }
            set {
                this.beforeValueField = value;
                this.RaisePropertyChanged("BeforeValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string AfterValue {
            get {
                return this.afterValueField;
            }
            set {
                this.afterValueField = value;
                this.RaisePropertyChanged("AfterValue");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string OperatorName {
            get {
                return this.operatorNameField;
            }
            set {
                this.operatorNameField = value;
                this.RaisePropertyChanged("OperatorName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string OperatorComment {
            get {
                return this.operatorCommentField;
            }
            set {
                this.operatorCommentField = value;
                this.RaisePropertyChanged("OperatorComment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public System.DateTime OperatorConfirmDateTime {
            get {
                return this.operatorConfirmDateTimeField;
            }
            set {
                this.operatorConfirmDateTimeField = value;
                this.RaisePropertyChanged("OperatorConfirmDateTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public string VerifierName {
            get {
                return this.verifierNameField;
            }
            set {
                this.verifierNameField = value;
                this.RaisePropertyChanged("VerifierName");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string VerifierComment {
            get {
                return this.verifierCommentField;
            }
            set {
                this.verifierCommentField = value;
                this.RaisePropertyChanged("VerifierComment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public System.DateTime VerifierConfirmDateTime {
            get {
                return this.verifierConfirmDateTimeField;
            }
            set {
                this.verifierConfirmDateTimeField = value;
                this.RaisePropertyChanged("VerifierConfirmDateTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=15)]
        public System.DateTime ConfirmDateTime {
            get {
                return this.confirmDateTimeField;
            }
            set {
                this.confirmDateTimeField = value;
                this.RaisePropertyChanged("ConfirmDateTime");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=16)]
        public string RecordHashCode {
            get {
                return this.recordHashCodeField;
            }
            set {
                this.recordHashCodeField = value;
                this.RaisePropertyChanged("RecordHashCode");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://contracts.example/")]
    public class SignComment : System.ComponentModel.INotifyPropertyChanged {
        
        private string commentField;
        
        private SignCommentType typeField;
        
        private SignOperateType operateTypeField;
        
        private int orderField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
                this.RaisePropertyChanged("Comment");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public SignCommentType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
                this.RaisePropertyChanged("Type");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public SignOperateType OperateType {
            get {
                return this.operateTypeField;
            }
            set {
                this.operateTypeField = value;
                this.RaisePropertyChanged("OperateType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public int Order {
            get {
                return this.orderField;
            }
            set {
                this.orderField = value;
                this.RaisePropertyChanged("Order");
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
