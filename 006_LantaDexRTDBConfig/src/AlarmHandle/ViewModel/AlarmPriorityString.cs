/*
 * Converts between alarm-priority flags and their localized display texts, in both directions. A
 * cached list supplies the texts for a picker, and a cached dictionary pairs each AlarmPriority
 * member with its text. Both conversion methods read only the dictionary, so a text converts back
 * only while the dictionary holds that same resource string.
 */
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.AlarmHandle;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;


namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel
{
    static class AlarmPriorityString
    {
        /// <summary>
        /// 报警优先级字符串列表
        /// </summary>
        private static List<string> _alarmPriorityItem;
        public static List<string> AlarmPriorityItem
        {
            get
            {
                // The texts are read from the resources once, on first access, and then kept;
                // assigning null through the setter makes the next read build them again.
                return _alarmPriorityItem ?? (_alarmPriorityItem = new List<string>(){
                     Resource.Slight,        Resource.Light,        Resource.General,Resource.Heavy,Resource.Serious
                 });
            }
            set { _alarmPriorityItem = value; }
        }

        private static Dictionary<AlarmPriority, string> _alarmPriorityDictionary;
        /// <summary>
        /// 报警优先级和枚举映射
        /// </summary>
        public static Dictionary<AlarmPriority, string> AlarmPriorityDictionary
        {
            get
            {
                return _alarmPriorityDictionary ?? (_alarmPriorityDictionary = new Dictionary<AlarmPriority, string>() { 
                            { AlarmPriority.Slight,Resource.Slight},
                            { AlarmPriority.Light,Resource.Light},
                            { AlarmPriority.General,Resource.General},
                            { AlarmPriority.Heavy,Resource.Heavy},
                            { AlarmPriority.Serious,Resource.Serious},
    
                });
            }
            set { _alarmPriorityDictionary = value; }
        }
        /// <summary>
        /// 将AlarmPriority的flags转换为string列表
        /// </summary>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static List<string> AlarmPriorityToStrList(AlarmPriority flags)
        {
            // Keeps every entry whose key shares a bit with flags; for example, Slight | Heavy
            // yields the Slight and Heavy texts, and None yields an empty list.
            return AlarmPriorityDictionary.Where(dic => (dic.Key & flags) > 0).Select(dic => dic.Value).ToList();
        }

        /// <summary>
        /// 将string列表转换为AlarmPriority的flags
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static AlarmPriority AlarmPriorityStrListToEnum(IEnumerable<string> list)
        {
            // Pairs each input string with every dictionary entry, keeps exact, case-sensitive
            // text matches and ORs their keys onto None, so unknown strings add nothing,
            // duplicates change nothing and an empty list gives None.
            return list.SelectMany(str => AlarmPriorityDictionary, (str, dic) => new { str, dic }).Where(a => a.dic.Value == a.str).Select(a => a.dic).Aggregate(AlarmPriority.None, (current, dic) => current | dic.Key);
        }


    }
}
