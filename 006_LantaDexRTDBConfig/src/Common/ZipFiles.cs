/*
 * Builds zip archives with SharpZipLib at compression level 3 and an optional password. ZipFile
 * bases entry names on the given folder and has CompressFolder walk it recursively. Files are
 * filtered by Judge, and subfolders named HDAFiles or marked hidden or temporary are skipped.
 * ZipGlobleScriptFiles packs an explicit file list, with names taken relative to the first file's
 * directory. In both, closing the zip stream also closes the output file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace LantaDex.RTDB.Config.Common
{
    public class ZipFiles
    {
        public static void ZipFile(string folderName, string outPathname,string password = null)
        {
            FileStream fileStreamOut = File.Create(outPathname);
            ZipOutputStream zipoutputStream = new ZipOutputStream(fileStreamOut);
            zipoutputStream.SetLevel(3);
            // A null password leaves the entries unencrypted.
            zipoutputStream.Password = password;
            // Offset past the base folder and its separator. For example, "C:\Proj" gives 7+1=8,
            // so "C:\Proj\a.xml" becomes "a.xml"; "C:\Proj\" gives 8+0, which is the same result.
            int folderOffset = folderName.Length + (folderName.EndsWith("\\") ? 0 : 1);
            CompressFolder(folderName, zipoutputStream, folderOffset);
            // Owning the stream makes Close also close fileStreamOut.
            zipoutputStream.IsStreamOwner = true;
            zipoutputStream.Close();
        }

        private static bool Judge(string file)
        {
            if (file == null) return false;
            FileInfo fileInfo = new FileInfo(file);
            if (!fileInfo.Exists) return false;
            // The string comparison is case-sensitive, so ".SDF" files are still packed.
            if (fileInfo.Extension == ".sdf")//舍弃sdf文件
            {
                return false;
            }            
            if (UnNeeded(fileInfo.Attributes)) return false;
            return true;
        }

        #region private methods
        private static bool UnNeeded(FileAttributes fileAttributes)
        {
            // True when either the Temporary or the Hidden bit is set.
            return (fileAttributes & (FileAttributes.Temporary | FileAttributes.Hidden)) > 0;
        }

        private static bool UnNeeded(string rootPath, string path)
        {        
            // Exact, case-sensitive match against a child named HDAFiles of the folder being
            // scanned, so such folders are skipped at every depth.
            return Path.Combine(rootPath, "HDAFiles") == path;
        }

        private static void CompressFolder(string path, ZipOutputStream zipStream, int folderOffset)
        {
            string[] files = Directory.GetFiles(path);//files代表工程文件夹下所有文件的绝对路径
            foreach (string filename in files)
            {
                //不需要打包的部分
                if (!Judge(filename))
                {
                    continue;
                }
                FileInfo fi = new FileInfo(filename);
                // Assumes every file lies under the base folder, because the name is cut at its
                // fixed length.
                string entryName = filename.Substring(folderOffset); // Makes the name in zip based on the folder
                entryName = ZipEntry.CleanName(entryName);
                ZipEntry newEntry = new ZipEntry(entryName) { IsUnicodeText = true };
                newEntry.DateTime = fi.LastWriteTime; // Note the zip format stores 2 second granularity
                // The size is set before PutNextEntry so that the entry header carries it.
                newEntry.Size = fi.Length;
                zipStream.PutNextEntry(newEntry);
                // Zip the file in buffered chunks
                // the "using" will close the stream even if an exception occurs
                byte[] buffer = new byte[4096];
                using (FileStream streamReader = File.OpenRead(filename))
                {
                    StreamUtils.Copy(streamReader, zipStream, buffer);
                }
                zipStream.CloseEntry();
            }
            string[] folders = Directory.GetDirectories(path);
            foreach (string folder in folders)
            {                
                if (UnNeeded(path, folder))
                {
                    continue;
                }
                var dirInfo = new DirectoryInfo(folder);
                if (UnNeeded(dirInfo.Attributes))
                {
                    continue;
                }
                CompressFolder(folder, zipStream, folderOffset);
            }
        }
        #endregion

        #region 压缩指定的脚本文件
        public static void ZipGlobleScriptFiles(List<string> files, string outPathName, string password = null)
        {
            // An empty list returns before the output file is created.
            if (files.Count <= 0) return;
            FileStream fileStreamOut = File.Create(outPathName);
            ZipOutputStream zipoutputStream = new ZipOutputStream(fileStreamOut);
            zipoutputStream.SetLevel(3);
            zipoutputStream.Password = password;
            // Every entry name is cut at this offset, so all files are expected to lie in the
            // first file's directory or below it.
            string path = Path.GetDirectoryName(files[0]);
            int folderOffset = path.Length + (path.EndsWith("\\") ? 0 : 1);
            CompressGlobleScript(files, zipoutputStream, folderOffset);
            zipoutputStream.IsStreamOwner = true;
            zipoutputStream.Close();
        }
        /// <summary>
        /// Unlike CompressFolder, no filter is applied: every listed file is packed, and a missing
        /// one throws from OpenRead.
        /// </summary>
        private static void CompressGlobleScript(List<string> files, ZipOutputStream zipStream, int folderOffset)
        {
            foreach (string filename in files)
            {
                FileInfo fi = new FileInfo(filename);
                string entryName = filename.Substring(folderOffset); // Makes the name in zip based on the folder
                entryName = ZipEntry.CleanName(entryName);
                ZipEntry newEntry = new ZipEntry(entryName) { IsUnicodeText = true};
                newEntry.DateTime = fi.LastWriteTime; // Note the zip format stores 2 second granularity
                newEntry.Size = fi.Length;
                zipStream.PutNextEntry(newEntry);
                // Zip the file in buffered chunks
                // the "using" will close the stream even if an exception occurs
                byte[] buffer = new byte[4096];
                using (FileStream streamReader = File.OpenRead(filename))
                {
                    StreamUtils.Copy(streamReader, zipStream, buffer);
                }
                zipStream.CloseEntry();
            }
        }
        #endregion
    }
}
