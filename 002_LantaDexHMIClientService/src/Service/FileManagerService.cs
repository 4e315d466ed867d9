/*
 * Keeps the HMI client's copy of project files in step with the server and turns page, image,
 * report-template and other file names into paths on disk. Start opens the file-service client
 * through OnInit, then UpdateFile runs on a background task: it hashes local files of the tracked
 * types, asks the server for its name/hash list and downloads each file that is missing locally or
 * whose hash differs. UpdateDownLoadFiles repeats that pass later and also removes local files
 * whose name and hash pair the server no longer lists. The local and server hash dictionaries are
 * shared by these passes and by CheckLoadAndServerFileHashCode, so a path lookup reuses a local
 * copy only when both hashes agree. With ClientHelper.IsLocalServer the lookups resolve under the
 * project directory itself; otherwise they resolve under a per-user remote-files directory, and
 * downloads are written there after a check that the target stays inside it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using DIAView.Common.DataMember;
using DIAView.Common.Helpers;
using DIAView.Common.Helpers.ImageSelector;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.FileManageServiceReference;
using LantaDex.HMI.ClientService.Loggers;
using DIAView.ElectronicSignature.FaceRecognition;

namespace LantaDex.HMI.ClientService.Service
{
    public class FileManagerService
    {
        /// <summary>
        /// Created by OnInit; every download, upload and hash-list call goes through this client,
        /// so OnInit (via Start) must run before any of them.
        /// </summary>
        private FileManageService _fileManageService;
        /// <summary>
        /// Graphic-page configuration from the project; InGetLocalGraphicPagePath reads its values
        /// in consecutive pairs.
        /// </summary>
        private Dictionary<string, string> _pages;
        private Dictionary<string, string> _startPages;
        /// <summary>
        /// Window name to page path, filled lazily from _pages on the first
        /// InGetLocalGraphicPagePath call that finds it empty.
        /// </summary>
        private ConcurrentDictionary<string, string> _localPageDict;
        /// <summary>
        /// Filled in UpdateFile from local .xaml entries, keyed by file name without extension and
        /// holding the hash-map key; read by InGetServerGraphicPagePath.
        /// </summary>
        private ConcurrentDictionary<string, string> _serverPageDict;
        /// <summary>
        /// Server file name to hash, replaced on every sync; null when the server list could not be
        /// fetched or parsed.
        /// </summary>
        private ConcurrentDictionary<string, string> _serverFileHashCodeDict;
        /// <summary>
        /// File name to the hash of the copy on disk; an entry is added or changed only after its
        /// download returns a path.
        /// </summary>
        private ConcurrentDictionary<string, string> _localFileHashCodeDict;
        private static FileManagerService _instance;
        /// <summary>
        /// Cache for ClientProjectDirectory, computed once and reused for the life of the instance.
        /// </summary>
        private string _clientProjectDirectory;
        private FileManagerService()
        {
        }

        /// <summary>
        /// Created lazily on the first call and shared afterwards.
        /// </summary>
        public static FileManagerService GetInstance()
        {
            if (_instance == null)
                return _instance = new FileManagerService();
            return _instance;
        }

        public object ServiceClient
        {
            get { return _fileManageService; }
        }

        private string ProjectDirectory
        {
            get
            {
                return Project.GetInstance().ProjectConfigInfo.Project.ProjectDirectory;
            }
        }

        /// <summary>
        /// Per-user folder that holds downloaded project files, under Documents\DIAView
        /// Files\.Remote Files, with a host sub-folder when ClientHelper.IsMultiClient is true and
        /// the project folder name last.
        /// </summary>
        public string ClientProjectDirectory
        {
            get
            {
                // Example: ConnectionStr "srv:8000" and ProjectDirectory "D:\Projects\Line1" on a
                // multi-client setup give Documents\DIAView Files\.Remote Files\srv\Line1; only
                // the part before the first colon is used as host.
                if (string.IsNullOrEmpty(_clientProjectDirectory))
                {
                    //服务器IP地址
                    string host = Project.GetInstance().ConnectionStr.Split(':')[0];
                    //文件夹名字
                    string folderName = Path.GetFileName(ProjectDirectory);
                    //设置文档目录下的DIAView Files下的远程文件目录
                    string remoteFilesDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DIAView Files") + @"\.Remote Files" + (ClientHelper.IsMultiClient ? "\\" + host : "");
                    // Only the remote-files parent is created here; the project sub-folder itself
                    // is created later by UpdateFile or by the first file written into it.
                    if (!Directory.Exists(remoteFilesDir))
                    {
                        Directory.CreateDirectory(remoteFilesDir);
                    }
                    _clientProjectDirectory = Path.Combine(remoteFilesDir, folderName ?? (ProjectDirectory.Split('\\').Last()));
                }
                return _clientProjectDirectory;
            }
        }

        public void OnInit(string connectStr, string guid)
        {
            _fileManageService = ServiceClientHelper.GetInstance().CreateServiceClient(ClientType.FileManageService, connectStr, guid);

            _serverPageDict = new ConcurrentDictionary<string, string>();
            _localPageDict = new ConcurrentDictionary<string, string>();
            _serverFileHashCodeDict = new ConcurrentDictionary<string, string>();
            _localFileHashCodeDict = new ConcurrentDictionary<string, string>();
        }
        public Task UpdateFileTask { get; private set; }
        /// <summary>
        /// Order matters: OnInit must create the client and fresh dictionaries before UpdateFile
        /// reads them.
        /// </summary>
        public void Start()
        {
            OnInit(Project.GetInstance().ConnectionStr, Project.GetInstance().Guid);
            _pages = Project.GetInstance().ProjectConfigInfo.HMI.GraphicPages;
            _startPages = Project.GetInstance().ProjectConfigInfo.HMI.StartPages;
            // BeginInvoke returns at once and the task is started from a pool thread, so
            // UpdateFileTask may still be null right after Start returns.
            new Action(() =>
            {
                UpdateFileTask = new TaskFactory().StartNew(UpdateFile);
            }).BeginInvoke(null, null);
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Returns the server-reported file size and hands back the open download stream; on any
        /// exception it logs, sets isSuccess false with empty strings and a null stream, and
        /// returns -1.
        /// </summary>
        private long DownLoadFile(string filename, out bool isSuccess, out string message, out string path, out Stream fileStream)
        {
            try
            {
                DownFileResult result = _fileManageService.DownLoadFile(new DownFile(filename));
                isSuccess = result.IsSuccess;
                message = result.Message;
                path = result.Path;
                fileStream = result.FileStream;
                return result.FileSize;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                isSuccess = false;
                message = String.Empty;
                fileStream = null;
                path = String.Empty;
                return -1;
            }
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="filename">文件名</param>
        /// <param name="filesize">文件大小</param>
        /// <param name="filestream">文件流</param>
        /// <param name="issuccess">是否上传成功</param>
        /// <param name="message">上传失败的错误信息</param>
        /// <returns>当前路径</returns>
        public string UpLoadFile(string filename, long filesize, Stream filestream, out bool issuccess, out string message)
        {
            // Any exception from the service call is logged and returned as issuccess false, an
            // empty message and an empty path.
            try
            {
                UpFileResult result = _fileManageService.UpLoadFile(new UpFile(filename, filesize, filestream));
                issuccess = result.IsSuccess;
                message = result.Message;
                return result.FilePath;
            }
            catch (Exception e)
            {
                ProxyLogger.Error(e.Message + "\r\n" + e.StackTrace);
                issuccess = false;
                message = string.Empty;
                return String.Empty;
            }
        }
        /// <summary>
        /// 上传 用户图片身份认证文件
        /// </summary>
        /// <param name="zipfile"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool UploadUserIdPhotoFile(string zipfile, out string message)
        {
            try
            {
                string filename = Path.GetFileName(zipfile);
                // A missing zip is reported through the resource message with the path filled in,
                // without contacting the server.
                if (!System.IO.File.Exists(zipfile))
                {
                    message = string.Format(DIAView.ElectronicSignature.Resources.Resource.Message_FileNotExists, zipfile);
                    return false;
                }
                // The stream stays open for the whole service call and is disposed when the using
                // block ends, after the result has been read.
                using (FileStream filestream = new FileStream(zipfile, FileMode.Open))
                {
                    var request = new UploadUserIdPhotoFileRequset()
                    {
                        FileName = filename,
                        FileSize = filestream.Length,
                        FileStream = filestream,
                    };
                    var result = _fileManageService.UploadUserIdPhotoFile(request);
                    message = result.Message;
                    return result.IsSuccess;
                }
            }
            catch (Exception e)
            {
                ProxyLogger.Error(e.Message + "\r\n" + e.StackTrace);
                message = string.Empty;
                return false;
            }
        }

        /// <summary>
        /// Exceptions from the service call are not caught here and reach the caller.
        /// </summary>
        public OperateResult DownloadFaceRecognitionModelFile()
        {
            OperateResult operateResult = new OperateResult();

            //下载的放置目录
            var saveFilePath = Path.Combine(FaceRecognizeHelper.GetUserIdPhotoBaseDir(ClientProjectDirectory), "FaceRecognizer.dat");
            //删除原有的文件
            FileHelper.DeleteFile(saveFilePath);
            // An empty UpdateTime is sent with every request; the server reply alone decides what
            // is returned.
            DownloadFaceRecognitionFileRequset request = new DownloadFaceRecognitionFileRequset() { UpdateTime = "" };
            var result = _fileManageService.DownloadFaceRecognitionFile(request);
            if (result.IsSuccess)
            {
                operateResult.Succeed = true;
                Stream fileStream = result.FileStream;
                // Only the success branch writes and disposes the stream; on failure the server
                // message is copied and Succeed keeps its default.
                WriteFile(fileStream, saveFilePath);
                fileStream.Dispose();
            }
            else
            {
                operateResult.Message = result.Message;
            }
            return operateResult;
        }

        #region 私有方法

        /// <summary>
        /// Copies the stream to filePath in 1 KB chunks; FileMode.Create replaces any existing
        /// file, and the target folder is created first so nested paths work.
        /// </summary>
        private void WriteFile(Stream stream, string filePath)
        {
            //创建文件所在目录
            string remoteFilesDir = Path.GetDirectoryName(filePath);
            if (!Directory.Exists(remoteFilesDir))
            {
                Directory.CreateDirectory(remoteFilesDir);
            }

            byte[] data = new byte[1024];
            using (FileStream fileStream = new FileStream(filePath, System.IO.FileMode.Create,System.IO.FileAccess.Write))
            {
                int actualLength;
                while ((actualLength = stream.Read(data, 0, data.Length)) > 0)
                {
                    fileStream.Write(data, 0, actualLength);
                }
                fileStream.Flush();
                fileStream.Close();
            }
        }
        /// <summary>
        /// Returns the server's flat name/hash array, or null on any exception; suppressed
        /// connection errors are only traced, others logged as errors.
        /// </summary>
        public String[] GetFileHashCode()
        {
            try
            {
                return _fileManageService.GetFilesHashCode();
            }
            catch (Exception e)
            {
                if (!UtilHelper.IsSuppressException(e))
                {
                    ProxyLogger.Error(e.Message +"\r\n"+e.StackTrace);
                }
            }
            return null;
        }



        /// <summary>
        /// First sync after Start, run on a background task: builds the local hash map, then
        /// downloads what the server has that is absent or different locally.
        /// </summary>
        private void UpdateFile()
        {
            string localFilePath;
            string path;
            // The directory scanned is the project directory on a local server and
            // ClientProjectDirectory otherwise, and it is created if absent so the scan has
            // something to open.
            if (ClientHelper.IsLocalServer)
            {
                localFilePath = Path.Combine(new[] { ProjectDirectory });
            }
            else
            {
                localFilePath = Path.Combine(new[] { ClientProjectDirectory });
            }
            if (!Directory.Exists(localFilePath))
            {
                Directory.CreateDirectory(localFilePath);
            }

            /* 
             *  需要更新的文件格式:图片格式、.stl、.xaml以及配置文件
             */
            var fileHashWatcherHelper = new FileHashcodeWatcherHelper(localFilePath, new List<String>
            {
                /*更新图片格式-非加密*/
                ".png", ".jpg", ".gif", ".bmp", ".tiff", ".pcx", ".tga", ".exif",
                ".fpx", ".svg", ".jpeg", ".swf", ".ico", ".stl",".xaml",
                /* HMI配置相关的文件格式    */
                ".json",".pnl"
            }, true);
            // Seeds the local hash map; TryAdd keeps the first hash if a key repeats.
            foreach (var item in fileHashWatcherHelper.FileHashMaps)
            {
                _localFileHashCodeDict.TryAdd(item.Key, item.Value);
                // Any extension containing ".xaml" (compared in lower case) registers a page under
                // its bare file name, for example Main.xaml under "Main".
                if (Path.GetExtension(item.Key).ToLower().Contains(".xaml"))
                {
                    _serverPageDict.TryAdd(Path.GetFileNameWithoutExtension(item.Key), item.Key);
                }
            }
             // A null result (server unreachable or a malformed list) skips the download loop,
             // leaving the local map as scanned.
             _serverFileHashCodeDict = GetServerFileHashDict();
            
            if (_serverFileHashCodeDict!=null)
            {
                foreach (var item in _serverFileHashCodeDict.Keys)
                {
                    // A file absent locally is downloaded and recorded with the server hash only
                    // when DownLoadServerFile returned a path, so a failure is tried again on the
                    // next sync.
                    if (!_localFileHashCodeDict.ContainsKey(item))
                    {
                        path = DownLoadServerFile(item);
                        if (!string.IsNullOrEmpty(path))
                            _localFileHashCodeDict.TryAdd(item, _serverFileHashCodeDict[item]);
                    }
                    else if (!string.Equals(_localFileHashCodeDict[item], _serverFileHashCodeDict[item]))
                    {
                        path = DownLoadServerFile(item);
                        if (!string.IsNullOrEmpty(path))
                            _localFileHashCodeDict[item] = _serverFileHashCodeDict[item];
                    }
                }
            }
        }
        
        /// <summary>
        /// Later resynchronisation. It downloads new or changed files, then deletes local files the
        /// server no longer lists. A file whose download fails keeps no server hash, so a changed
        /// one is deleted as stale and either is downloaded again on the next resync.
        /// </summary>
        public void UpdateDownLoadFiles()
        {
            try
            {
                // Returns without touching the local map or the disk when the server list cannot
                // be fetched, so no file is deleted while the server is unreachable.
                _serverFileHashCodeDict = GetServerFileHashDict();
                if (_serverFileHashCodeDict == null)
                {
                    return;
                }
                foreach (var serverFile in _serverFileHashCodeDict)
                {
                    if (_localFileHashCodeDict.ContainsKey(serverFile.Key) && 
                        !string.Equals(_localFileHashCodeDict[serverFile.Key], serverFile.Value))//Key存在,code值不相等
                    {
                        if (!string.IsNullOrEmpty(DownLoadServerFile(serverFile.Key)))
                            _localFileHashCodeDict[serverFile.Key] = serverFile.Value;
                    }
                    else if (!_localFileHashCodeDict.ContainsKey(serverFile.Key))//Key不存在
                    {
                        if (!string.IsNullOrEmpty(DownLoadServerFile(serverFile.Key)))
                            _localFileHashCodeDict.TryAdd(serverFile.Key, serverFile.Value);
                    }
                }
                //删除本地存多余的文件
                var deleteFiles = _localFileHashCodeDict.Except(_serverFileHashCodeDict);
                // Except compares whole key/value pairs, so an entry is removed both when the
                // server lacks the key and when its hash still differs; for example local
                // ("a.png","h1") against server ("a.png","h2") after a failed download.
                foreach (var item in deleteFiles)
                {
                    DeleteLocalFile(item.Key);
                    string value;
                    _localFileHashCodeDict.TryRemove(item.Key, out value);
                }
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
            }            
        }
        /// <summary>
        /// 删除本地不存在的文件
        /// </summary>
        /// <param name="itemKey"></param>
        private void DeleteLocalFile(string itemKey)
        {
            // Path.Combine returns the second argument unchanged when it is rooted, and ".."
            // segments can climb out, which is why the resolved path is checked before deleting.
            var path = Path.Combine(ClientProjectDirectory, itemKey);
            if (!IsInsideClientProjectDirectory(path))
            {
                ProxyLogger.Error("Path is outside the client project directory: " + itemKey);
                return;
            }
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// The trailing separator stops a sibling folder from matching: with base C:\Docs\Proj, the
        /// path C:\Docs\Proj2\a.png does not start with C:\Docs\Proj\ and is rejected.
        /// </summary>
        private bool IsInsideClientProjectDirectory(string path)
        {
            string baseDir = Path.GetFullPath(ClientProjectDirectory).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            // Matching ignores case, as Windows paths do; GetFullPath also resolves ".." before
            // the comparison.
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }
        /// <summary>
        /// The server array alternates name and hash, for example
        /// ["Image\a.png","h1","Main.xaml","h2"] becomes two entries; any exception, including a
        /// null array, is logged and yields null.
        /// </summary>
        public ConcurrentDictionary<String, String> GetServerFileHashDict()
        {
            try
            {
                ConcurrentDictionary<String, String> result = new ConcurrentDictionary<string, string>();
                string[] strings = GetFileHashCode();
                for (int i = 0; i < strings.Length; i += 2)
                {
                    result.TryAdd(strings[i], strings[i + 1]);
                }
                return result;
            }
            catch (Exception e)
            {
                ProxyLogger.Error(e.Message + "\r\n" + e.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Downloads one server file into ClientProjectDirectory and returns the absolute path
        /// written, or an empty string on failure, rejection or exception.
        /// </summary>
        public string DownLoadServerFile(string filePath)
        {
            try
            {
                string absolutePath = String.Empty;
                Stream fileStream = null;
                string path = string.Empty;
                bool isSuccess = false;
                string message = string.Empty;
                long length = DownLoadFile(filePath, out isSuccess, out message, out path, out fileStream);
                if (isSuccess)
                {
                    // A relative name is placed under ClientProjectDirectory; one starting with a
                    // backslash is concatenated, because Path.Combine would treat "\Image\a.png"
                    // as rooted and drop the base.
                    if (!String.IsNullOrEmpty(ClientProjectDirectory) && !filePath.StartsWith(ClientProjectDirectory))
                    {
                        //如不是根目录的形式,则需加上反斜线
                        if (filePath.StartsWith("\\"))
                        {
                            absolutePath = ClientProjectDirectory + filePath;
                        }
                        else
                        {
                            absolutePath = Path.Combine(ClientProjectDirectory, filePath);
                        }
                    }
                    // A resolved target outside ClientProjectDirectory is refused and the download
                    // stream disposed without writing anything.
                    if (!String.IsNullOrEmpty(absolutePath) && !IsInsideClientProjectDirectory(absolutePath))
                    {
                        ProxyLogger.Error("Path is outside the client project directory: " + filePath);
                        if (fileStream != null)
                        {
                            fileStream.Dispose();
                        }
                        return "";
                    }
                    StreamToFile(fileStream, absolutePath, length);
                    return absolutePath;
                }
            }
            catch (Exception ex)
            {
                if (!UtilHelper.IsSuppressException(ex))
                {
                    ProxyLogger.Error(ex.Message + "\r\n"+ex.StackTrace);
                }

                return "";
            }
            return "";
        }

        /// <summary>
        /// Writes the whole download stream to absolutePath, creating the folder first.
        /// </summary>
        private void StreamToFile(Stream fileStream, string absolutePath, long length)
        {
            //创建文件所在目录
            string currentFileDirectory=Path.GetDirectoryName(absolutePath);
            if (!Directory.Exists(currentFileDirectory)&&currentFileDirectory!=null)
            {
                Directory.CreateDirectory(currentFileDirectory);
            }

            // The buffer is sized to the server-reported length and Read is looped because it may
            // return fewer bytes than asked; a zero length gives an empty buffer, so Read returns
            // 0 at once and an empty file is written.
            byte[] data = new byte[length];
            FileStream f = new FileStream(absolutePath, FileMode.Create, FileAccess.Write);
            int actualLength;
            while ((actualLength = fileStream.Read(data, 0, data.Length)) > 0)
            {
                f.Write(data, 0, actualLength);
            }
            f.Flush();
            f.Close();
        }

        /// <summary>
        /// True only when a non-empty local hash equals the server hash for the file.
        /// </summary>
        private bool CheckLoadAndServerFileHashCode(string filePath)
        {
            string localFileCode = string.Empty;
            if (_localFileHashCodeDict != null)
            {
                // Each dictionary is tried with the name as given and then with leading and
                // trailing separators trimmed, so "\Image\a.png" also matches the key
                // "Image\a.png".
                _localFileHashCodeDict.TryGetValue(filePath, out localFileCode);
            }
            if (string.IsNullOrEmpty(localFileCode) && _localFileHashCodeDict != null)
            {
                _localFileHashCodeDict.TryGetValue(filePath.Trim('\\', '/'), out localFileCode);
            }

            string fileCode = string.Empty;
            if (_serverFileHashCodeDict != null)
            {
                _serverFileHashCodeDict.TryGetValue(filePath, out fileCode);
            }
            if (string.IsNullOrEmpty(fileCode) && _serverFileHashCodeDict != null)
            {
                _serverFileHashCodeDict.TryGetValue(filePath.Trim('\\', '/'), out fileCode);
            }
            return !string.IsNullOrEmpty(localFileCode) && string.Equals(localFileCode, fileCode);
        }

        /// <summary>
        /// Turns a name into a path under ClientProjectDirectory, reusing the copy on disk only
        /// when its hashes agree and otherwise downloading it; the result is empty when the
        /// download fails.
        /// </summary>
        private string GetServerFileAbsolutePath(string filePath)
        {
            // A server-side absolute path such as D:\Projects\Line1\Image\a.png is first reduced
            // to \Image\a.png so it can be placed under the client folder.
            if (filePath.StartsWith(ProjectDirectory))
            {
                filePath = filePath.Replace(ProjectDirectory, "");
            }
            string localFilePath;
            if (filePath.StartsWith("\\"))
            {
                localFilePath = ClientProjectDirectory + filePath;
            }
            else
            {
                localFilePath = Path.Combine(ClientProjectDirectory, filePath);
            }
            if (System.IO.File.Exists(localFilePath) && CheckLoadAndServerFileHashCode(filePath))
            {
                return localFilePath;
            }
            else
            {
                //项目包中不存在需下载
                return DownLoadServerFile(filePath);
            }
        }

        /// <summary>
        /// Local-server lookup: the path under ProjectDirectory if the file exists, else an empty
        /// string; exceptions are logged and also give an empty string.
        /// </summary>
        private string GetLocalFileAbsolutePath(string relativeFilePath)
        {
            try
            {
                string absolutePath;
                // Concatenated rather than combined because Path.Combine would treat a leading
                // backslash as rooted and ignore ProjectDirectory.
                if (relativeFilePath.StartsWith("\\"))//以\\打头的,自动拼接
                {
                    absolutePath = ProjectDirectory + relativeFilePath;
                }
                else
                {
                    absolutePath = Path.Combine(ProjectDirectory, relativeFilePath);
                }
                if (System.IO.File.Exists(absolutePath))
                {
                    return absolutePath;
                }
            }
            catch (Exception ex)
            {
                ProxyLogger.Error("Get Local File AbsolutePath failed!" + ex.StackTrace + "\r\n" + ex.Message);
            }
            return "";
        }
        /// <summary>
        /// 因为Project的文件目录和ClientProjectDirectory相同,进入本判断的文件路径均为相对目录
        /// 因此本方法只用于Project的文件路径的转换过程
        /// </summary>
        /// <param name="relativePagePath"></param>
        /// <returns></returns>
        private string GetLocalAbsoluteGraphicPagePath(string relativePagePath)
        {
            string absolutePath;
            if (relativePagePath.StartsWith("\\"))
            {
                absolutePath =ProjectDirectory + relativePagePath;
            }
            else
            {
                absolutePath = Path.Combine(ProjectDirectory, relativePagePath);
            }
            // A missing page is logged and returned as an empty string.
            if (File.Exists(absolutePath))
            {
                return absolutePath;
            }
            
            ProxyLogger.Error(absolutePath+"No Find.");
            return string.Empty;
        }

        private string InGetLocalGraphicPagePath(string windowName)
        {
            try
            {
                // Filled once: values are taken in pairs, for example [A, pathA, B, pathB] gives
                // A→pathA and B→pathB; with an odd count the last value is left out by the Length
                // - 1 bound.
                if (_localPageDict.Count <= 0)
                {
                    var paths = _pages.Values.ToArray();
                    for (int i = 0; i < paths.Length - 1; i += 2)
                    {
                        if (!_localPageDict.ContainsKey(paths[i]))
                        {
                            _localPageDict.TryAdd(paths[i], paths[i + 1]);
                        }
                    }
                }
                string absolutePath;
                _localPageDict.TryGetValue(windowName, out absolutePath);
                // File.Exists is false for a null path, so an unknown window name returns an empty
                // string.
                if (File.Exists(absolutePath))
                    return absolutePath;
                return string.Empty;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps a page name to its registered key, returning the name itself when no page was
        /// registered under it.
        /// </summary>
        private string InGetServerGraphicPagePath(string windowName)
        {

            string toPath;
            _serverPageDict.TryGetValue(windowName, out toPath);
            if (string.IsNullOrEmpty(toPath))
            {
                //兼容旧项目,取不到就直接返回
                return windowName;
            }
            return toPath;
        }
        #endregion
        /// <summary>
        /// 获取图像文件的绝对路径,非相对路径时取Image目录下的同名文件
        /// </summary>
        /// <param name="imagePath"></param>
        /// <returns></returns>
        public string GetAbsoluteImagePath(string imagePath)
        {
            string absolutePath;
            string relativePath;
            // An absolute path is reduced to its file name under Image, for example
            // D:\pics\logo.png becomes Image\logo.png.
            if (ImageHelper.IsRelativePath(imagePath))
                relativePath = imagePath;
            else
                relativePath = Path.Combine("Image", Path.GetFileName(imagePath));
            if (ClientHelper.IsLocalServer)
            {
                absolutePath = GetLocalFileAbsolutePath(relativePath);
                // When the image cannot be found, or downloaded on a remote client, Fault.png
                // under the program's DesignResource\Image folder is used.
                if (string.IsNullOrEmpty(absolutePath))
                {
                    //文件被删除时使用程序目录下的Fault.png图片
                    absolutePath = System.AppDomain.CurrentDomain.BaseDirectory + "DesignResource" + "\\" + "Image" + "\\" + "Fault.png";
                }
            }
            else
            {
                absolutePath = GetServerFileAbsolutePath(relativePath);
                if (string.IsNullOrEmpty(absolutePath))
                {
                    //文件被删除时使用程序目录下的Fault.png图片
                    absolutePath = System.AppDomain.CurrentDomain.BaseDirectory + "DesignResource" + "\\" + "Image" + "\\" + "Fault.png";
                }
            }
            return absolutePath;
        }

        public string GetReportTemplateAbsolutePath(string fileName, string extension)
        {
            string absolutePath;
            // For example fileName "Daily" and extension ".xlsx" give ReportTemplates\Daily.xlsx;
            // unlike images there is no fallback, so a missing template yields an empty string.
            string relativePath = Path.Combine("ReportTemplates", fileName + extension);
            if (ClientHelper.IsLocalServer)
            {
                absolutePath = GetLocalFileAbsolutePath(relativePath);
            }
            else
            {
                absolutePath = GetServerFileAbsolutePath(relativePath);
            }
            return absolutePath;
        }
        public string GetAbsoluteGraphicPagePath(string filename)
        {
            string absolutePath = string.Empty;
            if (ClientHelper.IsLocalServer)
            {
                // On a local server an empty name leaves the result empty without a lookup.
                if (!string.IsNullOrEmpty(filename))
                {
                    absolutePath = GetLocalAbsoluteGraphicPagePath(filename);
                }
            }
            else
            {
                // On a remote client a page is used from disk without a hash check, and only a
                // page that is not there yet is downloaded.
                if (filename.StartsWith("\\"))
                {
                    absolutePath = ClientProjectDirectory + filename;
                }
                else
                {
                    absolutePath = Path.Combine(ClientProjectDirectory, filename);
                }
                if (!File.Exists(absolutePath))
                {
                    //如果不存在,就说明是开启之后新添加的,需要从服务端下载
                    absolutePath = DownLoadServerFile(filename);
                }
            }
            return absolutePath;
        }
        /// <summary>
        /// 获取文件的绝对路径
        /// </summary>
        /// <param name="relativeFilePath"></param>
        /// <returns></returns>
        public string GetAbsoluteFilePath(string relativeFilePath)
        {
            string absolutePath;
            if (ClientHelper.IsLocalServer)
            {
                absolutePath = GetLocalFileAbsolutePath(relativeFilePath);
            }
            else
            {
                absolutePath = GetServerFileAbsolutePath(relativeFilePath);
            }
            return absolutePath;
        }
    }
}
