/*
 * Supplies a lazily built, static table of script function kinds, mapping "Sub" and "Function" to
 * themselves.
 */
using System.Collections.Generic;

namespace LantaDex.RTDB.Config.GlobalScript.ViewModel
{
    public class ScriptType
    {
        private static Dictionary<string, string> _scriptTypes;
        public static Dictionary<string,string> ScriptTypes
        {
            get
            {
                // The setter can replace the table; assigning null makes the next read rebuild the
                // default two entries.
                return _scriptTypes ?? (_scriptTypes = new Dictionary<string, string>()
                                                        {{"Sub","Sub"},{"Function","Function"}});
            }
            set { _scriptTypes = value; }
        }
    }
}
