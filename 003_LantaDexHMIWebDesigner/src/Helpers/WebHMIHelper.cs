/*
 * The static constructor checks once whether a WebHMI folder exists under the application's base
 * directory and stores that folder's path in InstallPath. A folder created or deleted later is not
 * noticed.
 */
using System;
using System.IO;

namespace LantaDex.HMI.WebDesigner.Helpers
{
    public static class WebHMIHelper
    {
        static WebHMIHelper()
        {
            WebHmiInstalled = IsWebHmiInstalled();
        }

        public static bool WebHmiInstalled { get; private set; }

        public static string InstallPath { get; private set; }

        private static bool IsWebHmiInstalled()
        {
            InstallPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebHMI");
            var isDirectory = Directory.Exists(InstallPath);
            return isDirectory;
        }
    }
}
