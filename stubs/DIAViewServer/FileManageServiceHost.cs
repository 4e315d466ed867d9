// Stand-in for the SCADA server: FileManageService over the project's files folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using DIAView.Common.Helpers;
using LantaDex.HMI.ClientService.FileManageServiceReference;

namespace DIAViewServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class FileManageServiceHost : FileManageService
    {
        private readonly string _root;

        public FileManageServiceHost(string root)
        {
            _root = Path.GetFullPath(root);
        }

        /// <summary>
        /// Each file of the folder (relative path) followed by its hash.
        /// </summary>
        public string[] GetFilesHashCode()
        {
            var result = new List<string>();
            foreach (var file in new FileHashcodeWatcherHelper(_root, null, true).FileHashMaps)
            {
                result.Add(file.Key);
                result.Add(file.Value);
            }

            return result.ToArray();
        }

        public DownFileResult DownLoadFile(DownFile request)
        {
            var path = Resolve(request?.FilePath);
            if (path == null || !File.Exists(path))
            {
                return new DownFileResult(0, false, "File not found: " + request?.FilePath, string.Empty, new MemoryStream());
            }

            var bytes = File.ReadAllBytes(path);
            return new DownFileResult(bytes.Length, true, string.Empty, request.FilePath, new MemoryStream(bytes));
        }

        public Stream DownloadFiles(string[] files)
        {
            return new MemoryStream();
        }

        public UpFileResult UpLoadFile(UpFile request)
        {
            var path = Resolve(request?.FileName);
            if (path == null)
            {
                return new UpFileResult(string.Empty, false, "Invalid file name");
            }

            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var file = File.Create(path))
            {
                request.FileStream.CopyTo(file);
            }

            return new UpFileResult(request.FileName, true, string.Empty);
        }

        public DownFileResult DownloadFaceRecognitionFile(DownloadFaceRecognitionFileRequset request)
        {
            return new DownFileResult(0, false, "No face recognition model", string.Empty, new MemoryStream());
        }

        public UpFileResult UploadUserIdPhotoFile(UploadUserIdPhotoFileRequset request)
        {
            return new UpFileResult(string.Empty, false, "No face recognition");
        }

        /// <summary>
        /// The full path of a file inside the folder; null for a path that leaves it.
        /// </summary>
        private string Resolve(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                return null;
            }

            var path = Path.GetFullPath(Path.Combine(_root, relativePath.Replace('\\', Path.DirectorySeparatorChar)));
            return path.StartsWith(_root + Path.DirectorySeparatorChar, StringComparison.Ordinal) ? path : null;
        }
    }
}
