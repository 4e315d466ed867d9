using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Remoting.OpcUa;

namespace SCADA.RTDB.Model.Remoting
{
    /// <summary>
    /// The services the runtime offers other programs (OPC UA).
    /// </summary>
    public class RemotingServerApplet : ServerApplet
    {
        public UAConfiguration UAConfiguration { get; set; } = new UAConfiguration();
    }
}
