using System;
using LantaDex.HMI.Core.HMI.DataInterface;

namespace LantaDex.HMI.Core.Core
{
    /// <summary>
    /// The HMI runtime's hub: the services the client library hands it (<see cref="DataManager"/>,
    /// <see cref="CommonConversion"/>) and the notices the runtime acts on (reconnect window, close).
    /// </summary>
    public class HmiManager
    {
        private static HmiManager _instance;

        private HmiManager()
        {
            DataManager = new DataManager();
        }

        public static HmiManager GetInstance()
        {
            return _instance ?? (_instance = new HmiManager());
        }

        /// <summary>
        /// The client library's applets, as the runtime and its controls reach them.
        /// </summary>
        public DataManager DataManager { get; private set; }

        /// <summary>
        /// Project lookups (paths, variables, tables) for controls such as reports.
        /// </summary>
        public ICommonConversion CommonConversion { get; set; }

        /// <summary>
        /// With <see cref="ReConnectChanged"/>: whether the reconnect window is to be opened (true) or closed.
        /// </summary>
        public bool IsOpenReConnectWindow { get; set; }

        /// <summary>
        /// With <see cref="Closed"/>: whether the runtime process is to be killed rather than closed.
        /// </summary>
        public bool IsProcessKill { get; set; }

        /// <summary>
        /// The connection to the server was lost or came back.
        /// </summary>
        public event EventHandler<ReConnectEventArgs> ReConnectChanged;

        /// <summary>
        /// The runtime is to close.
        /// </summary>
        public event EventHandler<ClosedEventArgs> Closed;

        public void FireReConnectChanged()
        {
            ReConnectChanged?.Invoke(this, new ReConnectEventArgs { IsOpenWindow = IsOpenReConnectWindow });
        }

        public void FireClosed()
        {
            Closed?.Invoke(this, new ClosedEventArgs { IsProcessKill = IsProcessKill });
        }
    }
}
