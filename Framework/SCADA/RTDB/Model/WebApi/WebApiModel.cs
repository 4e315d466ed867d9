using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.WebApi
{
    /// <summary>
    /// The WebAPI service of the runtime: whether it runs, where, and its data format.
    /// </summary>
    public class WebApiAppletConfig
    {
        public bool IsUse { get; set; }

        public string Ip { get; set; } = "127.0.0.1";

        public int Port { get; set; } = 8081;

        /// <summary>
        /// "Json" or "Xml".
        /// </summary>
        public string Formatter { get; set; } = "Json";
    }

    public class WebApiConfiguration
    {
        public WebApiAppletConfig WebApiAppletConfig { get; set; } = new WebApiAppletConfig();
    }

    public class WebApiApplet : ServerApplet
    {
        public WebApiConfiguration WebApiConfiguration { get; set; } = new WebApiConfiguration();
    }
}
