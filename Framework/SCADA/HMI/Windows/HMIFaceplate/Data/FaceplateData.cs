using System.Collections.Generic;
using System.IO;
using DIAView.Common.Interface;
using Newtonsoft.Json;

namespace SCADA.HMI.Windows.HMIFaceplate.Data
{
    /// <summary>
    /// The tree of the project's panel templates (folders and templates), kept in
    /// &lt;project&gt;\FaceplateTemplates\FaceplateData.json.
    /// </summary>
    public class FaceplateData
    {
        /// <summary>
        /// The folder of the templates, relative to the project.
        /// </summary>
        public const string SaveDirectory = "FaceplateTemplates";

        private const string FileName = "FaceplateData.json";

        /// <summary>
        /// The root folder.
        /// </summary>
        public FaceplateConfig Root { get; set; }

        private static string GetFilePath()
        {
            var project = DIAView.Common.Project.ProjectConfigManager.GetInstance<IProject>();
            return project == null ? null : Path.Combine(project.GetProjectDirectory(), SaveDirectory, FileName);
        }

        /// <summary>
        /// The tree of the open project; null when it has none yet.
        /// </summary>
        public static FaceplateData TryGet()
        {
            string path = GetFilePath();
            if (path == null || !File.Exists(path))
            {
                return null;
            }
            return JsonConvert.DeserializeObject<FaceplateData>(File.ReadAllText(path));
        }

        /// <summary>
        /// Writes the tree of the open project.
        /// </summary>
        public static void Save(FaceplateData data)
        {
            string path = GetFilePath();
            if (path == null)
            {
                return;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented));
        }
    }

    /// <summary>
    /// A folder or a template of the tree: its id and its path relative to the project (a
    /// template's ends with the template extension).
    /// </summary>
    public class FaceplateConfig
    {
        public string Id { get; set; }

        public string RelativePath { get; set; }

        /// <summary>
        /// The folder's or template's name (the last part of its path).
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get { return Path.GetFileNameWithoutExtension(RelativePath ?? string.Empty); }
        }

        public List<FaceplateConfig> Children { get; set; } = new List<FaceplateConfig>();

        /// <summary>
        /// Whether this is a folder.
        /// </summary>
        public bool IsDir()
        {
            return RelativePath == null || !RelativePath.EndsWith(HMIFaceplateManager.FaceplateExtension, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
