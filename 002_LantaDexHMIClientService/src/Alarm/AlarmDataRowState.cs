/*
 * Carries one alarm DataRow together with its change event name and a list of the client ids that
 * have read it.
 */
using System.Collections.Generic;
using System.Data;

namespace LantaDex.HMI.ClientService.Alarm
{
    public class AlarmDataRowState
    {
        public AlarmDataRowState()
        {
            this.TakeIDs = new List<object>();
        }
        /// <summary>
        /// Add,Replace,Remove
        /// </summary>
        public string EventName { get; set; }

        public DataRow Data { get; set; }

        /// <summary>
        /// 记录哪些客户端把我读走啦。
        /// </summary>
        public List<object> TakeIDs { get; set; }

    }
}
