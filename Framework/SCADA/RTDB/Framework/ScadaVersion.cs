using System;

namespace SCADA.RTDB.Framework
{
    /// <summary>
    /// The versions of this build, as written in project files ('#' between the numbers).
    /// </summary>
    public static class ScadaVersion
    {
        public const string CurrentDVStudioVersion = "1#0#0";

        public const string CurrentRtdbVersion = "1#0#0";

        public const string CurrentIOVersion = "1#0#0";

        /// <summary>
        /// 0 when the project's studio version is this one, 1 when older, -1 when newer.
        /// </summary>
        public static int CheckDVStudioVersion(string version)
        {
            return Compare(version, CurrentDVStudioVersion);
        }

        public static int CheckRtdbVersion(string version)
        {
            return Compare(version, CurrentRtdbVersion);
        }

        public static int CheckIOVersion(string version)
        {
            return Compare(version, CurrentIOVersion);
        }

        /// <summary>
        /// Positive when the project's version is older than the program's (the project needs an
        /// upgrade; an unreadable version counts as older), zero when equal, negative when newer.
        /// </summary>
        internal static int Compare(string version, string current)
        {
            Version a, b;
            if (!Version.TryParse((version ?? string.Empty).Replace('#', '.'), out a))
            {
                return 1;
            }
            Version.TryParse(current.Replace('#', '.'), out b);
            return Math.Sign(b.CompareTo(a));
        }
    }
}
