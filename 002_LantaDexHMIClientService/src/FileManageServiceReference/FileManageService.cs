namespace LantaDex.HMI.ClientService.FileManageServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.hmi-vendor.example/", ConfigurationName="FileManageServiceReference.FileManageService")]
    public interface FileManageService {

        [System.ServiceModel.OperationContractAttribute(Action="http://www.hmi-vendor.example/FileManageService/DownLoadFile", ReplyAction="http://www.hmi-vendor.example/FileManageService/DownLoadFileResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LantaDex.HMI.ClientService.FileManageServiceReference.DownFileResult DownLoadFile(LantaDex.HMI.ClientService.FileManageServiceReference.DownFile request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.hmi-vendor.example/FileManageService/DownloadFiles", ReplyAction="http://www.hmi-vendor.example/FileManageService/DownloadFilesResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        System.IO.Stream DownloadFiles(string[] files);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.hmi-vendor.example/FileManageService/UpLoadFile", ReplyAction="http://www.hmi-vendor.example/FileManageService/UpLoadFileResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LantaDex.HMI.ClientService.FileManageServiceReference.UpFileResult UpLoadFile(LantaDex.HMI.ClientService.FileManageServiceReference.UpFile request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.hmi-vendor.example/FileManageService/GetFilesHashCode", ReplyAction="http://www.hmi-vendor.example/FileManageService/GetFilesHashCodeResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        string[] GetFilesHashCode();

        [System.ServiceModel.OperationContractAttribute(Action="http://www.hmi-vendor.example/FileManageService/DownloadFaceRecognitionFile", ReplyAction="http://www.hmi-vendor.example/FileManageService/DownloadFaceRecognitionFileResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LantaDex.HMI.ClientService.FileManageServiceReference.DownFileResult DownloadFaceRecognitionFile(LantaDex.HMI.ClientService.FileManageServiceReference.DownloadFaceRecognitionFileRequset request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.hmi-vendor.example/FileManageService/UploadUserIdPhotoFile", ReplyAction="http://www.hmi-vendor.example/FileManageService/UploadUserIdPhotoFileResponse")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        LantaDex.HMI.ClientService.FileManageServiceReference.UpFileResult UploadUserIdPhotoFile(LantaDex.HMI.ClientService.FileManageServiceReference.UploadUserIdPhotoFileRequset request);
    }
}
