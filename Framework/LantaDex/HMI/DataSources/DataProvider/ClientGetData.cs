using DIAView.Common.Helpers;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.DataSources.Applet;

namespace LantaDex.HMI.DataSources.DataProvider
{
    /// <summary>
    /// The HMI client's live data for report exports: the project folder from the runtime's
    /// lookups, the variables through the applet service.
    /// </summary>
    public class ClientGetData : IGetData
    {
        public string ProjectDirectory
        {
            get { return HmiManager.GetInstance().CommonConversion?.GetProjectPath(); }
        }

        public object GetVariableValue(string path)
        {
            return ServiceFactory.GetServiceFactory().GetAppletService().GetCurrentData(path);
        }

        public void SetVariableValue(string path, object value)
        {
            ServiceFactory.GetServiceFactory().GetAppletService().SetValue(path, value);
        }
    }
}
