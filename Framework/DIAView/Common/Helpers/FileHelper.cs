using System.IO;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// File operations that tolerate a missing file.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// Deletes the file if it is there (a read-only file too).
        /// </summary>
        public static void DeleteFile(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return;
            }

            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }
    }
}
