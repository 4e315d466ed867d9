using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Remoting;
using UAConfigurationModel = SCADA.RTDB.Model.Remoting.OpcUa.UAConfiguration;

namespace LantaDex.RTDB.Config.Remoting.OPCUA.ViewModel
{
    /// <summary>
    /// The OPC UA server settings of a project (kept by its remoting applet).
    /// </summary>
    public class UAConfiguration
    {
        private readonly RemotingServerApplet _applet;

        public UAConfiguration(Project project)
        {
            _applet = project?.ServerApplets["RemotingServer"] as RemotingServerApplet
                      ?? project?.AddApplet("RemotingServer", "", false, false, false) as RemotingServerApplet;
            Model = _applet == null ? new UAConfigurationModel() : _applet.UAConfiguration;
        }

        /// <summary>
        /// The settings.
        /// </summary>
        public UAConfigurationModel Model { get; }

        /// <summary>
        /// Writes the settings to the project's files.
        /// </summary>
        public void Save()
        {
            _applet?.OnSave();
        }
    }
}
