using System.IO;

namespace PackageGenerator.Utils
{
    /// <summary>
    /// File and folder steps of the packing, each creating the folders it writes into.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// Creates the folder; when it exists and clearExisting is true, empties it first.
        /// </summary>
        public static void CreateDirectory(string path, bool clearExisting)
        {
            if (clearExisting)
            {
                DeleteDirectory(path);
            }
            Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Deletes the folder with all it holds, if it exists.
        /// </summary>
        public static void DeleteDirectory(string path)
        {
            if (Directory.Exists(path))
            {
                Directory.Delete(path, true);
            }
        }

        /// <summary>
        /// Deletes the file, if it exists.
        /// </summary>
        public static void DeleteFile(string path)
        {
            if (File.Exists(path))
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// Copies the file, creating the destination folder.
        /// </summary>
        public static void CopyFile(string source, string destination, bool overwrite)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(destination));
            File.Copy(source, destination, overwrite);
        }

        /// <summary>
        /// Copies the folder with its files and subfolders.
        /// </summary>
        public static void CopyDirectory(string source, string destination, bool overwrite)
        {
            Directory.CreateDirectory(destination);
            foreach (string file in Directory.GetFiles(source))
            {
                File.Copy(file, Path.Combine(destination, Path.GetFileName(file)), overwrite);
            }
            foreach (string dir in Directory.GetDirectories(source))
            {
                CopyDirectory(dir, Path.Combine(destination, Path.GetFileName(dir)), overwrite);
            }
        }
    }
}
