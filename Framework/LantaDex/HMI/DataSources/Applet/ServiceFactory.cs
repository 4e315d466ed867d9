using LantaDex.HMI.DataSources.Interface;

namespace LantaDex.HMI.DataSources.Applet
{
    /// <summary>
    /// The runtime's one service factory; its applet service reads through the applets the runtime
    /// handed to HmiManager.
    /// </summary>
    public class ServiceFactory : IServiceFactory
    {
        private static ServiceFactory _instance;
        private IAppletService _appletService;

        private ServiceFactory()
        {
        }

        /// <summary>
        /// The factory, created on first use.
        /// </summary>
        public static ServiceFactory GetServiceFactory()
        {
            return _instance ?? (_instance = new ServiceFactory());
        }

        /// <summary>
        /// The applet service, created on first use and then shared.
        /// </summary>
        public IAppletService GetAppletService()
        {
            return _appletService ?? (_appletService = new AppletService());
        }
    }
}
