using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DIAView.Common.Log;
using SCADA.HMI.Windows.HMIWindows;

namespace LantaDex.HMI.WindowTemplate.Helpers
{
    /// <summary>
    /// Keeps the window templates: lists, saves, imports and deletes them, and installs the ones that
    /// ship with the program.
    /// </summary>
    public static class TemplateHelper
    {
        /// <summary>
        /// The extension of a template file.
        /// </summary>
        public const string Extension = ".wtpl";

        private static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg", ".bmp", ".gif", ".ico", ".tif", ".tiff" };

        private static string StorePath
        {
            get { return WindowTemplateOptions.Instance.StoreBasePath; }
        }

        /// <summary>
        /// The templates in the template folder.
        /// </summary>
        public static List<WindowTemplate> GetTemplates()
        {
            if (string.IsNullOrEmpty(StorePath) || !Directory.Exists(StorePath))
            {
                return new List<WindowTemplate>();
            }
            return Directory.GetFiles(StorePath, "*" + Extension)
                .OrderBy(f => f, StringComparer.OrdinalIgnoreCase)
                .Select(f => new WindowTemplate { FilePath = f }).ToList();
        }

        /// <summary>
        /// The window export the template holds (empty when its file is missing).
        /// </summary>
        public static string GetWindowExportContent(WindowTemplate tpl)
        {
            return tpl != null && File.Exists(tpl.FilePath) ? File.ReadAllText(tpl.FilePath) : string.Empty;
        }

        /// <summary>
        /// Saves a window of the open project as a template of that name (replacing one of the same
        /// name); null when the window could not be exported.
        /// </summary>
        public static WindowTemplate SaveAsTemplate(HMIWindow window, string winPath, string name)
        {
            var exporter = WindowTemplateOptions.Instance.WindowExporter;
            string content = exporter == null ? null : exporter.Export(window, winPath);
            if (string.IsNullOrEmpty(content) || string.IsNullOrEmpty(StorePath))
            {
                return null;
            }
            Directory.CreateDirectory(StorePath);
            var tpl = new WindowTemplate { FilePath = Path.Combine(StorePath, Path.GetFileName(name) + Extension) };
            File.WriteAllText(tpl.FilePath, content);
            return tpl;
        }

        /// <summary>
        /// Copies a template file into the template folder.
        /// </summary>
        public static WindowTemplate Import(string file)
        {
            Directory.CreateDirectory(StorePath);
            var tpl = new WindowTemplate { FilePath = Path.Combine(StorePath, Path.GetFileName(file)) };
            File.Copy(file, tpl.FilePath, true);
            return tpl;
        }

        /// <summary>
        /// Deletes a template.
        /// </summary>
        public static void Delete(WindowTemplate tpl)
        {
            if (tpl != null && File.Exists(tpl.FilePath))
            {
                File.Delete(tpl.FilePath);
            }
        }

        /// <summary>
        /// Whether the resource text names an image file.
        /// </summary>
        public static bool IsImageResource(string resource)
        {
            if (string.IsNullOrWhiteSpace(resource))
            {
                return false;
            }
            string extension = Path.GetExtension(resource.Trim());
            return ImageExtensions.Contains(extension, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies the templates that ship in the program's WindowTemplates folder into the template
        /// folder, leaving those already there.
        /// </summary>
        public static Task InstallSystemTemplatesAsync()
        {
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WindowTemplates");
            string target = StorePath;
            return Task.Run(() =>
            {
                try
                {
                    if (string.IsNullOrEmpty(target) || !Directory.Exists(source))
                    {
                        return;
                    }
                    Directory.CreateDirectory(target);
                    foreach (var file in Directory.GetFiles(source, "*" + Extension))
                    {
                        string destination = Path.Combine(target, Path.GetFileName(file));
                        if (!File.Exists(destination))
                        {
                            File.Copy(file, destination);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("InstallSystemTemplates: " + ex.Message);
                }
            });
        }
    }
}
