using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using DIAView.Common.Log;

namespace LantaDex.RTDB.Config.Common
{
    public class UNZipFile
    {
        /// <summary>
        /// Extracts file entries under outFolder, creating directories as needed and overwriting
        /// existing files. Always returns null, and failures are only logged.
        /// </summary>
        public  static string unZipFile(string archiveFilenameIn, string outFolder, string password = null)
        {
            ZipFile _zf = null;
            
            try
            {
                FileStream fs = File.OpenRead(archiveFilenameIn);
                _zf = new ZipFile(fs);
                if (!string.IsNullOrEmpty(password))
                {
                    _zf.Password = password;     // AES encrypted entries are handled automatically
                }
                foreach (ZipEntry zipEntry in _zf)
                {
                    if (!zipEntry.IsFile)
                    {           
                        continue;           
                    }

                    // CleanName makes separators '/' and drops a drive or leading slash, so the
                    // name combines with outFolder as a relative path.
                    var cleanedFilePath = ZipEntry.CleanName(zipEntry.Name);
                    if (IsContainParentDirectorySyntaxChar(cleanedFilePath))
                    {
                        Logger.Warn($"Skip File {zipEntry.Name} ,Because the compressed file has an illegal internal file path. ");
                        // The first entry with a parent-directory step ends the loop, and later
                        // entries are not written.
                        break;
                    }
                    byte[] buffer = new byte[4096];     // 4K is optimum
                    Stream zipStream = _zf.GetInputStream(zipEntry);
                    // Manipulate the output filename here as desired.
                    String fullZipToPath = Path.Combine(outFolder, cleanedFilePath);
                    string directoryName = Path.GetDirectoryName(fullZipToPath);
                    if (!String.IsNullOrEmpty(directoryName))
                        Directory.CreateDirectory(directoryName);

                    // Unzip file in buffered chunks. This is just as fast as unpacking
                    // to a buffer the full size of the file, but does not waste memory.
                    // The "using" will close the stream even if an exception occurs.
                    using (FileStream streamWriter = File.Create(fullZipToPath))
                    {
                        StreamUtils.Copy(zipStream, streamWriter, buffer);
                    }
                }
                return null;
            }
            catch (Exception ee)
            {
                Logger.Warn(ee.Message + Environment.NewLine + ee.StackTrace);
                return null;
            }
            finally
            {
                if (_zf != null)
                {
                    // Set before Close so closing the archive also closes the FileStream opened
                    // above.
                    _zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    _zf.Close(); // Ensure we release resources
                }
            }
        }
        /// <summary>
        /// 需要对相关的路径进行合法性检测
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private static bool IsContainParentDirectorySyntaxChar(string file)
        {
            // Matches a parent step followed by a separator, e.g. "a/../b.txt" is rejected and
            // "a..b.txt" is not.
            if (file.Contains("../") || file.Contains("..\\"))
            {
                // 文件路径存在非法的父目录符号
                return true;
            }
            return false;
        }
        /// <summary>
        /// Returns true when opening the archive or the first file entry's data stream throws,
        /// which is how an entry that needs a password shows up. Any other failure, such as a
        /// missing file, also gives true. An empty archive or one with only directories gives
        /// false.
        /// </summary>
        public static bool IsEncrypted(string archiveFilenameIn, string outFolder)
        {
            ZipFile _zf = null;
            try
            {
                FileStream fs = File.OpenRead(archiveFilenameIn);
                _zf = new ZipFile(fs);

                foreach (ZipEntry zipEntry in _zf)
                {
                    if (!zipEntry.IsFile)
                    {
                        continue;           // Ignore directories
                    }

                    Stream zipStream = _zf.GetInputStream(zipEntry);
                    // Only the first file entry is probed.
                    break;
                }
                return false;
            }
            catch 
            {
                return true;
                
            }
            finally
            {
                if (_zf != null)
                {
                    _zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    _zf.Close(); // Ensure we release resources
                }
            }
        }

        /// <summary>
        /// dic must already hold keys 0 and 1. Extracted paths go to dic[0], and paths that already
        /// exist and are left alone go to dic[1]. Returns false with errorInfo set on the first
        /// exception, and entries extracted before it stay on disk.
        /// </summary>
        public static bool UnzipGlobleScriptFile(string archiveFilenameIn, string outFolder,ref Dictionary<int,List<string>> dic,ref string errorInfo, string password = null)
        {
            ZipFile _zf = null;
            try
            {
                FileStream fs = File.OpenRead(archiveFilenameIn);
                _zf = new ZipFile(fs);
                if (!string.IsNullOrEmpty(password))
                {
                    _zf.Password = password; // AES encrypted entries are handled automatically
                }
                foreach (ZipEntry zipEntry in _zf)
                {
                    if (!zipEntry.IsFile)
                    {
                        continue; // Ignore directories
                    }
                    
                    var cleanedFilePath = ZipEntry.CleanName(zipEntry.Name);
                    if (IsContainParentDirectorySyntaxChar(cleanedFilePath))
                    {
                        Logger.Warn($"Skip File {zipEntry.Name} ,Because the compressed file has an illegal internal file path. ");
                        break;
                    }
                    byte[] buffer = new byte[4096]; // 4K is optimum
                    Stream zipStream = _zf.GetInputStream(zipEntry);
                    // Manipulate the output filename here as desired.
                    String fullZipToPath = Path.Combine(outFolder, cleanedFilePath);
                    string directoryName = Path.GetDirectoryName(fullZipToPath);
                    if (!String.IsNullOrEmpty(directoryName))
                        Directory.CreateDirectory(directoryName);
                    // Unlike unZipFile, this never overwrites an existing file.
                    if (File.Exists(fullZipToPath))//文件已经存在不解压
                    {
                        dic[1].Add(cleanedFilePath);
                        continue; 
                    }
                    // Unzip file in buffered chunks. This is just as fast as unpacking
                    // to a buffer the full size of the file, but does not waste memory.
                    // The "using" will close the stream even if an exception occurs.
                    using (FileStream streamWriter = File.Create(fullZipToPath))
                    {
                        StreamUtils.Copy(zipStream, streamWriter, buffer);
                    }
                    dic[0].Add(cleanedFilePath);
                }

            }
            catch (Exception ee)
            {
                errorInfo = ee.Message;
                return false;
            }
            finally
            {
                if (_zf != null)
                {
                    _zf.IsStreamOwner = true; // Makes close also shut the underlying stream
                    _zf.Close(); // Ensure we release resources
                }
            }

            return true;
        }
    }
}
