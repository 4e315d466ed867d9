using System;
using DIAView.Common.Project;

namespace LantaDex.HMI.ClientService.Alarm
{
    /// <summary>
    /// A message about an alarm (see <see cref="AlarmBase.NotifyMessage"/>).
    /// </summary>
    public class MessageEventArgs : EventArgs
    {
        public Message Message { get; set; }
    }
}
