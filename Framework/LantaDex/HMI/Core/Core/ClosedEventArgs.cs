using System;

namespace LantaDex.HMI.Core.Core
{
    /// <summary>
    /// The runtime is to close; <see cref="IsProcessKill"/> when its process is to be killed.
    /// </summary>
    public class ClosedEventArgs : EventArgs
    {
        public bool IsProcessKill { get; set; }
    }
}
