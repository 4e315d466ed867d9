/*
 * Data record for one system event kept in history: who acted, the event type code, whether it
 * succeeded, the project and the operation source.
 */
using LantaDex.HMI.ClientService.History;

namespace LantaDex.HMI.ClientService.SystemVariable
{
    public class SystemEvent : HistoryItemBase
    {
        public int Id { get; set; }
        public string UserName { get; set; }
        public int EventType { get; set; }
        public bool IsSuccessed { get; set; }
        public string ProjectId { get; set; }
        public string OperationSource { get; set; }
    }
}
