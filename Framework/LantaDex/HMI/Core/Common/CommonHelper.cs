using System;
using System.Reflection;

namespace LantaDex.HMI.Core.Common
{
    /// <summary>
    /// Tells the code shared by the designer and the HMI runtime where it runs.
    /// </summary>
    public static class CommonHelper
    {
        /// <summary>
        /// True in the HMI runtime, false in the designer (the DVStudio program).
        /// </summary>
        public static bool IsRunTime
        {
            get
            {
                Assembly entry = Assembly.GetEntryAssembly();
                return entry == null || !string.Equals(entry.GetName().Name, "DVStudio", StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
