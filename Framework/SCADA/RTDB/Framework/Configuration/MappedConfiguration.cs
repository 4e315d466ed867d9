using System;
using System.IO;

namespace SCADA.RTDB.Framework.Configuration
{
    /// <summary>
    /// Copies of configuration files the designer works on (kept in a folder of the temporary
    /// directory), removed when it closes.
    /// </summary>
    public static class MappedConfiguration
    {
        /// <summary>
        /// The folder of the copies.
        /// </summary>
        private static string TempFolder
        {
            get { return Path.Combine(Path.GetTempPath(), "DIAView", "MappedConfiguration"); }
        }

        /// <summary>
        /// Removes the copies.
        /// </summary>
        public static void ClearTempFile()
        {
            try
            {
                if (Directory.Exists(TempFolder))
                {
                    Directory.Delete(TempFolder, true);
                }
            }
            catch (Exception ex)
            {
                DIAView.Common.Log.Logger.Warn("Temporary configuration files not removed: " + ex.Message);
            }
        }
    }
}
