using System;
using System.Runtime.InteropServices;
using LantaDex.HMI.Core.Common;

namespace LantaDex.HMI.Core
{
    /// <summary>
    /// Sets the computer's clock (to the server's time).
    /// </summary>
    public static class LocalTimeSync
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct SystemTime
        {
            public ushort Year;
            public ushort Month;
            public ushort DayOfWeek;
            public ushort Day;
            public ushort Hour;
            public ushort Minute;
            public ushort Second;
            public ushort Milliseconds;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetLocalTime(ref SystemTime time);

        /// <summary>
        /// Sets the local clock to <paramref name="time"/>; false when the system refuses (no right to, or no Windows).
        /// </summary>
        public static bool SyncSysTime(DateTime time)
        {
            var systemTime = new SystemTime
            {
                Year = (ushort)time.Year,
                Month = (ushort)time.Month,
                DayOfWeek = (ushort)time.DayOfWeek,
                Day = (ushort)time.Day,
                Hour = (ushort)time.Hour,
                Minute = (ushort)time.Minute,
                Second = (ushort)time.Second,
                Milliseconds = (ushort)time.Millisecond
            };
            try
            {
                return SetLocalTime(ref systemTime);
            }
            catch (Exception exception) when (exception is DllNotFoundException || exception is EntryPointNotFoundException)
            {
                CoreLogger.Warn("The clock can't be set here: " + exception.Message);
                return false;
            }
        }
    }
}
