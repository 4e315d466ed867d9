using System.Collections.Generic;

namespace SCADA.RTDB.Model.WebHMI
{
    /// <summary>
    /// The web HMI's project file, WebGraphicPages\Project.json, which the web runtime reads: the
    /// project, its pages, the pages opened at start and where the web server listens.
    /// </summary>
    public class WebProjectJson
    {
        public string ProjectId { get; set; }

        public string ProjectName { get; set; }

        public string Creator { get; set; }

        public string CreateTime { get; set; }

        public string UpdateTime { get; set; }

        public List<WebGraphicPages> GraphicPages { get; set; } = new List<WebGraphicPages>();

        /// <summary>
        /// The names of the pages opened at start.
        /// </summary>
        public List<string> StartPages { get; set; } = new List<string>();

        public bool IsStartWebServer { get; set; }

        public bool IsSupportWebHttps { get; set; }

        public string WebIP { get; set; }

        public int WebPort { get; set; }
    }

    /// <summary>
    /// A page of Project.json: its name and file, relative to WebGraphicPages.
    /// </summary>
    public class WebGraphicPages
    {
        public WebGraphicPages()
        {
        }

        public WebGraphicPages(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; set; }

        public string Path { get; set; }
    }
}
