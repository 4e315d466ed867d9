using System;
using System.Diagnostics;

namespace LantaDex.HMI.ClientService.Common
{
    /// <summary>
    /// Facts about the running program that the client reports to the server.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The program as "name|process id", e.g. "HMIRuntime.exe|4242".
        /// </summary>
        internal static string GetAppInfo(AppDomain domain)
        {
            return domain.FriendlyName + "|" + Process.GetCurrentProcess().Id;
        }
    }
}
