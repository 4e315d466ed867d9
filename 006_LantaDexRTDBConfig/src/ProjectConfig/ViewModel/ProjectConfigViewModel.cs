using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using Delta.Windows.ControlCommon;
using DIAView.Common.GlobalStyleParameters;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HMI;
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
            GlobalStyleUIViewModel = new GlobalStyleUIViewModel(Project.ServerApplets["HMI"] as HMIApplet);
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
        /// Puts the global style into the HMI applet.
        /// </summary>
        public void ExcuteConfigGlobalStyleConfig()
        {
            GlobalStyleUIViewModel.Save();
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
    /// The global style of runtime windows (keyboard, mouse, scroll bars, calendar size), kept by the HMI applet.
    /// </summary>
    public class GlobalStyleUIViewModel : NotificationObject
    {
        private readonly HMIApplet _hmiApplet;

        /// <summary>
        /// The styles the applet keeps; none when the project has no HMI applet.
        /// </summary>
        public GlobalStyleUIViewModel(HMIApplet hmiApplet)
        {
            _hmiApplet = hmiApplet;
            if (hmiApplet == null)
            {
                return;
            }
            var config = hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement;
            KeyboardSize = config.KeyboardSize;
            KeyboardStyle = config.KeyboardStyle;
            MouseStyle = config.MouseStyle;
            ScrollBarBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.ScrollBarBackground));
            ScrollBarThumbBackground = new SolidColorBrush((Color)ColorConverter.ConvertFromString(config.ScrollBarThumbBackground));
            ScrollBarWidth = config.ScrollBarWidth;
            ScrollBarThumbMinValue = config.ScrollBarThumbMinValue.ToString();
            CalendarTimeSize = config.CalendarTimeSize;
        }

        public string[] KeyboardSizes { get; } = Enum.GetNames(typeof(SCADA.HMI.Windows.HMIActions.Helpers.Sizeofwindow));

        public string[] KeyboardStyles { get; } = { "Default", "System" };

        public string[] MouseStyles { get; } = { "Default", "Hidden" };

        public int[] ScrollBarWidths { get; } = { 17, 20, 25, 30, 40 };

        public Array CalendarTimeSizes { get; } = Enum.GetValues(typeof(HMICalendarTimeSizeType));

        public string KeyboardSize { get; set; }

        public string KeyboardStyle { get; set; }

        public string MouseStyle { get; set; }

        public Brush ScrollBarBackground { get; set; }

        public Brush ScrollBarThumbBackground { get; set; }

        public int ScrollBarWidth { get; set; }

        /// <summary>
        /// The thumb's smallest length as typed.
        /// </summary>
        public string ScrollBarThumbMinValue { get; set; }

        public HMICalendarTimeSizeType CalendarTimeSize { get; set; }

        /// <summary>
        /// Whether a value is wrong: the thumb's smallest length is not a number of 0 or more.
        /// </summary>
        public bool HasErrors
        {
            get
            {
                double value;
                return _hmiApplet != null && (!double.TryParse(ScrollBarThumbMinValue, out value) || value < 0);
            }
        }

        /// <summary>
        /// Puts the styles into the HMI applet, writes it and applies the calendar size to the designer.
        /// </summary>
        public void Save()
        {
            if (_hmiApplet == null)
            {
                return;
            }
            var config = _hmiApplet.HmiAppletConfiguration.HMIAppletConfigurationElement;
            config.KeyboardSize = KeyboardSize;
            config.KeyboardStyle = KeyboardStyle;
            config.MouseStyle = MouseStyle;
            config.ScrollBarBackground = ColorText(ScrollBarBackground, config.ScrollBarBackground);
            config.ScrollBarThumbBackground = ColorText(ScrollBarThumbBackground, config.ScrollBarThumbBackground);
            config.ScrollBarWidth = ScrollBarWidth;
            config.ScrollBarThumbMinValue = double.Parse(ScrollBarThumbMinValue);
            config.CalendarTimeSize = CalendarTimeSize;
            _hmiApplet.OnSave();
            _hmiApplet.InitGlobalStyle();
        }

        private static string ColorText(Brush brush, string oldText)
        {
            var solid = brush as SolidColorBrush;
            return solid == null ? oldText : solid.Color.ToString();
        }
    }
}
