using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using DIAView.Common.Interface;
using SCADA.HMI.Windows.HMIFaceplate.Data;

namespace LantaDex.HMI.ExtendPropertyEditor.ViewModel.Faceplate
{
    /// <summary>
    /// A panel template that may be exported.
    /// </summary>
    public class ExportFaceplateFile
    {
        public string Name { get; set; }

        public string FilePath { get; set; }

        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// The export of panel templates: the project's templates to pick from and the folder to write to.
    /// </summary>
    public class ExportFaceplateViewModel
    {
        public ExportFaceplateViewModel()
        {
            var data = FaceplateData.TryGet();
            var project = DIAView.Common.Project.ProjectConfigManager.GetInstance<IProject>();
            if (data != null && project != null)
            {
                Collect(data.Root, project.GetProjectDirectory());
            }
        }

        /// <summary>
        /// The project's templates.
        /// </summary>
        public ObservableCollection<ExportFaceplateFile> Files { get; } = new ObservableCollection<ExportFaceplateFile>();

        /// <summary>
        /// The templates picked.
        /// </summary>
        public ObservableCollection<ExportFaceplateFile> ExportFaceplateFiles
        {
            get { return new ObservableCollection<ExportFaceplateFile>(Files.Where(f => f.IsChecked)); }
        }

        /// <summary>
        /// The folder the templates are written to.
        /// </summary>
        public string SaveDirectory { get; set; }

        /// <summary>
        /// Raised (with this view model) to write the picked templates.
        /// </summary>
        public event EventHandler Export;

        /// <summary>
        /// Asks for the export.
        /// </summary>
        public void DoExport()
        {
            var handler = Export;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void Collect(FaceplateConfig config, string projectDirectory)
        {
            if (config == null)
            {
                return;
            }
            if (!config.IsDir())
            {
                Files.Add(new ExportFaceplateFile { Name = config.Name, FilePath = Path.Combine(projectDirectory, config.RelativePath) });
            }
            foreach (var child in config.Children)
            {
                Collect(child, projectDirectory);
            }
        }
    }

    /// <summary>
    /// The properties of a panel template as its property dialog edits them.
    /// </summary>
    public class HMIPropertyViewModel
    {
        public HMIPropertyViewModel(object property)
        {
            Property = property;
        }

        public object Property { get; private set; }
    }
}
