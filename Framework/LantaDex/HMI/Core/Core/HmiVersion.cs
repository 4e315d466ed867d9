namespace LantaDex.HMI.Core.Core
{
    /// <summary>
    /// The version of the desktop HMI (its window files), as written in project files.
    /// </summary>
    public static class HmiVersion
    {
        public const string CurrentHmiVersion = "1#0#0";

        /// <summary>
        /// 0 when the project's HMI version is this one, 1 when older, -1 when newer.
        /// </summary>
        public static int CheckHmiVersion(string version)
        {
            return SCADA.RTDB.Framework.ScadaVersion.Compare(version, CurrentHmiVersion);
        }
    }
}
