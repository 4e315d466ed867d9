using System.Collections.Generic;
using LantaDex.RTDB.Config.Resources;

namespace LantaDex.RTDB.Config.UserScripts.ViewModel
{
    /// <summary>
    /// The conditions of event scripts: their names and the text shown for each.
    /// </summary>
    public static class TriggerMode
    {
        public static Dictionary<string, string> TriggerModeType
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Change", Resource.Change },
                    { "ChangeToTrue", Resource.ChangeToTrue },
                    { "ChangeToFalse", Resource.ChangeToFalse },
                    { "KeepTheTrue", Resource.KeepTheTrue },
                    { "KeepTheFalse", Resource.KeepTheFalse }
                };
            }
        }
    }

    /// <summary>
    /// The schedules of timer scripts: their names and the text shown for each.
    /// </summary>
    public static class TriggerModeForTimerScript
    {
        public static Dictionary<string, string> TriggerModeType
        {
            get
            {
                return new Dictionary<string, string>
                {
                    { "Start", Resource.Start },
                    { "Stop", Resource.Stop },
                    { "OneShot", Resource.OneShot },
                    { "Periodic", Resource.Periodic },
                    { "Weekly", Resource.Weekly },
                    { "Monthly", Resource.Monthly }
                };
            }
        }
    }
}
