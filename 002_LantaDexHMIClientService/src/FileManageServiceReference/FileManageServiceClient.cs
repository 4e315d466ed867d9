namespace LantaDex.HMI.ClientService.FileManageServiceReference {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class FileManageServiceClient : System.ServiceModel.ClientBase<FileManageService>, FileManageService {
        
        public FileManageServiceClient() {
        }
        
        public FileManageServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public FileManageServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileManageServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public FileManageServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LantaDex.HMI.ClientService.FileManageServiceReference.DownFileResult LantaDex.HMI.ClientService.FileManageServiceReference.FileManageService.DownLoadFile(LantaDex.HMI.ClientService.FileManageServiceReference.DownFile request) {
            return base.Channel.DownLoadFile(request);
        }
        
        public long DownLoadFile(string FilePath, out bool IsSuccess, out string Message, out string Path, out System.IO.Stream FileStream) {
            LantaDex.HMI.ClientService.FileManageServiceReference.DownFile inValue = new LantaDex.HMI.ClientService.FileManageServiceReference.DownFile();
            inValue.FilePath = FilePath;
            LantaDex.HMI.ClientService.FileManageServiceReference.DownFileResult retVal = ((LantaDex.HMI.ClientService.FileManageServiceReference.FileManageService)(this)).DownLoadFile(inValue);
            IsSuccess = retVal.IsSuccess;
            Message = retVal.Message;
            Path = retVal.Path;
            FileStream = retVal.FileStream;
            return retVal.FileSize;
        }
        
        public System.IO.Stream DownloadFiles(string[] files) {
            return base.Channel.DownloadFiles(files);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LantaDex.HMI.ClientService.FileManageServiceReference.UpFileResult LantaDex.HMI.ClientService.FileManageServiceReference.FileManageService.UpLoadFile(LantaDex.HMI.ClientService.FileManageServiceReference.UpFile request) {
            return base.Channel.UpLoadFile(request);
        }
        
        public string UpLoadFile(string FileName, long FileSize, System.IO.Stream FileStream, out bool IsSuccess, out string Message) {
            LantaDex.HMI.ClientService.FileManageServiceReference.UpFile inValue = new LantaDex.HMI.ClientService.FileManageServiceReference.UpFile();
            inValue.FileName = FileName;
            inValue.FileSize = FileSize;
            inValue.FileStream = FileStream;
            LantaDex.HMI.ClientService.FileManageServiceReference.UpFileResult retVal = ((LantaDex.HMI.ClientService.FileManageServiceReference.FileManageService)(this)).UpLoadFile(inValue);
            IsSuccess = retVal.IsSuccess;
            Message = retVal.Message;
            return retVal.FilePath;
        }
        
        public string[] GetFilesHashCode() {
            return base.Channel.GetFilesHashCode();
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LantaDex.HMI.ClientService.FileManageServiceReference.DownFileResult LantaDex.HMI.ClientService.FileManageServiceReference.FileManageService.DownloadFaceRecognitionFile(LantaDex.HMI.ClientService.FileManageServiceReference.DownloadFaceRecognitionFileRequset request) {
            return base.Channel.DownloadFaceRecognitionFile(request);
        }
        
        public long DownloadFaceRecognitionFile(string UpdateTime, out bool IsSuccess, out string Message, out string Path, out System.IO.Stream FileStream) {
            LantaDex.HMI.ClientService.FileManageServiceReference.DownloadFaceRecognitionFileRequset inValue = new LantaDex.HMI.ClientService.FileManageServiceReference.DownloadFaceRecognitionFileRequset();
            inValue.UpdateTime = UpdateTime;
            LantaDex.HMI.ClientService.FileManageServiceReference.DownFileResult retVal = ((LantaDex.HMI.ClientService.FileManageServiceReference.FileManageService)(this)).DownloadFaceRecognitionFile(inValue);
            IsSuccess = retVal.IsSuccess;
            Message = retVal.Message;
            Path = retVal.Path;
            FileStream = retVal.FileStream;
            return retVal.FileSize;
        }
       
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LantaDex.HMI.ClientService.FileManageServiceReference.UpFileResult LantaDex.HMI.ClientService.FileManageServiceReference.FileManageService.UploadUserIdPhotoFile(LantaDex.HMI.ClientService.FileManageServiceReference.UploadUserIdPhotoFileRequset request) {
            return base.Channel.UploadUserIdPhotoFile(request);
        }
        
        public string UploadUserIdPhotoFile(string FileName, long FileSize, string UserName, System.IO.Stream FileStream, out bool IsSuccess, out string Message) {
            LantaDex.HMI.ClientService.FileManageServiceReference.UploadUserIdPhotoFileRequset inValue = new LantaDex.HMI.ClientService.FileManageServiceReference.UploadUserIdPhotoFileRequset();
            inValue.FileName = FileName;
            inValue.FileSize = FileSize;
            inValue.UserName = UserName;
            inValue.FileStream = FileStream;
            LantaDex.HMI.ClientService.FileManageServiceReference.UpFileResult retVal = ((LantaDex.HMI.ClientService.FileManageServiceReference.FileManageService)(this)).UploadUserIdPhotoFile(inValue);
            IsSuccess = retVal.IsSuccess;
            Message = retVal.Message;
            return retVal.FilePath;
        }
    }
}
