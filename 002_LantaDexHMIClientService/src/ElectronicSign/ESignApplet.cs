using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.ProjectServiceReference;

namespace LantaDex.HMI.ClientService.ElectronicSign
{
    /// <summary>
    /// The electronic signature service of the client: holds the project's signature settings while the
    /// project runs.
    /// </summary>
    public class ESignApplet : IServiceApplet
    {
        /// <summary>
        /// The project's signature settings, read from the server at start; null when it sent none.
        /// </summary>
        public HmiSignConfig Config { get; private set; }

        public void Start()
        {
            Config = Service.ProjectService.GetInstance().RPCInvoke(CommandName.ESignCmd.ToString(), "GetESignConfig") as HmiSignConfig;
        }

        public void Stop()
        {
            Config = null;
        }
    }
}
