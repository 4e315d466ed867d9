using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.Report
{
    /// <summary>
    /// A report template: its name and its file, relative to the project's folder.
    /// </summary>
    public class HMIReportPage
    {
        public HMIReportPage()
        {
        }

        public HMIReportPage(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public string Name { get; set; }

        public string Path { get; set; }
    }

    /// <summary>
    /// The report templates of a project.
    /// </summary>
    public class HMIReportPageCollection : List<HMIReportPage>
    {
        public void Add(string name, string path)
        {
            Add(new HMIReportPage(name, path));
        }

        /// <summary>
        /// Removes the templates of that path or name; false when there is none.
        /// </summary>
        public bool Remove(string pathOrName)
        {
            return RemoveAll(p => string.Equals(p.Path, pathOrName, StringComparison.OrdinalIgnoreCase)
                                  || string.Equals(p.Name, pathOrName, StringComparison.OrdinalIgnoreCase)) > 0;
        }

        /// <summary>
        /// The template at that position.
        /// </summary>
        public HMIReportPage GetHMIPage(int index)
        {
            return this[index];
        }
    }

    /// <summary>
    /// The templates the runtime offers.
    /// </summary>
    public class HMIReportRunTimeConfiguration
    {
        public HMIReportPageCollection ReportTemplates { get; set; } = new HMIReportPageCollection();
    }

    /// <summary>
    /// The report settings of a project.
    /// </summary>
    public class HMIReportConfiguration
    {
        public HMIReportRunTimeConfiguration HMIReportRunTimeConfiguration { get; set; } = new HMIReportRunTimeConfiguration();

        [JsonIgnore]
        public string ProjectDirectory { get; internal set; }
    }

    /// <summary>
    /// The reports of a project (004's templates, .stl files under ReportTemplates).
    /// </summary>
    public class ReportApplet : ServerApplet
    {
        public HMIReportConfiguration HmiReportConfiguration { get; set; } = new HMIReportConfiguration();

        protected internal override void OnLoaded()
        {
            HmiReportConfiguration.ProjectDirectory = ProjectContext?.Project.GetProjectDirectory();
        }

        /// <summary>
        /// The templates by name, each with its full path.
        /// </summary>
        public Dictionary<string, string> GetReportTemplates()
        {
            var result = new Dictionary<string, string>();
            string directory = HmiReportConfiguration.ProjectDirectory;
            foreach (var page in HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates)
            {
                // A path kept relative to the project starts with '\' ("\ReportTemplates\Daily.stl").
                bool relative = page.Path.StartsWith("\\") || page.Path.StartsWith("/") || !System.IO.Path.IsPathRooted(page.Path);
                result[page.Name] = string.IsNullOrEmpty(directory) || !relative
                    ? page.Path
                    : System.IO.Path.Combine(directory, page.Path.TrimStart('\\', '/'));
            }
            return result;
        }
    }
}
