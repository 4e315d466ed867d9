using System;
using System.Data;

namespace DIAView.Common.DataMember
{
    /// <summary>
    /// Alarm rows that changed the same way ("Add", "Replace" or "Remove").
    /// </summary>
    [Serializable]
    public class AlarmDataTable
    {
        public DataTable Data { get; set; }

        public string EventName { get; set; }
    }
}
