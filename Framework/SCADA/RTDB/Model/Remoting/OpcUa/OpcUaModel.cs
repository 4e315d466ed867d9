using System.Collections.Generic;

namespace SCADA.RTDB.Model.Remoting.OpcUa
{
    /// <summary>
    /// What OPC UA clients may do with the variables under a path.
    /// </summary>
    public class TagPermission
    {
        /// <summary>
        /// A variable or group path.
        /// </summary>
        public string Path { get; set; }

        public bool CanRead { get; set; } = true;

        public bool CanWrite { get; set; }
    }

    /// <summary>
    /// The OPC UA server of the runtime.
    /// </summary>
    public class UAConfiguration
    {
        public bool IsEnable { get; set; }

        public int Port { get; set; } = 4840;

        public bool AllowAnonymous { get; set; } = true;

        public string UserName { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public string SecurityPolicy { get; set; } = "None";

        public List<TagPermission> TagPermissions { get; set; } = new List<TagPermission>();
    }
}
