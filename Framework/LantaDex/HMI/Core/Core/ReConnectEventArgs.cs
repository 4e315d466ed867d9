using System;

namespace LantaDex.HMI.Core.Core
{
    /// <summary>
    /// The connection to the server was lost (open the reconnect window) or came back (close it).
    /// </summary>
    public class ReConnectEventArgs : EventArgs
    {
        public bool IsOpenWindow { get; set; }
    }
}
