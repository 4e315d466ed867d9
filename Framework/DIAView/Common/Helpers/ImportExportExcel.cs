using System.IO;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Checks on the workbooks the designer reads and writes.
    /// </summary>
    public static class ImportExportExcel
    {
        /// <summary>
        /// Whether another program holds the file open (an absent file is not in use).
        /// </summary>
        public static bool IsUsed(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return false;
            }
            try
            {
                using (new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    return false;
                }
            }
            catch (IOException)
            {
                return true;
            }
        }
    }
}
