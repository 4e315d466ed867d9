/*
 * Converts between alarm-record status flags and their localized texts. A cached list gives the
 * texts for a picker, and a cached dictionary pairs Enter, Confirm and Leave with the Alarm,
 * Response and Recovery texts. Both conversions use only the dictionary, and neither cached member
 * has a setter, so both stay fixed after the first read.
 */
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.Alarm;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;


namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel
{
    static class RecordStatusModel
    {
        /// <summary>
        /// 报警状态字符串列表
        /// </summary>
        private static List<string> _recordStatusItem;



        public static List<string> RecordStatusItem
        {
            get
            {
                return _recordStatusItem ?? (_recordStatusItem = new List<string>()
                {
                    Resource.Alarm, Resource.Response, Resource.Recovery
                });
            }
        }

        private static Dictionary<AlarmStatusFlags, string> _alarmStatusDictionary;

        /// <summary>
        /// 报警状态字符串和枚举字符串的映射
        /// </summary>
        public static Dictionary<AlarmStatusFlags, string> AlarmStatusDictionary
        {
            get
            {
                return _alarmStatusDictionary ?? (_alarmStatusDictionary = new Dictionary<AlarmStatusFlags, string>()
                {
                    {AlarmStatusFlags.Enter       , Resource.Alarm},
                    {AlarmStatusFlags.Confirm      , Resource.Response},
                    {AlarmStatusFlags.Leave     , Resource.Recovery}
                });
            }
        }

        /// <summary>
        /// 将AlarmStatus的flags转换为string列表
        /// </summary>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static List<string> AlarmStatusToStrList(AlarmStatusFlags flags)
        {
            // Includes each status whose key overlaps flags; for example, Enter | Leave gives the
            // Alarm and Recovery texts.
            return
                AlarmStatusDictionary.Where(dic => (dic.Key & flags) > 0).Select(dic => dic.Value).ToList();
        }

        /// <summary>
        /// 将string列表转换为AlarmStatus的flags
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static AlarmStatusFlags AlarmStrListToEnum(IEnumerable<string> list)
        {
            // Matches each string exactly against every entry and ORs the matching keys onto None,
            // so unmatched strings are skipped and an empty list gives None.
            return list.SelectMany(str => AlarmStatusDictionary, (str, dic) => new { str, dic }).
                Where(a => a.dic.Value == a.str).
                Select(a => a.dic).Aggregate(AlarmStatusFlags.None, (current, dic) => current | dic.Key
            );
        }

    }
}
