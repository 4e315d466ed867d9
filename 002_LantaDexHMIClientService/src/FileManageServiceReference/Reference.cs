namespace LantaDex.HMI.ClientService.FileManageServiceReference {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownFile", WrapperNamespace="http://www.LantaDex.com/", IsWrapped=true)]
    public class DownFile {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public string FilePath;
        
        public DownFile() {
        }
        
        public DownFile(string FilePath) {
            this.FilePath = FilePath;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownFileResult", WrapperNamespace="http://www.LantaDex.com/", IsWrapped=true)]
    public class DownFileResult {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public long FileSize;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public bool IsSuccess;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public string Message;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public string Path;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.LantaDex.com/", Order=0)]
        public System.IO.Stream FileStream;
        
        public DownFileResult() {
        }
        
        public DownFileResult(long FileSize, bool IsSuccess, string Message, string Path, System.IO.Stream FileStream) {
            this.FileSize = FileSize;
            this.IsSuccess = IsSuccess;
            this.Message = Message;
            this.Path = Path;
            this.FileStream = FileStream;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpFile", WrapperNamespace="http://www.LantaDex.com/", IsWrapped=true)]
    public class UpFile {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public string FileName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public long FileSize;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.LantaDex.com/", Order=0)]
        public System.IO.Stream FileStream;
        
        public UpFile() {
        }
        
        public UpFile(string FileName, long FileSize, System.IO.Stream FileStream) {
            this.FileName = FileName;
            this.FileSize = FileSize;
            this.FileStream = FileStream;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UpFileResult", WrapperNamespace="http://www.LantaDex.com/", IsWrapped=true)]
    public class UpFileResult {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public string FilePath;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public bool IsSuccess;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public string Message;
        
        public UpFileResult() {
        }
        
        public UpFileResult(string FilePath, bool IsSuccess, string Message) {
            this.FilePath = FilePath;
            this.IsSuccess = IsSuccess;
            this.Message = Message;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DownloadFaceRecognitionFileRequset", WrapperNamespace="http://www.LantaDex.com/", IsWrapped=true)]
    public class DownloadFaceRecognitionFileRequset {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public string UpdateTime;
        
        public DownloadFaceRecognitionFileRequset() {
        }
        
        public DownloadFaceRecognitionFileRequset(string UpdateTime) {
            this.UpdateTime = UpdateTime;
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="UploadUserIdPhotoFileRequset", WrapperNamespace="http://www.LantaDex.com/", IsWrapped=true)]
    public class UploadUserIdPhotoFileRequset {
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public string FileName;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public long FileSize;
        
        [System.ServiceModel.MessageHeaderAttribute(Namespace="http://www.LantaDex.com/")]
        public string UserName;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://www.LantaDex.com/", Order=0)]
        public System.IO.Stream FileStream;
        
        public UploadUserIdPhotoFileRequset() {
        }
        
        public UploadUserIdPhotoFileRequset(string FileName, long FileSize, string UserName, System.IO.Stream FileStream) {
            this.FileName = FileName;
            this.FileSize = FileSize;
            this.UserName = UserName;
            this.FileStream = FileStream;
        }
    }
}
