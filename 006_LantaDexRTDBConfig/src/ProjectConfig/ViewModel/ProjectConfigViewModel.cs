using System.Collections.Generic;
using System.Linq;
using Delta.Windows.ControlCommon;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.WebApi;
using SCADA.RTDB.Model.WebHMI;

namespace LantaDex.RTDB.Config.ProjectConfig.ViewModel
{
    /// <summary>
    /// The settings of the open project's configuration dialog: the runtime window, the web server, the
    /// web API and the global style; each ExcuteConfirm... puts one page back into the project.
    /// </summary>
    public class ProjectConfigViewModel : NotificationObject
    {
        public ProjectConfigViewModel()
        {
            Project = ProjectManager.CreateInstance().CurrentProject;
            if (Project == null)
            {
                return;
            }
            var setting = Project.ProjectSetting;
            foreach (var option in setting.RunUiOptions ?? new List<string>())
            {
                RunUiOptions[option] = true;
            }
            LoadingImagePath = setting.LoadingImagePath;
            RuntimeImagePath = setting.RuntimeImagePath;
            WebConfigParameter = new WebConfigParameter(setting.WebIP, setting.WebPort, setting.IsSupportWebHttps);
            WebAPIConfigViewModel = new WebAPIConfigViewModel(Project);
            GlobalStyleUIViewModel = new GlobalStyleUIViewModel();
        }

        /// <summary>
        /// The open project; null when none is.
        /// </summary>
        public Project Project { get; }

        /// <summary>
        /// The runtime window's options, by the name of their check box.
        /// </summary>
        public Dictionary<string, bool> RunUiOptions { get; } = new Dictionary<string, bool>();

        public string LoadingImagePath { get; set; }

        public string RuntimeImagePath { get; set; }

        public WebConfigParameter WebConfigParameter { get; }

        public WebAPIConfigViewModel WebAPIConfigViewModel { get; }

        public GlobalStyleUIViewModel GlobalStyleUIViewModel { get; }

        /// <summary>
        /// Puts the runtime window's options into the project's settings.
        /// </summary>
        public void ExcuteConfirmTabItemRunUiPage()
        {
            var setting = Project.ProjectSetting;
            setting.RunUiOptions = RunUiOptions.Where(o => o.Value).Select(o => o.Key).ToList();
            setting.LoadingImagePath = LoadingImagePath ?? string.Empty;
            setting.RuntimeImagePath = RuntimeImagePath ?? string.Empty;
        }

        /// <summary>
        /// Puts the web server's address into the project's settings and whether it starts into the web pages.
        /// </summary>
        public void ExecuteConfirmWebConfig()
        {
            var setting = Project.ProjectSetting;
            setting.WebIP = WebConfigParameter.WebIP;
            setting.WebPort = WebConfigParameter.WebPort;
            setting.IsSupportWebHttps = WebConfigParameter.IsSupportWebHttps;
            var webHmi = Project.ProjectContext.GetServerApplet(typeof(WebHMIApplet)) as WebHMIApplet;
            if (webHmi != null)
            {
                webHmi.WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.IsStartWebServer = WebConfigParameter.IsStartWebServer;
                webHmi.OnSave();
            }
        }

        /// <summary>
        /// Puts the web API's settings into its applet.
        /// </summary>
        public void ExcuteConfirmWebAPIConfig()
        {
            var webApi = Project.ServerApplets["WebAPI"] as WebApiApplet;
            if (webApi == null)
            {
                return;
            }
            var config = webApi.WebApiConfiguration.WebApiAppletConfig;
            config.IsUse = WebAPIConfigViewModel.IsUse;
            config.Ip = WebAPIConfigViewModel.ServerAddress;
            config.Port = WebAPIConfigViewModel.Port;
            config.Formatter = WebAPIConfigViewModel.CurrentSeleted;
            webApi.OnSave();
        }

        /// <summary>
        /// Puts the global style into the project's settings.
        /// </summary>
        public void ExcuteConfigGlobalStyleConfig()
        {
            GlobalStyleUIViewModel.Save(Project.ProjectSetting);
        }
    }

    /// <summary>
    /// The web server of the runtime: its address and whether it starts with the runtime.
    /// </summary>
    public class WebConfigParameter : NotificationObject
    {
        private bool _isStartWebServer;

        public WebConfigParameter(string webIP, int webPort, bool isSupportWebHttps)
        {
            WebIP = webIP;
            WebPort = webPort;
            IsSupportWebHttps = isSupportWebHttps;
        }

        public string WebIP { get; set; }

        public int WebPort { get; set; }

        public bool IsSupportWebHttps { get; set; }

        public bool IsStartWebServer
        {
            get { return _isStartWebServer; }
            set
            {
                _isStartWebServer = value;
                RaisePropertyChanged("IsStartWebServer");
            }
        }

        /// <summary>
        /// Whether the address is usable; tip tells why not.
        /// </summary>
        public bool CheckValid(out string tip)
        {
            tip = null;
            System.Net.IPAddress address;
            if (string.IsNullOrWhiteSpace(WebIP) || !System.Net.IPAddress.TryParse(WebIP, out address))
            {
                tip = "The web server's IP address is not valid.";
                return false;
            }
            if (WebPort <= 0 || WebPort > 65535)
            {
                tip = "The web server's port must be from 1 to 65535.";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Whether the settings can be kept (the address is checked only when the server starts, or always when
        /// checkAlways).
        /// </summary>
        public bool Validate(bool checkAlways)
        {
            string tip;
            return (!checkAlways && !IsStartWebServer) || CheckValid(out tip);
        }
    }

    /// <summary>
    /// The global style of runtime windows (scroll bars).
    /// </summary>
    public class GlobalStyleUIViewModel : NotificationObject
    {
        /// <summary>
        /// Whether a value is wrong (none can be: the page has no free text bound).
        /// </summary>
        public bool HasErrors
        {
            get { return false; }
        }

        /// <summary>
        /// Puts the style into the settings (nothing on the page is bound to them yet).
        /// </summary>
        public void Save(ProjectSetting setting)
        {
        }
    }
}
