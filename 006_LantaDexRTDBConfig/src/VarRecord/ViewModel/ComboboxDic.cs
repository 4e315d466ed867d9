/*
 * Builds lookup tables for combo boxes, each mapping an enum member's name as a string to its
 * localized display text, and converts between the two. The tables for time base, storage mode and
 * data type are created on first read and reused after that. GetKey turns a chosen display text
 * back into its key. GetFormaTime uses a time-base key to cut a DateTime down to the start of its
 * minute, hour or day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DIAView.Common;
using LantaDex.RTDB.Config.Resources;
using LantaDex.RTDB.HDA.Timer;

namespace LantaDex.RTDB.Config.VarRecord.ViewModel
{
    public class ComboboxDic
    {
        /// <summary>
        /// Each cache stays null until its property is first read. The property then fills it and
        /// keeps returning the same dictionary instance.
        /// </summary>
        private static Dictionary<string, string> _timeBaseMode;
        private static Dictionary<string, string> _storageModeDic;
        private static Dictionary<string, string> _dataTypeDic;

        public static Dictionary<string, string> TimeBaseMode
        {
            get
            {
                // Convert.ToString on an enum gives the member name, so the keys are strings such
                // as "Min" and "Day". Every caller must compare against the same names.
                return _timeBaseMode ?? (_timeBaseMode = new Dictionary<string, string>
                {
                    {Convert.ToString(TimeBase.Sec), Resource.Second1},
                    {Convert.ToString(TimeBase.Min), Resource.Minute},
                    {Convert.ToString(TimeBase.Hour), Resource.Hour},
                    {Convert.ToString(TimeBase.Day), Resource.Day}
                });
            }
        }

        public static Dictionary<string, string> StorageModeDic
        {
            get
            {
                return _storageModeDic ?? (_storageModeDic = new Dictionary<string, string>
                {
                    {Convert.ToString(DIAView.Common.DataMember.StorageMode.Change), Resource.Changed},
                    {Convert.ToString(DIAView.Common.DataMember.StorageMode.CyclicTime), Resource.Periodicity}
                });
            }
        }

        /// <summary>
        /// This is the name of CyclicTime, which is one of the two keys in StorageModeDic.
        /// </summary>
        public static string DefaultStorageModeKey
        {
            get { return Convert.ToString(DIAView.Common.DataMember.StorageMode.CyclicTime); }
        }

        public static Dictionary<string, string> DataTypeDic
        {
            get
            {
                return _dataTypeDic ??
                       (_dataTypeDic = new Dictionary<string, string>
                       {
                           {Convert.ToString(DIAView.Common.DataMember.DataType.Actual), Resource.ActualValue},
                           {Convert.ToString(DIAView.Common.DataMember.DataType.Sum), Resource.Sum},
                           {Convert.ToString(DIAView.Common.DataMember.DataType.Average), Resource.Average},
                           {Convert.ToString(DIAView.Common.DataMember.DataType.Min), Resource.MinValue},
                           {Convert.ToString(DIAView.Common.DataMember.DataType.Max), Resource.MaxValue},
                           {Convert.ToString(DIAView.Common.DataMember.DataType.Delta), Resource.Delta}
                       });
            }
        }

        public static string GetKey(Dictionary<string, string> dic, string value)
        {
            // The first entry whose display text equals value wins. If nothing matches,
            // FirstOrDefault returns a default pair, so the result is null.
            return dic.FirstOrDefault(s => s.Value == value).Key;
        }

        public static string GetTimeFormat(object timeBase)
        {
            // timeBase is not read, so every time base gets this same pattern.
            var timeFormat = "yyyy-MM-dd HH:mm:ss";
            return timeFormat;
        }

        /// <summary>
        /// 格式化时间
        /// </summary>
        public static DateTime GetFormaTime(DateTime value, string key)
        {
            DateTime time;
            // Truncation example: 10:37:52.500 with key "Hour" becomes 10:00:00. The new DateTime
            // drops the milliseconds and has Kind Unspecified.
            if (key == Convert.ToString(TimeBase.Min))
            {
                time = new DateTime(value.Year, value.Month, value.Day, value.Hour, value.Minute, 0);
            }
            else if (key == Convert.ToString(TimeBase.Hour))
            {
                time = new DateTime(value.Year, value.Month, value.Day, value.Hour, 0, 0);
            }
            else if (key == Convert.ToString(TimeBase.Day))
            {
                time = new DateTime(value.Year, value.Month, value.Day, 0, 0, 0);
            }
            else
            {
                // Keys "Sec", null and any other unknown key return value unchanged, with its
                // milliseconds and Kind kept.
                time = value;
            }
            return time;
        }
    }
}
