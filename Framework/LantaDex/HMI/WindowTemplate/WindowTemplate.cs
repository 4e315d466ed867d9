using System.Collections.Generic;
using System.IO;
using SCADA.HMI.Windows.HMIWindows;

namespace LantaDex.HMI.WindowTemplate
{
    /// <summary>
    /// A window template: a window exported with its images and reports, kept as &lt;name&gt;.wtpl in the
    /// template folder.
    /// </summary>
    public class WindowTemplate
    {
        /// <summary>
        /// The template's name.
        /// </summary>
        public string Name
        {
            get { return Path.GetFileNameWithoutExtension(FilePath); }
        }

        /// <summary>
        /// The template's file.
        /// </summary>
        public string FilePath { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>
    /// What a window created from a template needs: its content, and the report files the template
    /// brought that the project doesn't list yet.
    /// </summary>
    public class PrepareCreateResult
    {
        /// <summary>
        /// The new window's XAML.
        /// </summary>
        public string WinowContent { get; set; }

        /// <summary>
        /// The report files to add to the project.
        /// </summary>
        public List<string> NewReportPaths { get; set; }
    }

    /// <summary>
    /// The kind of resource a window refers to.
    /// </summary>
    public enum ReferenceType
    {
        StaticImage
    }

    /// <summary>
    /// A resource a window refers to, and what it refers to once in another project.
    /// </summary>
    public class ResourceReference
    {
        public ReferenceType RefType { get; set; }

        public string SourceValue { get; set; }

        public string SourceText { get; set; }

        public string TargetValue { get; set; }

        public string TargetText { get; set; }
    }

    /// <summary>
    /// Finds the images a window of the open project refers to.
    /// </summary>
    public interface IImageReferenceSearch
    {
        IEnumerable<ResourceReference> SearchImages(string winPath);
    }

    /// <summary>
    /// Exports a window of the open project (with its images and reports) as template content.
    /// </summary>
    public interface IWindowExporter
    {
        string Export(HMIWindow window, string winPath);
    }

    /// <summary>
    /// Unpacks a template into the open project.
    /// </summary>
    public interface ITemplateWindowApplet
    {
        string GetProjectDirectory();

        PrepareCreateResult PrepareCreate(WindowTemplate tpl);
    }

    /// <summary>
    /// Where templates are kept and the project services the templates use (set by the designer at
    /// start).
    /// </summary>
    public class WindowTemplateOptions
    {
        private WindowTemplateOptions()
        {
        }

        /// <summary>
        /// The options.
        /// </summary>
        public static WindowTemplateOptions Instance { get; } = new WindowTemplateOptions();

        /// <summary>
        /// The folder of the templates.
        /// </summary>
        public string StoreBasePath { get; set; }

        public IImageReferenceSearch ReferenceSearch { get; set; }

        public IWindowExporter WindowExporter { get; set; }

        public ITemplateWindowApplet Applet { get; set; }
    }
}
