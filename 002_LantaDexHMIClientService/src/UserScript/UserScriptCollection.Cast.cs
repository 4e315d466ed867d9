using System;
using Newtonsoft.Json.Linq;

namespace LantaDex.HMI.ClientService.UserScript
{
    public partial class UserScriptCollection
    {
        /// <summary>
        /// Accepts a UserScript, or a JSON object read into a TimerScript (timer trigger modes, OneShot
        /// and later) or an EventScript (the others). Throws ArgumentNullException for null and
        /// ArgumentException for anything else.
        /// </summary>
        private UserScript Cast(object value)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            var jobject = value as JObject;
            if (jobject != null)
            {
                var triggerMode = jobject["IntTriggerMode"];
                var isTimer = triggerMode != null && triggerMode.Type == JTokenType.Integer &&
                              (int)triggerMode >= (int)TriggerMode.OneShot;
                value = isTimer ? (object)jobject.ToObject<TimerScript>() : jobject.ToObject<EventScript>();
            }

            var script = value as UserScript;
            if (script == null)
                throw new ArgumentException("UserScript");
            return script;
        }
    }
}
