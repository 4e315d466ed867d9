using System;
using System.IO;
using System.Linq;
using DIAView.Common.Interface;
using SCADA.HMI.Windows.HMIFaceplate.Data;

namespace SCADA.HMI.Windows.HMIFaceplate
{
    /// <summary>
    /// The panel templates of the open project: where they are kept, reading and saving them by id,
    /// and the notice to the windows that a template changed.
    /// </summary>
    public class HMIFaceplateManager
    {
        /// <summary>
        /// The extension of a template file.
        /// </summary>
        public const string FaceplateExtension = ".fpt";

        /// <summary>
        /// The extension of an exported template.
        /// </summary>
        public const string FaceplateExportExtension = ".fptExport";

        /// <summary>
        /// The folder of the templates, relative to the project.
        /// </summary>
        public const string SaveDirectory = FaceplateData.SaveDirectory;

        private static readonly HMIFaceplateManager instance = new HMIFaceplateManager();

        public static HMIFaceplateManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Raised when a template was saved or deleted.
        /// </summary>
        public event EventHandler<UpdateTemplateEventArgs> UpdateTemplate;

        /// <summary>
        /// The file of the template of that id; null when the project lists none.
        /// </summary>
        public string GetTemplatePath(string id)
        {
            var data = FaceplateData.TryGet();
            var config = data == null ? null : Find(data.Root, id);
            var project = DIAView.Common.Project.ProjectConfigManager.GetInstance<IProject>();
            if (config == null || project == null)
            {
                return null;
            }
            return Path.Combine(project.GetProjectDirectory(), config.RelativePath);
        }

        /// <summary>
        /// Reads the template of that id; null when there is none.
        /// </summary>
        public HMIFaceplateTemplate GetTemplate(string id)
        {
            string path = GetTemplatePath(id);
            if (path == null || !File.Exists(path))
            {
                return null;
            }
            using (var stream = File.OpenRead(path))
            {
                return System.Windows.Markup.XamlReader.Load(stream) as HMIFaceplateTemplate;
            }
        }

        /// <summary>
        /// Writes the template to its file; unless silent, the windows are told it changed.
        /// </summary>
        public void SaveFaceplate(HMIFaceplateTemplate faceplate, bool silent)
        {
            string path = GetTemplatePath(faceplate.Id);
            if (path == null)
            {
                return;
            }
            File.WriteAllText(path, System.Windows.Markup.XamlWriter.Save(faceplate), System.Text.Encoding.UTF8);
            if (!silent)
            {
                OnUpdateTemplate(faceplate.Id);
            }
        }

        /// <summary>
        /// Tells the windows the template of that id is gone.
        /// </summary>
        public void DeleteTemplate(string id)
        {
            OnUpdateTemplate(id);
        }

        /// <summary>
        /// Tells the windows the template of that id changed.
        /// </summary>
        public void OnUpdateTemplate(string id)
        {
            var handler = UpdateTemplate;
            if (handler != null)
            {
                handler(this, new UpdateTemplateEventArgs(id));
            }
        }

        private static FaceplateConfig Find(FaceplateConfig config, string id)
        {
            if (config == null)
            {
                return null;
            }
            if (config.Id == id)
            {
                return config;
            }
            return config.Children.Select(child => Find(child, id)).FirstOrDefault(found => found != null);
        }
    }

    /// <summary>
    /// Which template changed.
    /// </summary>
    public class UpdateTemplateEventArgs : EventArgs
    {
        public UpdateTemplateEventArgs(string faceplateId)
        {
            FaceplateId = faceplateId;
        }

        public string FaceplateId { get; private set; }
    }
}
