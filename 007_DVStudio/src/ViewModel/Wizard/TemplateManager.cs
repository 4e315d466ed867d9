/*
 * Manages the project templates offered by the new-project wizard. It keeps a JSON index under the
 * user's Documents folder, with the template archives stored beside it. Two collections are loaded
 * from that index: sourceTemplateList is the master list that Add, Remove and
 * ImportProjectTemplate edit and save, while TemplateList is the one the view model empties and
 * refills from it. Add packs a project folder into <name>.zip, ImportProjectTemplate unpacks a
 * received archive into a folder named by its config, and CreateProjectFromTemplate unpacks the
 * chosen template into a new project directory, renaming the main project file. SetWindowSize
 * resizes the standard windows of such a project to a given screen size.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Core.HMI.Core;
using LantaDex.HMI.Designer.View;
using DVStudio.Resources;
using DVStudio.Utils;
using DVStudio.View;
using Newtonsoft.Json;
using SCADA.HMI.Windows.HMIWindows;
using SCADA.RTDB.Storage.Json;
namespace DVStudio.ViewModel.Wizard
{
    public static class TemplateManager
    {
        /// <summary>
        /// Holds only the index file name here; the static constructor turns it into the full path.
        /// Its folder is also where every template archive and imported template folder is kept.
        /// </summary>
        public static readonly string DefaultSavePath = "TemplateList.dvdat";//默认
        /// <summary>
        /// Initially a separate collection with its own item objects; once the view model refills
        /// it from sourceTemplateList, both lists hold the same item objects.
        /// </summary>
        public static ObservableCollection<TemplateItem> TemplateList { get; private set; }
        //源
        public static ObservableCollection<TemplateItem> sourceTemplateList { get; private set; }
        static TemplateManager()
        {
            // Path.Combine keeps the earlier file name as the last segment, giving
            // Documents\<folder>\ProjectTemplates\TemplateList.dvdat.
            DefaultSavePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "DIAView Files", "ProjectTemplates", DefaultSavePath);
            // Loading twice yields two separate collections with separate item objects, so edits
            // to one list do not show in the other.
            TemplateList = File.Exists(DefaultSavePath) ? Load(DefaultSavePath) : new ObservableCollection<TemplateItem>();
            sourceTemplateList = File.Exists(DefaultSavePath) ? Load(DefaultSavePath) : new ObservableCollection<TemplateItem>();
            // An empty or absent index gets the two built-in entries, blank project and windowed
            // project, added to both lists. They are not saved here, so the file stays unchanged
            // until a later Save.
            if (TemplateList.Count == 0)
            {
                TemplateList.Add(new TemplateItem(Resource.TemplateEmpty, Resource.TemplateEmpty1, TemplateType.None));
                TemplateList.Add(new TemplateItem(Resource.TemplateWindow, Resource.TemplateWindow1, TemplateType.Window));

                sourceTemplateList.Add(new TemplateItem(Resource.TemplateEmpty, Resource.TemplateEmpty1, TemplateType.None));
                sourceTemplateList.Add(new TemplateItem(Resource.TemplateWindow, Resource.TemplateWindow1, TemplateType.Window));
            }
            else
            {
                // An existing index may hold built-in entries written in another language, so
                // their names and descriptions are rewritten to the configured one.
                ResetLang(TemplateList, sourceTemplateList);//重置语言配置
            }
        }

        /// <summary>
        /// Serializes the whole list to filePath through JsonRepository, replacing what the file
        /// held.
        /// </summary>
        public static void Save(ObservableCollection<TemplateItem> templateList, string filePath)
        {
            new JsonRepository(filePath, templateList).Save();
        }
        public static ObservableCollection<TemplateItem> Load(string filePath)
        {
            JsonRepository jsonRepository = new JsonRepository(filePath);
            jsonRepository.Load(typeof(ObservableCollection<TemplateItem>));
            // When the loaded model is null or not this collection type, an empty collection is
            // returned, which the static constructor then treats as a fresh index.
            return jsonRepository.Model as ObservableCollection<TemplateItem> ?? new ObservableCollection<TemplateItem>();
        }

        /// <summary>
        /// Saves a project as a user-defined template: the project's whole folder is copied to a
        /// temp folder, zipped, stored as &lt;name&gt;.zip next to the index, and recorded in
        /// sourceTemplateList. A missing project file returns silently; any other failure is shown
        /// in a warning box and logged rather than thrown.
        /// </summary>
        public static void Add(string projectFile, string name, string description)
        {
            if (!File.Exists(projectFile))
            {
                return;
            }

            try
            {
                // Removing first drops an existing user-defined entry with the same name, compared
                // case-insensitively, along with its archive, so the new archive replaces it.
                Remove(name);//如果已添加同名template，则删除已有的
                string templatePath = Path.Combine(Path.GetDirectoryName(DefaultSavePath), name + ".zip");
                string sourceProjPath = Path.GetDirectoryName(projectFile);
                string tempPath = Path.Combine(Path.GetTempPath(), name);
                // A leftover temp folder with the same name is cleared so old files do not end up
                // in the archive.
                if (Directory.Exists(tempPath))
                {
                    Directory.Delete(tempPath, true);
                }
                Directory.CreateDirectory(tempPath);
                DirectoryInfo sourceDir = new DirectoryInfo(sourceProjPath);
                foreach (FileSystemInfo fsi in sourceDir.GetFileSystemInfos())
                {
                    string destPath = Path.Combine(tempPath, fsi.Name);
                    if (fsi is DirectoryInfo)
                    {
                        if (!Directory.Exists(destPath))
                        {
                            Directory.CreateDirectory(destPath);
                        }
                        // CopyDirectory skips HDAFiles folders, but the destination folder was
                        // already created above, so such a folder appears empty in the template.
                        CopyDirectory(fsi.FullName, destPath);
                    }
                    else
                    {
                        // Only the chosen project file is renamed: for name "Line" and project
                        // "Plant.abc" it is stored as "Line.abc", which CreateProjectFromTemplate
                        // later recognises by matching the template name.
                        if (fsi.FullName == projectFile)//把工程文件改名为模板名
                        {
                            string destFile = Path.Combine(tempPath, name + fsi.Extension);
                            File.Copy(fsi.FullName, destFile, true);
                        }
                        else
                        {
                            File.Copy(fsi.FullName, destPath, true);
                        }
                    }
                }

                //压缩
                string tempZipFile = Path.Combine(Path.GetTempPath(), name + ".zip");
                // Compression level 6 is passed to ZipHelper; the archive is built in the temp
                // folder first and then copied over any existing template archive.
                ZipHelper.Zip(tempPath, tempZipFile, 6);
                string templateDir = Path.GetDirectoryName(DefaultSavePath);
                if (!Directory.Exists(templateDir))
                {
                    Directory.CreateDirectory(templateDir);
                }
                File.Copy(tempZipFile, templatePath, true);


                //清除临时文件
                Directory.Delete(tempPath, true);
                File.Delete(tempZipFile);

                // 记录配置
                var existIndex = sourceTemplateList.FirstOrDefault(p => p.Name == name);
                // Remove(name) matched case-insensitively and only user-defined or imported types;
                // this exact-name check also drops a same-named entry of any other type before the
                // new one is added and saved.
                if (existIndex != null)
                {
                    sourceTemplateList.Remove(existIndex);
                }
                sourceTemplateList.Add(new TemplateItem(name, description, TemplateType.UserDefined));
                Save(sourceTemplateList, DefaultSavePath);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Resource.MessageBoxHeader, MessageBoxButton.OK, MessageBoxImage.Warning);
                CoreLogger.Warn(ex.Message);
            }
        }

        /// <summary>
        /// Fills the folder of projectFile from the template selected in templateViewModel and
        /// returns true only when the template's unpacked folder was found and copied. Blank
        /// templates, missing archives and any exception return false; exceptions are only logged.
        /// </summary>
        public static bool CreateProjectFromTemplate(string projectFile, TemplateViewModel templateViewModel)
        {
            bool result = false;
            try
            {
                TemplateItem selectItem = templateViewModel.SelectItem;
                if (selectItem == null)
                {
                    return result;
                }
                // User-defined templates are looked up as <name>.zip beside the index; the
                // windowed built-in uses DefaultTemplate.zip under the application folder, and
                // imported ones use the path the view model stored in TemplatePath. In the last
                // two cases the project file inside is named DefaultTemplate.
                string sourcePath = Path.Combine(Path.GetDirectoryName(DefaultSavePath), selectItem.Name + ".zip");
                string templateFileName = selectItem.Name;
                if (selectItem.Type == TemplateType.Window)
                {
                    sourcePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectTemplates", "DefaultTemplate.zip");
                    templateFileName = "DefaultTemplate";
                }
                if (selectItem.Type == TemplateType.Imported)
                {
                    sourcePath = selectItem.TemplatePath;
                    templateFileName = "DefaultTemplate";
                }
                if (selectItem.Type != TemplateType.None && File.Exists(sourcePath))
                {
                    //解压文件
                    string tempPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), templateFileName);
                    string destProjPath = Path.GetDirectoryName(projectFile);

                    // tempPath sits inside a fresh random temp folder; the archive is extracted
                    // into that random folder and must produce a subfolder named templateFileName
                    // for anything to be copied.
                    if (Directory.Exists(tempPath))
                    {
                        Directory.Delete(tempPath, true);
                    }
                    if (!Directory.Exists(destProjPath))
                    {
                        Directory.CreateDirectory(destProjPath);
                    }

                    ZipHelper.UnZip(sourcePath, Path.GetDirectoryName(tempPath));

                    // If the archive has no top folder of that name, nothing is copied and the
                    // result stays false, although the destination directory has already been
                    // created.
                    if (Directory.Exists(tempPath))
                    {
                        DirectoryInfo sourceDir = new DirectoryInfo(tempPath);
                        foreach (FileSystemInfo fsi in sourceDir.GetFileSystemInfos())
                        {

                            string destPath = Path.Combine(destProjPath, fsi.Name);
                            if (fsi is DirectoryInfo)
                            {
                                if (!Directory.Exists(destPath))
                                {
                                    Directory.CreateDirectory(destPath);
                                }
                                CopyDirectory(fsi.FullName, destPath);
                            }
                            else if (Path.GetFileNameWithoutExtension(fsi.FullName) == templateFileName)//把工程文件改名为模板名
                            {

                                // Files named like the template take the new project's name with
                                // their own extension, e.g. "DefaultTemplate.abc" for project
                                // "C:\P\Line1.xyz" becomes "C:\P\Line1.abc".
                                string destFile = Path.Combine(destProjPath, Path.GetFileNameWithoutExtension(projectFile) + fsi.Extension);
                                File.Copy(fsi.FullName, destFile, true);
                            }
                            else
                            {
                                File.Copy(fsi.FullName, destPath, true);
                            }
                        }
                        // Deletes the whole random folder, not only the extracted template
                        // subfolder.
                        Directory.Delete(Path.GetDirectoryName(tempPath), true);
                        result = true;
                    }
                }
                else if (!File.Exists(sourcePath) && selectItem.Type == TemplateType.UserDefined)//删除不存在的配置
                {
                    // A user-defined entry whose archive has vanished is removed from the index,
                    // and false is returned.
                    Remove(selectItem.Name);
                }
            }
            catch (Exception ex)
            {
                result = false;
                CoreLogger.Info(ex);
            }

            return result;
        }
        /// <summary>
        /// 设置页面宽度
        /// </summary>
        public static void SetWindowSize(string projectPath, string srcPath, double width, double heigth)
        {
            // Recursively walks srcPath and, for each .xaml window that loads in the designer,
            // sets size and position by window name for the given width and heigth, then saves it;
            // windows with other names are saved without layout changes. A file that fails to load
            // or throws is skipped and the walk continues.
            DirectoryInfo dirInfo = new DirectoryInfo(srcPath);
            foreach (FileSystemInfo fsi in dirInfo.GetFileSystemInfos())
            {
                if (fsi is DirectoryInfo)
                {
                    SetWindowSize(projectPath, fsi.FullName, width, heigth);
                }
                else
                {
                    if (fsi.Extension == ".xaml")
                    {
                        try
                        {
                            HMIDesignControl control = new HMIDesignControl();
                            string message;
                            if (control.LoadWindow(projectPath, fsi.FullName, out message))
                            {
                                string name = Path.GetFileNameWithoutExtension(fsi.FullName);
                                //设置TitleFrm的宽度
                                if (name == "TitleFrm")
                                {
                                    // For width 1920 the title bar spans the screen, btnGroup sits
                                    // at 1685 and titleGroup at 690, keeping them near the right
                                    // edge and the centre.
                                    control.Window.Width = width;
                                    control.Window.Top = 0;
                                    var el = control.Window.Children["btnGroup"];
                                    if (el != null)
                                    {
                                        el.Left = width - 235;
                                    }
                                    el = control.Window.Children["titleGroup"];
                                    if (el != null)
                                    {
                                        el.Left = width / 2 - 270;
                                    }
                                    el = control.Window.Children["line0"];
                                    if (el != null)
                                    {
                                        el.Width = width;
                                    }
                                }//设置MenuFrm的宽度
                                else if (name == "MenuFrm")
                                {
                                    control.Window.Width = width;
                                    control.Window.Top = 100;
                                }//设置纵向窗口的宽高
                                else if (name == "MainFrm" || name == "ChartFrm" || name == "ReportFrm" || name == "SettingFrm")
                                {
                                    // Content windows fill the band between the 150-pixel top area
                                    // and the bottom bars: for heigth 1080 the window is 770 high
                                    // at Top 150.
                                    control.Window.Width = width;
                                    control.Window.Height = heigth - 310;
                                    control.Window.Top = 150;
                                    var el = control.Window.Children["Report1"];
                                    if (el != null)
                                    {
                                        // Report1 is capped at 1500 wide: width 1920 gives 1500,
                                        // width 1200 gives 1180; its height is heigth - 410, i.e.
                                        // 670 for 1080.
                                        el.Width = width - 20 > 1500 ? 1500 : width - 20;
                                        el.Height = heigth - 410;
                                    }

                                    el = control.Window.Children["RealTime0"];
                                    if (el != null)
                                    {
                                        // RealTime0 and Historical0 split the width into halves,
                                        // each width/2 - 50 wide, e.g. 910 each for 1920 with
                                        // Historical0 starting at 960.
                                        el.Width = width / 2 - 50;
                                        el.Height = heigth - 340;
                                    }
                                    el = control.Window.Children["Historical0"];

                                    if (el != null)
                                    {
                                        el.Left = width / 2;
                                        el.Width = width / 2 - 50;
                                        el.Height = heigth - 340;
                                    }
                                }//设置AlarmFrm宽度
                                else if (name == "AlarmFrm")
                                {
                                    control.Window.Width = width;
                                    // The alarm window starts 160 above the bottom, Top 920 for
                                    // heigth 1080.
                                    control.Window.Top = heigth - 160;
                                    var el = control.Window.Children["Alarm0"];
                                    if (el != null)
                                    {
                                        el.Width = width;
                                    }
                                }//设置StatusFrm都会宽度
                                else if (name == "StatusFrm")
                                {
                                    control.Window.Width = width;
                                    // The status bar starts 35 above the bottom, Top 1045 for
                                    // 1080, with btnExit placed 80 from the right edge.
                                    control.Window.Top = heigth - 35;
                                    var el = control.Window.Children["btnExit"];
                                    if (el != null)
                                    {
                                        el.Left = width - 80;
                                    }
                                }
                                control.SaveXaml();
                            }

                            // Close runs whether or not the window loaded, so the designer control
                            // is released for each .xaml file.
                            control.Close();
                            control = null;
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes a user-defined or imported entry whose name matches case-insensitively and saves
        /// the index at once. User-defined entries also lose &lt;name&gt;.zip, built from the
        /// passed name, and imported entries lose their folder named by the stored item.Name;
        /// built-in entries and unknown names are left untouched.
        /// </summary>
        public static void Remove(string name)
        {
            var item = sourceTemplateList.FirstOrDefault(i => i.Name.ToLower() == name.ToLower() && (i.Type == TemplateType.UserDefined || i.Type == TemplateType.Imported));
            if (item != null && item.Type == TemplateType.UserDefined)
            {
                sourceTemplateList.Remove(item);
                Save(sourceTemplateList, DefaultSavePath);
                string templatePath = Path.Combine(Path.GetDirectoryName(DefaultSavePath), name + ".zip");
                if (File.Exists(templatePath))
                {
                    File.Delete(templatePath);
                }
            }
            if (item != null && item.Type == TemplateType.Imported)
            {
                sourceTemplateList.Remove(item);
                Save(sourceTemplateList, DefaultSavePath);
                string templatePath = Path.GetDirectoryName(DefaultSavePath);
                if (Directory.Exists(Path.Combine(templatePath, item.Name)))
                {
                    Directory.Delete(Path.Combine(templatePath, item.Name), true);
                }
            }
        }

        /// <summary>
        /// Recursively copies srcPath into destPath, overwriting existing files; callers create
        /// destPath first. A source folder named HDAFiles, in any letter case and at any depth, is
        /// skipped entirely.
        /// </summary>
        public static void CopyDirectory(string srcPath, string destPath)
        {
            //忽略HdaFile文件夹
            if (string.Equals(Path.GetFileNameWithoutExtension(srcPath), "HDAFiles", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            DirectoryInfo srcDir = new DirectoryInfo(srcPath);
            foreach (FileSystemInfo fsi in srcDir.GetFileSystemInfos())
            {
                string destPath1 = Path.Combine(destPath, fsi.Name);
                if (fsi is DirectoryInfo)
                {
                    if (!Directory.Exists(destPath1))
                    {
                        Directory.CreateDirectory(destPath1);
                    }
                    CopyDirectory(fsi.FullName, destPath1);
                }
                else
                {
                    File.Copy(fsi.FullName, destPath1, true);
                }
            }
        }

        /// <summary>
        /// Imports a template archive chosen by the user. The file is copied to a random temp
        /// folder and unpacked there; it must contain template_config.json naming a template that
        /// resolves to a subfolder of the template directory, or a warning is shown, the temp
        /// folder deleted and the exception rethrown.
        /// </summary>
        public static void ImportProjectTemplate(string projectFile, Action close)
        {
            string fileName = Path.GetFileName(projectFile);
            string plainFilePath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            if (!Directory.Exists(plainFilePath))
            {
                Directory.CreateDirectory(plainFilePath);
            }
            string plainFile = Path.Combine(plainFilePath, fileName);
            File.Copy(projectFile, plainFile, true);
            TemplateConfig config = null;
            try
            {
                ZipHelper.UnZip(plainFile, plainFilePath);
                string configFile = Path.Combine(plainFilePath, "template_config.json");
                if (!File.Exists(configFile))
                {
                    throw new Exception("template_config.json is not exist.");
                }
                string text = File.ReadAllText(configFile);
                config = JsonConvert.DeserializeObject<TemplateConfig>(text);
                if (config == null || !IsInTemplateFolder(config.TemplateName))
                {
                    throw new Exception("template_config.json is not valid.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Resource.TemplateImportResultInfo_FileIllegal, Resource.Msg_Tips, MessageBoxButton.OK, MessageBoxImage.Warning);
                Directory.Delete(plainFilePath, true);
                throw ex;
            }
            if (Assembly.GetExecutingAssembly().GetName().Version.CompareTo(new Version(config.VersionNo)) >= 0)
            {
                if (!Directory.Exists(Path.GetDirectoryName(DefaultSavePath)))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(DefaultSavePath));
                }
                string dstFile = Path.Combine(Path.GetDirectoryName(DefaultSavePath), config.TemplateName + ".zip");
                File.Copy(plainFile, dstFile, true);
                // The archive is unpacked again into a folder named after the template and the
                // copied zip deleted; the view model later expects template.zip inside this
                // folder.
                ZipHelper.UnZip(dstFile, Path.Combine(Path.GetDirectoryName(DefaultSavePath), config.TemplateName));
                if (File.Exists(dstFile))
                {
                    File.Delete(dstFile);
                }
                // Re-importing a template with the same exact name replaces its index entry.
                var item = sourceTemplateList.Where(p => p.Name == config.TemplateName).FirstOrDefault();
                if (item != null)
                {
                    sourceTemplateList.Remove(item);
                }
                // Every file in the Images subfolder becomes a preview, indexed from 0 in the
                // order GetFiles returns them; with no files, PreviewImgs keeps whatever the
                // config file held.
                string imagesDir = Path.Combine(Path.GetDirectoryName(DefaultSavePath), config.TemplateName, "Images");
                if (Directory.Exists(imagesDir))
                {
                    System.IO.DirectoryInfo di = new DirectoryInfo(imagesDir);
                    if (di.GetFiles().Length > 0)
                    {
                        config.PreviewImgs = new System.Collections.Generic.List<PreviewImg>();
                        var i = 0;
                        foreach (var imageFile in di.GetFiles())
                        {
                            config.PreviewImgs.Add(new PreviewImg { Index = i, SourcePath = imageFile.FullName });
                            i++;
                        }
                    }
                }
                sourceTemplateList.Add(new TemplateItem(config, TemplateType.Imported));

                Save(sourceTemplateList, DefaultSavePath);
            }
            else
            {
                MessageBox.Show(Resource.TemplateImportResultInfo_Incompatible, Resource.Msg_Tips, MessageBoxButton.OK, MessageBoxImage.Warning);
                Directory.Delete(plainFilePath, true);
                Application.Current.Dispatcher.Invoke(close);
                return;
            }
            Directory.Delete(plainFilePath, true);
            // close runs on the UI thread through the application dispatcher, and the success
            // message appears only after it.
            Application.Current.Dispatcher.Invoke(close);
            MessageBox.Show(Resource.TemplateImportResultInfo_Success, Resource.Msg_Tips, MessageBoxButton.OK, MessageBoxImage.Information);
        }



        /// <summary>
        /// Accepts a name only if it resolves strictly inside the template directory: with base
        /// "C:\T\", "Line" gives "C:\T\Line" and passes, while "", "." or ".." fail, as does a
        /// rooted path elsewhere.
        /// </summary>
        private static bool IsInTemplateFolder(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // The trailing separator stops a sibling such as "C:\T2" from matching the prefix
            // "C:\T".
            string baseDir = Path.GetFullPath(Path.GetDirectoryName(DefaultSavePath)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(baseDir, name));
            return target.Length > baseDir.Length && target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Rewrites the built-in blank and windowed entries of both lists to the DefaultLanguage
        /// app setting when their stored Lang differs; user-defined and imported entries keep their
        /// names.
        /// </summary>
        private static void ResetLang(ObservableCollection<TemplateItem> TemplateList, ObservableCollection<TemplateItem> sourceTemplateList)
        {
            string defaultlang = System.Configuration.ConfigurationManager.AppSettings["DefaultLanguage"].ToString();
            foreach (var item in TemplateList)
            {
                if (item.Lang != defaultlang)
                {
                    if (item.Type == TemplateType.None)
                    {
                        item.Lang = defaultlang;
                        item.Name = Resource.TemplateEmpty;
                        item.Description = Resource.TemplateEmpty1;
                    }
                    if (item.Type == TemplateType.Window)
                    {
                        item.Lang = defaultlang;
                        item.Name = Resource.TemplateWindow;
                        item.Description = Resource.TemplateWindow1;
                    }
                }
            }
            foreach (var item in sourceTemplateList)
            {
                if (item.Lang != defaultlang)
                {
                    if (item.Type == TemplateType.None)
                    {
                        item.Lang = defaultlang;
                        item.Name = Resource.TemplateEmpty;
                        item.Description = Resource.TemplateEmpty1;
                    }
                    if (item.Type == TemplateType.Window)
                    {
                        item.Lang = defaultlang;
                        item.Name = Resource.TemplateWindow;
                        item.Description = Resource.TemplateWindow1;
                    }
                }
            }
        }
    }
}
