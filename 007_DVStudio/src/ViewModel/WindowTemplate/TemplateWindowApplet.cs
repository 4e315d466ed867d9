/*
 * Turns a window template into content for a new window in the open project. PrepareCreate takes
 * the template's exported XML and deserializes it into a WindowDataObject. It then writes the
 * images and report templates that object carries under the project directory. It returns the
 * window content together with the report paths not yet registered in the Report applet. Each
 * image and report path is checked with IsInsideDirectory before that file is written.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;
using DIAView.Common.Project;
using LantaDex.HMI.WindowTemplate;
using LantaDex.HMI.WindowTemplate.Helpers;
using LantaDex.HMI.Designer.Copy;
using DVStudio.WindowSearchAndReplace.Implement;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Report;

namespace DVStudio.ViewModel.WindowTemplate
{
    internal class TemplateWindowApplet : ITemplateWindowApplet
    {
        public string GetProjectDirectory()
        {
            return ProjectObjectManager.Project.GetProjectDirectory();
        }

        /// <summary>
        /// Returns null when the template yields blank export content. The Image and
        /// ReportTemplates folders are created up front if they are absent, before any file is
        /// written.
        /// </summary>
        public PrepareCreateResult PrepareCreate(LantaDex.HMI.WindowTemplate.WindowTemplate tpl)
        {
            //生成新的WindowDataObject
            var exportContent = TemplateHelper.GetWindowExportContent(tpl);
            if (string.IsNullOrWhiteSpace(exportContent))
            {
                return null;
            }
            var obj = GetWindowDataObject(exportContent);
            //生成新的窗口内容
            var newContent = obj.WindowContent;
            var newReportPaths = new List<string>();
            //获取当前解决方案目录
            var projectDir = Path.GetDirectoryName(ProjectManager.CreateInstance().ProjectPath);
            var imageDir = projectDir + "\\" + "Image" + "\\";
            if (!Directory.Exists(imageDir))
            {
                Directory.CreateDirectory(imageDir);
            }
            var reportTempsDir = projectDir + "\\" + "ReportTemplates" + "\\";
            if (!Directory.Exists(reportTempsDir))
            {
                Directory.CreateDirectory(reportTempsDir);
            }
            //保存图片
            if (obj.ImageSources != null && obj.ImageSources.Count > 0)
            {
                foreach (var item in obj.ImageSources)
                {
                    var path = item.Path;
                    //创建字符串图片流
                    Bitmap img = HMICopyPasteHelper.GetImageFromString(item.Content);
                    //创建并保存工程图片
                    var filePath = projectDir + path;
                    // Item paths are appended to projectDir with no separator, so they need a
                    // leading one: "C:\P" + "\Image\a.png" gives "C:\P\Image\a.png". Paths that
                    // resolve outside the project directory are skipped.
                    if (!IsInsideDirectory(projectDir, filePath))
                    {
                        continue;
                    }
                    // An existing image at the same path is kept, not overwritten.
                    if (!File.Exists(filePath))
                    {
                        img.Save(filePath);
                    }
                }
            }

            //保存报表模板, 获取日报表在应用中的配置信息，判断文件是否已经存在，并做成新报表参数返回用
            if (obj.ReportTemplates != null && obj.ReportTemplates.Count > 0)
            {
                foreach (var report in obj.ReportTemplates)
                {
                    if (!IsInsideDirectory(projectDir, projectDir + report.Path))
                    {
                        continue;
                    }
                    // Unlike images, an existing report file at the same path is overwritten.
                    File.WriteAllText(projectDir + report.Path, report.Content);
                    string fileName = Path.GetFileNameWithoutExtension(projectDir + report.Path);
                    var reportApp = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Report"] as ReportApplet;
                    bool isExist = false;
                    // Compares the file name, without its extension, against the registered
                    // template names, ignoring case. For example, a path ending in "Daily.xml"
                    // gives "Daily". That matches a page named "daily", so the path is not
                    // returned as new.
                    for (var j = 0; j < reportApp.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates.Count; j++)
                    {
                        var page = reportApp.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates.GetHMIPage(j);
                        if (string.Compare(fileName, page.Name, System.StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            isExist = true;
                            break;
                        }
                    }
                    if (!isExist)
                    { 
                        newReportPaths.Add(report.Path);
                    }                    
                }
            }

            return new PrepareCreateResult
            {
                WinowContent = newContent,
                NewReportPaths = newReportPaths
            };
        }

        /// <summary>
        /// Normalizes both paths with Path.GetFullPath, so ".." segments are resolved before the
        /// prefix test, which ignores case. The root gets exactly one trailing separator, so with
        /// base "C:\Proj" a sibling such as "C:\Proj2\x" does not pass. An empty base falls back to
        /// the current directory.
        /// </summary>
        private static bool IsInsideDirectory(string baseDir, string filePath)
        {
            var root = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? Directory.GetCurrentDirectory() : baseDir)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var full = Path.GetFullPath(filePath);
            return full.StartsWith(root, System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Parses the export XML with an XmlSerializer built for WindowDataObject.
        /// </summary>
        private WindowDataObject GetWindowDataObject(string exportContent)
        {
            var ser = new XmlSerializer(typeof(WindowDataObject));
            using (StringReader stream = new StringReader(exportContent))
            {
                return ser.Deserialize(stream) as WindowDataObject;
            }
        }
    }
}
