/*
 * Holds the option data for the alarm-handling configuration views: the alarm-type texts with
 * their flag mapping, the SMS send-mode encoding names, and the choices offered for serial-port
 * settings. The type list feeds a picker, while the flag conversions go only through the
 * dictionary, so a text converts back only if the dictionary holds it. The dictionaries and the
 * type list are built on first read and then cached. The serial option lists are public fields
 * filled when the type initializes, and any caller can change them.
 */
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.AlarmHandle;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;


namespace LantaDex.RTDB.Config.AlarmHandle.ViewModel
{
    static class AlarmTypeString
    {
        /// <summary>
        /// 报警类型字符串列表
        /// </summary>
        private static List<string> _alarmTypeItem;
        public static List<string> AlarmTypeItem
        {
            get
            {
                // The order here sets only the display order; the conversions ignore this list and
                // use the dictionary.
                return _alarmTypeItem ?? (_alarmTypeItem = new List<string>(){
                      Resource.LowLow, Resource.Low,         Resource.High,
                            Resource.HighHigh,        Resource.LargeDeviation, Resource.SmallDeviation,Resource.Rate,Resource.Alarm_Expression,
                    
                            Resource. Open1,Resource. Close1,Resource. Displacement
                 });

            }
            set { _alarmTypeItem = value; }
        }

        private static Dictionary<AlarmTypeFlags, string> _alarmTypeDictionary;
        /// <summary>
        /// 报警类型字符串和枚举字符串的映射
        /// </summary>
        public static Dictionary<AlarmTypeFlags, string> AlarmTypeDictionary
        {
            get
            {
                // There is no setter, so this mapping is fixed after its first read; each flag may
                // appear only once as a key, or the first access throws ArgumentException.
                return _alarmTypeDictionary ?? (_alarmTypeDictionary = new Dictionary<AlarmTypeFlags, string>(){
                    
                    {AlarmTypeFlags.LowAlarm,     Resource.Low},
                        {AlarmTypeFlags.LowLowAlarm,     Resource.LowLow},
                        {AlarmTypeFlags.HighAlarm,         Resource.High},
                        {AlarmTypeFlags.HighHighAlarm,     Resource.HighHigh},
                        {AlarmTypeFlags.LargeDeviationAlarm, Resource.SmallDeviation},//枚举中SmallDeviation和LargeDeviation的因为已经发布项目,修改数值后兼容性问题
                        {AlarmTypeFlags.SmallDeviationAlarm, Resource.LargeDeviation},
                        {AlarmTypeFlags.RateAlarm,     Resource.Rate},
                        {AlarmTypeFlags.DateOrderAlarm,          Resource.Open1},
                        {AlarmTypeFlags.NumberOrderAlarm,     Resource.Close1},
                        {AlarmTypeFlags.DislocationAlarm,    Resource.Displacement},
                       {AlarmTypeFlags.FalseAlarm,Resource.Alarm_Expression},
                    });
            }
        }

        /// <summary>
        /// 将AlarmType的flags转换为string列表
        /// </summary>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static List<string> AlarmTypeToStrList(AlarmTypeFlags flags)
        {
            // Selects the entries whose key overlaps flags; for example, HighAlarm | RateAlarm
            // gives the High and Rate texts.
            return AlarmTypeDictionary.Where(dic => (dic.Key & flags) > 0).Select(dic => dic.Value).ToList();
        }

        /// <summary>
        /// 将string列表转换为AlarmType的flags
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static AlarmTypeFlags AlarmStrListToEnum(IEnumerable<string> list)
        {
            // Cross-joins each string with every entry, keeps exact matches and ORs their keys,
            // starting from None; because of the pairing above, the SmallDeviation text turns back
            // into LargeDeviationAlarm, so a round trip returns the flag it started with.
            return list.SelectMany(str => AlarmTypeDictionary, (str, dic) => new { str, dic }).Where(a => a.dic.Value == a.str).Select(a => a.dic).Aggregate(AlarmTypeFlags.None, (current, dic) => current | dic.Key);
        }

        private static Dictionary<SendMode, string> _sendModeDictionary;
        /// <summary>
        /// 短信发送模式和编码字符串的映射
        /// </summary>
        public static Dictionary<SendMode, string> SendModeDictionary
        {
            get
            {
                // Maps each SMS send mode to the name of a PDU encoding, given as a plain string;
                // using the indexer with a mode that has no entry here throws
                // KeyNotFoundException.
                return _sendModeDictionary ?? (_sendModeDictionary = new Dictionary<SendMode, string>(){
                    {SendMode.Auto, "AutoPDU"},
                    {SendMode.Chinese, "UCS_2PDU"},
                    {SendMode.English, "Default7BitPDU"},
                    });
            }
            set { _sendModeDictionary = value; }
        }

        /// <summary>
        /// Baud rates are kept as strings for display, so a numeric rate has to be parsed from the
        /// selected item.
        /// </summary>
        public static List<string> BaudRateItems = new List<string>(){
            "75","110","134","150","300","600","1200","1800","2400","4800","7200","9600","14400","19200","38400","57600","115200","128000"
               };
        /// <summary>
        /// Only COM1 to COM5 are offered, as a fixed list that is not read from the ports present
        /// on the machine.
        /// </summary>
        public static List<string> PortItems = new List<string>(){
             "COM1","COM2","COM3","COM4","COM5"
            };
        /// <summary>
        /// Parity, Handshake and StopBits are held as System.IO.Ports enum values rather than
        /// strings, so a selection can be assigned to a SerialPort setting directly.
        /// </summary>
        public static List<Parity> OddEvenTypeItems = new List<Parity>(){
                Parity.Even,
                Parity.Mark,
                Parity.None,
                Parity.Odd,
                Parity.Space,
            };
        public static List<Handshake> HandshakeType = new List<Handshake>(){
            Handshake.None,
                Handshake.RequestToSend,
                Handshake.RequestToSendXOnXOff,
                Handshake.XOnXOff
        };
        /// <summary>
        /// Data bits are offered only as the strings 6, 7 and 8.
        /// </summary>
        public static List<string> DataBitItems = new List<string>(){
             "6","7","8"
            };
        public static List<StopBits> StopBitItems = new List<StopBits>(){
            StopBits.One,
                            StopBits.OnePointFive,
                            StopBits.Two
        };
    }
}
