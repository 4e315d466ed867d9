/*
 * Moves HMI windows, faceplates and web windows between a project and standalone export files, and
 * carries along the images and report templates each window refers to. On export, WindowsExport or
 * WebWindowsExport reads each window's text from the project folder and scans it with regular
 * expressions for image and report-template references. It then bundles the text and the contents
 * of those files into WindowDataObject records, and the Serialize methods write one file per
 * window with GenericSerializer. On import, the Deserialize methods open such a record, write its
 * images and templates back under the project folder, register new templates with the Report
 * applet and return the content to the caller. All paths are resolved against the folder of
 * ProjectManager's current ProjectPath, so a project must be open.
 */
namespace DVStudio.ViewModel
{
    using DIAView.Common;
    using DIAView.Common.Interface;
    using DIAView.Common.Project;
    using LantaDex.HMI.Core.Common;
    using LantaDex.HMI.Designer.Copy;
    using SCADA.HMI.Windows.Common;
    using SCADA.HMI.Windows.HMIFaceplate;
    using SCADA.HMI.Windows.HMIFaceplate.Variable;
    using SCADA.RTDB.Framework;
    using SCADA.RTDB.Model.Report;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows;

    public class WindowsInOut
    {
        /// <summary>
        /// 外部读取Windows图形信息
        /// </summary>
        /// <param name="windowNames">外部读取的画面</param>
        /// <param name="checkFileExistDir">对比的文件夹目录</param>
        /// <param name="exportFileExt">导出文件的后缀</param>
        /// <returns></returns>
        internal static List<WindowDataObject> WindowsExport(Dictionary<string, string> windowNames, string checkFileExistDir = null, string exportFileExt = null)
        {
            // windowNames maps each window name, which also becomes the record and export file
            // name, to the window file's path relative to the project folder. Any exception, such
            // as a missing window file, is logged and makes the whole result null, so no window in
            // the batch is exported.
            try
            {
                // Null or empty input yields null rather than an empty list, and the Serialize
                // callers stop on null.
                if (windowNames == null || windowNames.Count == 0)
                {
                    return null;
                }

                List<WindowDataObject> windowsList = new List<WindowDataObject>();
                // GetDirectoryName gives the project folder without a trailing separator, which is
                // why the relative paths built below start with a backslash.
                string currenPath = Path.GetDirectoryName(ProjectManager.CreateInstance().ProjectPath);
                //处理每个Windows,封装为WindowDataObject对象
                foreach (KeyValuePair<string, string> windowName in windowNames)
                {
                    // This check runs only when a target folder is given. If an export file of
                    // this name already exists there, the user is asked, and answering No skips
                    // just this window while the others continue.
                    if (!string.IsNullOrEmpty(checkFileExistDir) && File.Exists(Path.Combine(checkFileExistDir, windowName.Key + exportFileExt)))
                    {
                        string warningString = Path.Combine(checkFileExistDir, windowName.Key + exportFileExt);
                        if (MessageBoxShow.WarningResult(string.Format(DVStudio.Resources.Resource.File_Exists, warningString)) == MessageBoxResult.No)
                        {
                            continue;
                        }
                    }
                    WindowDataObject windowData = new WindowDataObject();
                    windowData.WindowName = windowName.Key;
                    string windowLocation = Path.Combine(currenPath, windowName.Value);
                    //读取Windows中的内容并保存
                    windowData.WindowContent = File.ReadAllText(windowLocation);
                    //reg获取Windows内图像路径
                    string regexString =
                    @"(['""]+)\\?Image\\(?<type>(.*?)\.(jpg|jpeg|gif|png|bmp))(['""]+)";

                    // Two alternatives are joined: a quoted \Image\ reference with an optional
                    // leading backslash, and an ImagePath = value with optional quotes and an
                    // optional \Image\ prefix. Both capture the file name relative to the Image
                    // folder in group type, e.g. Source="\Image\pump.png" yields pump.png.
                    string regexString1 = @"ImagePath[\s\t\r\n]*=[\s\t\r\n]*(['""]+)?[\s\t\r\n]*(\\Image\\)*(?<type>(.*?)\.(jpg|jpeg|gif|png|bmp))(['""]+)";
                    regexString = regexString + "|" + regexString1;
                    // IgnoreCase lets upper-case extensions such as .PNG match too.
                    MatchCollection matchs = Regex.Matches(windowData.WindowContent, regexString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    windowData.ImageSources = new List<PathContent>();
                    //解析bitmap为字符串并封装为对象
                    foreach (Match match in matchs)
                    {
                        // Window content is XML text, so entity-escaped names are unescaped before
                        // being used as a file name, e.g. "a&amp;b.png" becomes "a&b.png".
                        string imageName = match.Groups["type"].Value.Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&apos;", "'").Replace("&quot;", "\"");
                        // Only references whose file exists under the project's Image folder are
                        // bundled, and the others are left out without notice.
                        string imageFullName = Path.Combine(currenPath, "Image", imageName);
                        if (File.Exists(imageFullName))
                        {
                            string rlPath = "\\Image\\" + imageName;
                            // Each relative path is stored once even if the window references it
                            // several times, and the check is an exact string comparison.
                            if (!windowData.ImageSources.Exists(w => w.Path == rlPath))
                            {
                                // The image file is turned into a string so the record can hold it
                                // as text, and the Deserialize methods reverse this with
                                // GetImageFromString.
                                string stringBitmap = HMICopyPasteHelper.GetStringFromImage(imageFullName);
                                windowData.ImageSources.Add(new PathContent { Path = rlPath, Content = stringBitmap });
                            }
                        }
                    }
                    // Matches an HMIReport element's TemplatePath attribute and captures its value
                    // up to the first whitespace, quote or angle bracket. For example, <HMIReport
                    // TemplatePath="Daily" /> captures Daily, which is looked up as
                    // ReportTemplates\Daily.stl.
                    string regexreportString =
                    @"<HMIReport\b[^<>]*?\bTemplatePath[\s\t\r\n]*=[\s\t\r\n]*[""']?[\s\t\r\n]*(?<name>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*>";
                    MatchCollection matchReport = Regex.Matches(windowData.WindowContent, regexreportString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    windowData.ReportTemplates = new List<PathContent>();
                    //保存报表模板的内容
                    foreach (Match matchItem in matchReport)
                    {
                        string reportName = matchItem.Groups["name"].Value;
                        string reportFullName = Path.Combine(currenPath, "ReportTemplates", reportName + ".stl");
                        if (File.Exists(reportFullName))
                        {
                            string rlPath = "\\ReportTemplates\\" + reportName + ".stl";
                            if (!windowData.ReportTemplates.Exists(w => w.Path == rlPath))
                            {
                                // Templates are bundled as plain text, whereas images go through
                                // the string conversion.
                                string repContent = File.ReadAllText(reportFullName);
                                windowData.ReportTemplates.Add(new PathContent { Path = rlPath, Content = repContent });
                            }
                        }
                    }
                    windowsList.Add(windowData);
                }

                return windowsList;
            }
            catch (Exception ex)
            {
                DIAView.Common.Log.Logger.Error(ex.Message + Environment.NewLine + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// 外部读取Windows图像、视频、报表等信息
        /// </summary>
        /// <param name="windowNames">外部读取的Web画面</param>
        /// <returns></returns>
        private static List<WindowDataObject> WebWindowsExport(Dictionary<string, string> windowNames)
        {
            // Bundles web windows the same way as WindowsExport, with two differences: there is no
            // prompt about existing export files, and a failure returns null without logging.
            try
            {
                if (windowNames == null || windowNames.Count == 0)
                {
                    return null;
                }

                List<WindowDataObject> windowsList = new List<WindowDataObject>();
                string currenPath = Path.GetDirectoryName(ProjectManager.CreateInstance().ProjectPath);
                //处理每个Windows,封装为WindowDataObject对象
                foreach (KeyValuePair<string, string> windowName in windowNames)
                {
                    WindowDataObject windowData = new WindowDataObject();
                    windowData.WindowName = windowName.Key;
                    string windowLocation = Path.Combine(currenPath, windowName.Value);
                    //读取Windows中的内容并保存
                    windowData.WindowContent = File.ReadAllText(windowLocation);
                    //reg获取Windows内图像路径
                    string regexString = @"(['""]+)?/Image/*(?<type>(.*?)\.(jpg|jpeg|gif|png|bmp))(['""]+)";
                    // Web content refers to images with forward slashes, e.g. "/Image/pump.png"
                    // captures pump.png. The stored path still uses backslashes, so import treats
                    // both window kinds alike.
                    MatchCollection matchs = Regex.Matches(windowData.WindowContent, regexString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    windowData.ImageSources = new List<PathContent>();
                    //解析bitmap为字符串并封装为对象
                    foreach (Match match in matchs)
                    {
                        string imageName = match.Groups["type"].Value.Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&apos;", "'").Replace("&quot;", "\"");
                        string imageFullName = Path.Combine(currenPath, "Image", imageName);
                        if (File.Exists(imageFullName))
                        {
                            string rlPath = "\\Image\\" + imageName;
                            if (!windowData.ImageSources.Exists(w => w.Path == rlPath))
                            {
                                string stringBitmap = HMICopyPasteHelper.GetStringFromImage(imageFullName);
                                windowData.ImageSources.Add(new PathContent { Path = rlPath, Content = stringBitmap });
                            }
                        }
                    }

                    // Matches a key-value form in which TemplatePath is followed by a colon and a
                    // value and ends at a closing brace, e.g. "TemplatePath":"Daily"} captures
                    // Daily.
                    string regexreportString =
                    @"TemplatePath[\s\t\r\n]*[""']?:[""']?[\s\t\r\n]*(?<name>[^\s\t\r\n""'<>]*)[^<>]*?/?[\s\t\r\n]*}";
                    MatchCollection matchReport = Regex.Matches(windowData.WindowContent, regexreportString, RegexOptions.IgnoreCase | RegexOptions.Multiline);
                    windowData.ReportTemplates = new List<PathContent>();
                    //保存报表模板的内容
                    foreach (Match matchItem in matchReport)
                    {
                        string reportName = matchItem.Groups["name"].Value;
                        string reportFullName = Path.Combine(currenPath, "ReportTemplates", reportName + ".stl");
                        if (File.Exists(reportFullName))
                        {
                            string rlPath = "\\ReportTemplates\\" + reportName + ".stl";
                            if (!windowData.ReportTemplates.Exists(w => w.Path == rlPath))
                            {
                                string repContent = File.ReadAllText(reportFullName);
                                windowData.ReportTemplates.Add(new PathContent { Path = rlPath, Content = repContent });
                            }
                        }
                    }
                    windowsList.Add(windowData);
                }

                return windowsList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 序化Windows
        /// </summary>
        public static void SerializeWindows(Dictionary<string, string> windowNames, string dictionaryPath)
        {
            // A missing target folder ends the export silently, before any window is read.
            if (!Directory.Exists(dictionaryPath))
            {
                return;
            }

            // Passing the folder and extension makes WindowsExport ask about each existing export
            // file, so the user's answers decide which windows come back.
            List<WindowDataObject> windowsData = WindowsExport(windowNames, dictionaryPath, ".export");
            if (windowsData == null)
            {
                return;
            }

            foreach (WindowDataObject item in windowsData)
            {
                // Each record is written under the window name plus .export, which is the same
                // name WindowsExport checked for.
                GenericSerializer.SaveAs(item, Path.Combine(dictionaryPath, item.WindowName + ".export"));
            }
        }

        /// <summary>
        /// 序化Windows
        /// </summary>
        public static void SerializeFaceplates(Dictionary<string, string> windowNames, string dictionaryPath, IStructVariableService service)
        {
            if (!Directory.Exists(dictionaryPath))
            {
                return;
            }

            // Faceplates use HMIFaceplateManager's export extension both for the existence prompt
            // and for the written file.
            List<WindowDataObject> windowsData = WindowsExport(windowNames, dictionaryPath, HMIFaceplateManager.FaceplateExportExtension);
            if (windowsData == null)
            {
                return;
            }

            foreach (WindowDataObject item in windowsData)
            {
                // Struct type data is added after reading, taken by the service from the faceplate
                // content, so the saved record carries whatever the service extracts.
                item.StructTypeData = service.ExportStructTypeDataInFaceplate(item.WindowContent);
                GenericSerializer.SaveAs(item, Path.Combine(dictionaryPath, item.WindowName + HMIFaceplateManager.FaceplateExportExtension));
            }
        }

        /// <summary>
        /// 序化Windows
        /// </summary>
        public static void SerializeWebWindows(Dictionary<string, string> windowNames, string dictionaryPath)
        {
            if (!Directory.Exists(dictionaryPath))
            {
                return;
            }

            // Web windows get no overwrite prompt and are written under the window name plus
            // .webExport.
            List<WindowDataObject> windowsData = WebWindowsExport(windowNames);
            if (windowsData == null)
            {
                return;
            }

            foreach (WindowDataObject item in windowsData)
            {
                GenericSerializer.SaveAs(item, Path.Combine(dictionaryPath, item.WindowName + ".webExport"));
            }
        }

        /// <summary>
        /// 反序化Windows
        /// </summary>
        /// <param name="filePath">文件地址</param>
        /// <returns>画面内容</returns>
        public static string DeserializeWindows(string filePath, WindowGroupNode wnode)
        {
            // Reads an export record, restores its images and report templates into the current
            // project and returns the window text. A missing file returns null and changes
            // nothing.
            if (!File.Exists(filePath))
            {
                return null;
            }
            WindowDataObject windowData = GenericSerializer.Open<WindowDataObject>(filePath);
            string windowContent = windowData.WindowContent;
            string currenPath = Path.GetDirectoryName(ProjectManager.CreateInstance().ProjectPath);
            // Both target folders are created up front so the writes below have a folder to go
            // into.
            string imagePath = currenPath + "\\Image\\";
            if (!Directory.Exists(imagePath))
            {
                Directory.CreateDirectory(imagePath);
            }
            string repPath = currenPath + "\\ReportTemplates\\";
            if (!Directory.Exists(repPath))
            {
                Directory.CreateDirectory(repPath);
            }
            if (windowData.ImageSources != null && windowData.ImageSources.Count > 0)
            {
                //相对路径
                foreach (PathContent item in windowData.ImageSources)
                {
                    string rlPath = item.Path;
                    // Stored paths start with a backslash, e.g. \Image\pump.png, so plain
                    // concatenation with the project folder gives the full path.
                    string fullPath = currenPath + rlPath;
                    // Entries whose path resolves outside the project's Image folder are skipped.
                    // For example, \Image\..\x.png resolves to the project folder itself and fails
                    // the check.
                    if (!IsInsideFolder(imagePath, fullPath))
                    {
                        continue;
                    }
                    // An image already present in the project is kept, and the decoded copy is
                    // saved only when no file of that name exists.
                    Bitmap bp = HMICopyPasteHelper.GetImageFromString(item.Content);
                    if (!File.Exists(fullPath))
                    {
                        bp.Save(fullPath);
                    }
                }
            }
            if (windowData.ReportTemplates != null && windowData.ReportTemplates.Count > 0)
            {
                // The project node is looked up once before the loop, since every new report node
                // goes under its report node.
                object node = GetProjectNode(wnode);
                foreach (PathContent item in windowData.ReportTemplates)
                {
                    if (!IsInsideFolder(repPath, currenPath + item.Path))
                    {
                        continue;
                    }
                    // Template files are always written and replace any existing file at that
                    // path, unlike images.
                    File.WriteAllText(currenPath + item.Path, item.Content);
                    string fileName = Path.GetFileNameWithoutExtension(currenPath + item.Path);
                    ReportApplet app = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Report"] as ReportApplet;
                    bool hasSame = false;
                    // A template is registered only if no runtime template has the same name,
                    // compared case-insensitively. For example, importing Daily.stl while DAILY is
                    // registered writes the file but adds no node.
                    for (int i = 0; i < app.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates.Count; i++)
                    {
                        HMIReportPage page = app.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates.GetHMIPage(i);
                        if (string.Compare(fileName, page.Name, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            hasSame = true;
                            break;
                        }
                    }
                    if (!hasSame)
                    {
                        NewReportNode(node, item.Path, fileName, app);
                    }
                }
                // The configuration is saved once, after all templates, and only when the record
                // contained any.
                SaveProjectConfiguration();

            }
            return windowContent;
        }

        /// <summary>
        /// 反序化Windows
        /// </summary>
        /// <param name="filePath">文件地址</param>
        /// <returns>画面内容</returns>
        public static WindowDataObject DeserialieFaceplates(string filePath, FaceplateGroupNode wnode)
        {
            // Restores only a faceplate record's images, by the same rules as DeserializeWindows.
            // Report templates are not restored, and the whole record is returned so the caller
            // can also use its struct type data.
            if (!File.Exists(filePath))
            {
                return null;
            }
            WindowDataObject windowData = GenericSerializer.Open<WindowDataObject>(filePath);
            string currenPath = Path.GetDirectoryName(ProjectManager.CreateInstance().ProjectPath);
            string imagePath = currenPath + "\\Image\\";
            if (!Directory.Exists(imagePath))
            {
                Directory.CreateDirectory(imagePath);
            }
            if (windowData.ImageSources != null && windowData.ImageSources.Count > 0)
            {
                //相对路径
                foreach (PathContent item in windowData.ImageSources)
                {
                    string rlPath = item.Path;
                    string fullPath = currenPath + rlPath;
                    if (!IsInsideFolder(imagePath, fullPath))
                    {
                        continue;
                    }
                    Bitmap bp = HMICopyPasteHelper.GetImageFromString(item.Content);
                    if (!File.Exists(fullPath))
                    {
                        bp.Save(fullPath);
                    }
                }
            }
            return windowData;
        }

        /// <summary>
        /// 反序化Windows
        /// </summary>
        /// <param name="filePath">文件地址</param>
        /// <returns>画面内容</returns>
        public static string DeserializeWebWindows(string filePath, WebWindowGroupNode wnode)
        {
            // Performs the same import as DeserializeWindows for records written by
            // SerializeWebWindows.
            if (!File.Exists(filePath))
            {
                return null;
            }
            WindowDataObject windowData = GenericSerializer.Open<WindowDataObject>(filePath);
            string windowContent = windowData.WindowContent;
            string currenPath = Path.GetDirectoryName(ProjectManager.CreateInstance().ProjectPath);
            string imagePath = currenPath + "\\Image\\";
            if (!Directory.Exists(imagePath))
            {
                Directory.CreateDirectory(imagePath);
            }
            string repPath = currenPath + "\\ReportTemplates\\";
            if (!Directory.Exists(repPath))
            {
                Directory.CreateDirectory(repPath);
            }
            if (windowData.ImageSources != null && windowData.ImageSources.Count > 0)
            {
                //相对路径
                foreach (PathContent item in windowData.ImageSources)
                {
                    string rlPath = item.Path;
                    string fullPath = currenPath + rlPath;
                    if (!IsInsideFolder(imagePath, fullPath))
                    {
                        continue;
                    }
                    Bitmap bp = HMICopyPasteHelper.GetImageFromString(item.Content);
                    if (!File.Exists(fullPath))
                    {
                        bp.Save(fullPath);
                    }
                }
            }
            if (windowData.ReportTemplates != null && windowData.ReportTemplates.Count > 0)
            {
                object node = GetProjectNode(wnode);
                foreach (PathContent item in windowData.ReportTemplates)
                {
                    if (!IsInsideFolder(repPath, currenPath + item.Path))
                    {
                        continue;
                    }
                    File.WriteAllText(currenPath + item.Path, item.Content);
                    string fileName = Path.GetFileNameWithoutExtension(currenPath + item.Path);
                    ReportApplet app = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Report"] as ReportApplet;
                    bool hasSame = false;
                    for (int i = 0; i < app.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates.Count; i++)
                    {
                        HMIReportPage page = app.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates.GetHMIPage(i);
                        if (string.Compare(fileName, page.Name, StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            hasSame = true;
                            break;
                        }
                    }
                    if (!hasSame)
                    {
                        NewReportNode(node, item.Path, fileName, app);
                    }
                }
                SaveProjectConfiguration();

            }
            return windowContent;
        }

        /// <summary>
        /// 新建Report节点
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="name">名称</param>
        private static void NewReportNode(object projectNode, string path, string name, ReportApplet app)
        {
            // Adds the template both as a tree node under the project's report node and, by name
            // and relative path, to the runtime configuration. SaveProjectConfiguration must
            // follow to persist both.
            ReportNode node = new ReportNode(app, (projectNode as ProjectNode).ReportNode, name, false);
            (projectNode as ProjectNode).ReportNode.Children.Add(node);
            app.HmiReportConfiguration.HMIReportRunTimeConfiguration.ReportTemplates.Add(name, path);
        }

        /// <summary>
        /// 保存报表节点
        /// </summary>
        private static void SaveProjectConfiguration()
        {
            // Persists the configuration through the registered IProject service, and saves
            // nothing if none is registered.
            IProject server = ProjectConfigManager.GetInstance<IProject>();
            if (server != null)
            {
                server.SaveProjectConfiguration();
            }
        }

        /// <summary>
        /// 判断路径是否位于指定文件夹内
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string fullPath)
        {
            // Both paths are normalized with GetFullPath, which resolves .. segments. The base
            // gets a trailing separator so a sibling such as ImageOld does not count as inside
            // Image.
            string basePath = Path.GetFullPath(baseFolder);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            return Path.GetFullPath(fullPath).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        internal static object GetProjectNode(NodeBase node)
        {
            // Walks up the Parent chain recursively until a ProjectNode is found, so the starting
            // node must be a ProjectNode or lie under one.
            if (node is ProjectNode)
            {
                return node;
            }
            else
            {
                return GetProjectNode(node.Parent as NodeBase);
            }
        }

        /// <summary>
        /// 新建报表节点
        /// </summary>
        internal static void NewReportNode(List<string> reportPaths, WindowGroupNode wnode)
        {
            // Registers each relative path as a report template without the duplicate-name check
            // used on import, then saves the configuration once.
            object node = GetProjectNode(wnode);
            string currenPath = Path.GetDirectoryName(ProjectManager.CreateInstance().ProjectPath);
            ReportApplet app = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Report"] as ReportApplet;
            foreach (string item in reportPaths)
            {
                // The node name is the file name without its extension, e.g.
                // \ReportTemplates\Daily.stl gives Daily.
                string fileName = Path.GetFileNameWithoutExtension(currenPath + item);
                NewReportNode(node, item, fileName, app);
            }
            SaveProjectConfiguration();
        }
    }
}
