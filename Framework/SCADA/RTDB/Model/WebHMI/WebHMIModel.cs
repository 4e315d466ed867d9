using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.WebHMI
{
    /// <summary>
    /// A window of the web HMI: its name and its file, relative to the project's WebGraphicPages folder.
    /// </summary>
    public class WebHMIPage
    {
        public WebHMIPage()
        {
        }

        public WebHMIPage(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; set; }

        public string Path { get; set; }
    }

    public class WebHMIPageCollection : List<WebHMIPage>
    {
        public void Add(string name, string path)
        {
            Add(new WebHMIPage(name, path));
        }

        /// <summary>
        /// Removes the windows of that path or name (callers give either); false when there is none.
        /// </summary>
        public bool Remove(string pathOrName)
        {
            return RemoveAll(p => string.Equals(p.Path, pathOrName, StringComparison.OrdinalIgnoreCase)
                                  || string.Equals(p.Name, pathOrName, StringComparison.OrdinalIgnoreCase)) > 0;
        }

        /// <summary>
        /// Inserts a window at that position.
        /// </summary>
        public void Insert(int index, string name, string path)
        {
            Insert(index, new WebHMIPage(name, path));
        }

        /// <summary>
        /// The window at that position.
        /// </summary>
        public WebHMIPage GetHMIPage(int index)
        {
            return this[index];
        }

        /// <summary>
        /// The window of that name; null when there is none.
        /// </summary>
        public WebHMIPage GetHMIPage(string name)
        {
            return Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class WebHMIAppletConfigurationElement
    {
        public WebHMIPageCollection GraphicPages { get; set; } = new WebHMIPageCollection();

        public WebHMIPageCollection StartPages { get; set; } = new WebHMIPageCollection();

        /// <summary>
        /// The runtime serves the web HMI.
        /// </summary>
        public bool IsStartWebServer { get; set; }
    }

    public class WebHMIAppletConfiguration
    {
        public WebHMIAppletConfigurationElement WebHMIAppletConfigurationElement { get; set; } = new WebHMIAppletConfigurationElement();

        [JsonIgnore]
        public string ProjectDirectory { get; internal set; }
    }

    /// <summary>
    /// The web HMI of a project.
    /// </summary>
    public class WebHMIApplet : ServerApplet
    {
        public WebHMIAppletConfiguration WebHmiAppletConfiguration { get; set; } = new WebHMIAppletConfiguration();

        protected internal override void OnLoaded()
        {
            WebHmiAppletConfiguration.ProjectDirectory = ProjectContext?.Project.GetProjectDirectory();
        }

        /// <summary>
        /// The web pages and the start pages.
        /// </summary>
        [JsonIgnore]
        public WebHMIAppletConfigurationElement GetWebHmiAppletConfiguration
        {
            get { return WebHmiAppletConfiguration.WebHMIAppletConfigurationElement; }
        }

        /// <summary>
        /// The web pages by name, each with its full path.
        /// </summary>
        public Dictionary<string, string> GetWebGraphicPages()
        {
            return ToDictionary(WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.GraphicPages);
        }

        /// <summary>
        /// The start pages by name, each with its full path.
        /// </summary>
        public Dictionary<string, string> GetStartPages()
        {
            return ToDictionary(WebHmiAppletConfiguration.WebHMIAppletConfigurationElement.StartPages);
        }

        private Dictionary<string, string> ToDictionary(WebHMIPageCollection pages)
        {
            var result = new Dictionary<string, string>();
            var directory = WebHmiAppletConfiguration.ProjectDirectory;
            foreach (var page in pages)
            {
                result[page.Name] = string.IsNullOrEmpty(directory) || System.IO.Path.IsPathRooted(page.Path)
                    ? page.Path
                    : System.IO.Path.Combine(directory, page.Path);
            }
            return result;
        }
    }
}
