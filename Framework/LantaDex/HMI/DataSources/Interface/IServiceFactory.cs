namespace LantaDex.HMI.DataSources.Interface
{
    /// <summary>
    /// Hands out the runtime's data services.
    /// </summary>
    public interface IServiceFactory
    {
        /// <summary>The service reports query history, alarms and live values through.</summary>
        IAppletService GetAppletService();
    }
}
