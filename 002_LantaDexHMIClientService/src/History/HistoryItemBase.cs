/*
 * Base type that gives every history record the time it was triggered.
 */
using System;

namespace LantaDex.HMI.ClientService.History
{
    public class HistoryItemBase
    {
        public DateTime TriggerTime { get; set; }
    }
}
