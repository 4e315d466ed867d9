/*
 * Prepares an application folder for packaging and writes a WiX fragment that describes it.
 * CreateWixFragmentFile drives the whole run: it copies the folder named in the constructor into
 * DIAViewSourceTempDir, filtered by the ignore and include lists read from
 * InstallFilesSetting.xml. It then adjusts the copy (autologin file, removed .dat files,
 * DefaultLanguage in each .exe.config, HMIRun.exe icon) and walks it. GetValidDirecotry gives each
 * subdirectory a GUID-based id, PrintDirLevel writes the nested Directory tree and PrintDirFiles
 * writes one Component per directory with its File entries. The three StringBuilders and the file
 * counter are instance state shared by these steps, and their text is pasted into
 * WixFragmentTemplate.wxs.
 */
using PackageGenerator.Service;
using Log = DIAView.Common.Log;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace PackageGenerator.Utils
{
    class WixFilePrepareFragmentUtil
    {
        #region Constant and Readonly Fields
        /// <summary>
        /// Root of all working folders, under the user's temp path, e.g. "%TEMP%\DiaviewPack";
        /// every other path here is built from it.
        /// </summary>
        static internal string TempDir
        {
            get
            {
                return Path.Combine(Path.GetTempPath(), "DiaviewPack");
            }
        }
        static internal string WixProjectDir
        {
            get
            {
                return Path.Combine(TempDir, "WixProject");
            }
        }
        /// <summary>
        /// Folder holding InstallFilesSetting.xml and WixFragmentTemplate.wxs, both read by this
        /// class.
        /// </summary>
        static internal string InstallSetting
        {
            get
            {
                return Path.Combine(WixProjectDir, "InstallSetting");
            }
        }

        /// <summary>
        /// Staging copy of the application folder; it is deleted and rebuilt on each
        /// CreateWixFragmentFile call, and the fragment's File sources point into it.
        /// </summary>
        static public string DIAViewSourceTempDir
        {
            get
            {
                return Path.Combine(TempDir, "DIAViewSourceTemp");
            }
        }
        #endregion

        #region User/Public Property
        /// <summary>
        /// Path of an .ico file to put into HMIRun.exe; a non-empty value must name an existing
        /// file or ModifyHMIRunIcon throws.
        /// </summary>
        public string NewHmiRunIcon { get; internal set; }
        #endregion

        #region Proteced/Private Field
        /// <summary>
        /// The ignore and include lists hold full paths, built by joining the application folder
        /// with the relative paths from the settings file; List.Contains matches them as exact,
        /// case-sensitive strings.
        /// </summary>
        private List<string> ignoreDirs = new List<string>();
        private List<string> ignoreFiles = new List<string>();
        private List<string> includeFiles = new List<string>();
        private string _diaviewPath = "";
        /// <summary>
        /// Counter for File ids. It advances once per emitted file and is never reset, so a second
        /// fragment from the same instance continues where the first stopped, e.g. F.99000001,
        /// F.99000002.
        /// </summary>
        private int index = 99000001;
        /// <summary>
        /// Text builders filled by PrintDirLevel and PrintDirFiles and substituted into the
        /// template; CreateWixFragmentFile clears them before each run.
        /// </summary>
        private StringBuilder sbDirectory = new StringBuilder();
        private StringBuilder sbDirectoryRef = new StringBuilder();
        private StringBuilder sbComponentGroup = new StringBuilder();
        #endregion

        #region constructs and initialize method

        public WixFilePrepareFragmentUtil(string diaViewPath)
        {
            _diaviewPath = diaViewPath;
        }

        #endregion

        #region Protected/Private method

        /// <summary>
        /// Order matters: the settings are read before copying so the filters apply, the old
        /// staging folder is removed so nothing stale is packaged, and the post-copy edits run on
        /// the fresh copy.
        /// </summary>
        private void CopyInstallFilesToTempPath(string language)
        {
            //1.read config file.
            ReadInstallFileSetting();

            //2. put file to temp path
            FileUtils.DeleteDirectory(DIAViewSourceTempDir);
            FileUtils.DeleteDirectory(WixSetupGeneratorBase.MsiOutputDir);

            CopyDirFileToDIAViewSourceTempDir(_diaviewPath);
            // Forced files are copied after the tree walk, so they land even inside ignored
            // directories. A file that is also on the ignore list is still skipped by
            // CopyFileToDIAViewSourceTempDir, and entries that don't exist are passed over.
            foreach (string item in includeFiles)
            {
                if (File.Exists(item))
                {
                    CopyFileToDIAViewSourceTempDir(item);
                }
            }
            CreateAutologinFile(DIAViewSourceTempDir);
            DeleteTempAuthFile(DIAViewSourceTempDir);
            SetLanguage(DIAViewSourceTempDir, language);
        }

        /// <summary>
        /// Removes every file matching DIAView.Framework_*.dat anywhere in the staging copy; the
        /// first failure is logged and ends the loop, leaving any remaining matches in place.
        /// </summary>
        private void DeleteTempAuthFile(string dir)
        {
            try
            {
                string[] files = Directory.GetFiles(DIAViewSourceTempDir, "DIAView.Framework_*.dat", SearchOption.AllDirectories);
                foreach (var item in files)
                {
                    File.Delete(item);
                }
            }
            catch (Exception e)
            {
                Log.Logger.Error("Failed to delete temporary authorization file" + e);
            }
        }

        /// <summary>
        /// Rewrites the DefaultLanguage setting in every .exe.config found anywhere in the staging
        /// copy.
        /// </summary>
        private void SetLanguage(string filePath, string targetLang)
        {
            string []fileNames = Directory.GetFiles(filePath, "*.exe.config", SearchOption.AllDirectories);
            foreach (var configFile in fileNames)
            {
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.Load(configFile);
                    XmlNodeList nodes = xmlDoc.SelectNodes("/configuration/appSettings/add[@key='DefaultLanguage']");
                    // A file is changed only when it holds exactly one DefaultLanguage entry with
                    // a value attribute; others are left untouched. A load or save error is logged
                    // and the loop moves on to the next file.
                    if (nodes != null && nodes.Count == 1 && nodes[0].Attributes["value"] != null)
                    {
                        string oldlang = nodes[0].Attributes["value"].InnerText;
                        nodes[0].Attributes["value"].InnerText = targetLang;
                        xmlDoc.Save(configFile);
                    }
                }
                catch (Exception ex)
                {
                    Log.Logger.Error("Update Language Error " + configFile + ", " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Writes a fixed autologin.xml with isoneclick="true" into the staging root, replacing any
        /// file of that name copied from the source.
        /// </summary>
        private void CreateAutologinFile(string destDir)
        {
            string autologinFilePath = Path.Combine(destDir, "autologin.xml");
            string content = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
            content += "<AutoLoginConfig xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" isoneclick = \"true\"/>";
            File.WriteAllText(autologinFilePath, content, Encoding.UTF8);
        }

        private void CopyFileToDIAViewSourceTempDir(string file)
        {
            if (ignoreFiles.Contains(file)) return;
            // The path must start with the application folder plus a separator: for "C:\App" and
            // "C:\App\bin\a.dll" the relative name is "bin\a.dll", which gives
            // "<staging>\bin\a.dll". Existing targets are overwritten.
            string relativeName = file.Substring(_diaviewPath.Length + 1);
            string destFile = Path.Combine(DIAViewSourceTempDir, relativeName);
            FileUtils.CopyFile(file, destFile, true);
        }

        /// <summary>
        /// Copy file to Temp dir
        /// </summary>
        /// <param name="dir"></param>
        private void CopyDirFileToDIAViewSourceTempDir(string dir)
        {
            // An ignored directory stops the recursion, so nothing below it is copied unless it
            // comes back in through the include list.
            if (ignoreDirs.Contains(dir))
            {
                return;
            }
            string[] files = Directory.GetFiles(dir, "*.*", SearchOption.TopDirectoryOnly);
            foreach (var file in files)
            {
                CopyFileToDIAViewSourceTempDir(file);
            }

            string[] dirs = Directory.GetDirectories(dir, "*.*", SearchOption.TopDirectoryOnly);
            foreach (var item in dirs)
            {
                CopyDirFileToDIAViewSourceTempDir(item);
            }
        }

        /// <summary>
        /// The lists are rebuilt on each call so entries from a previous run don't carry over. The
        /// root element must contain IgnoreDirectory, IgnoreFiles and IncludeFiles sections, and
        /// each is read for its Directory or File children.
        /// </summary>
        private void ReadInstallFileSetting()
        {
            ignoreDirs = new List<string>();
            ignoreFiles = new List<string>();
            includeFiles = new List<string>();
            string xmlfile = Path.Combine(InstallSetting, @"InstallFilesSetting.xml");

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlfile);

            // 忽略文件夹
            foreach (XmlNode item in xmlDoc.DocumentElement.SelectSingleNode("IgnoreDirectory").SelectNodes("Directory"))
            {
                ignoreDirs.Add(Path.Combine(_diaviewPath, item.Attributes["DirectoryPath"].Value));
            }

            // 忽略文件
            foreach (XmlNode item in xmlDoc.DocumentElement.SelectSingleNode("IgnoreFiles").SelectNodes("File"))
            {
                ignoreFiles.Add(Path.Combine(_diaviewPath, item.Attributes["FilePath"].Value));
            }

            // 强制添加
            foreach (XmlNode item in xmlDoc.DocumentElement.SelectSingleNode("IncludeFiles").SelectNodes("File"))
            {
                includeFiles.Add(Path.Combine(_diaviewPath, item.Attributes["FilePath"].Value));
            }
        }

        private void ModifyHMIRunIcon()
        {
            // The check runs before the icon is changed, so a bad path stops packaging with a
            // message that names the file.
            if (!String.IsNullOrEmpty(NewHmiRunIcon) && !File.Exists(NewHmiRunIcon))
            {
                throw new Exception("Icon does not exists. " + NewHmiRunIcon);
            }

            try
            {
                string destFile = Path.Combine(DIAViewSourceTempDir, "HMIRun.exe"); 
                IconHelper iconChange = new IconHelper();
                // Any failure from the icon change is logged with its details and rethrown as a
                // generic exception, so the caller's packaging fails.
                iconChange.ChangeIcon(destFile, NewHmiRunIcon);
            }
            catch(Exception e)
            {
                Log.Logger.Error("Failed to modify icon file" + e);
                throw new Exception("Failed to modify icon file. ");
            }            
        }
        #endregion

        #region User/Public method

        /// <summary>
        /// Public entry point; the language given here is written into the copied config files.
        /// </summary>
        public void CreateWixFragmentFile(string language)
        {
            //Copy file to dir
            CopyInstallFilesToTempPath(language);

            // modify HmiRun icon
            ModifyHMIRunIcon();

            //generate files
            sbDirectory.Clear();
            sbDirectoryRef.Clear();
            sbComponentGroup.Clear();

            // Maps each staging subdirectory path to its id. The root is added only after
            // PrintDirLevel, which recognises the root by its path and writes it as the
            // SetupFolder reference instead of looking it up.
            Dictionary<string, string> dicDirs = new Dictionary<string, string>();
            GetValidDirecotry(DIAViewSourceTempDir, dicDirs);

            // define level dir
            PrintDirLevel(DIAViewSourceTempDir, dicDirs);
            //DirectoryRef
            dicDirs.Add(DIAViewSourceTempDir, "SetupFolder");
            PrintDirFiles(dicDirs);
            string fragId = "Fragment_ProjectRuntimeAndClient";
            string compId = "ComponentGroup_ProjectRuntimeAndClient";
            // The template's placeholders are swapped for the generated text. The XML is then
            // reformatted and saved as Fragment_ProjectRuntimeAndClient.wxs in the WiX project
            // folder.
            string strWixContent = File.ReadAllText(Path.Combine(InstallSetting, @"WixFragmentTemplate.wxs"), Encoding.UTF8)
                                .Replace("#FragmentId#", fragId)
                                .Replace("#DirectoryPart#", sbDirectory.ToString())
                                .Replace("#DirectoryRefPart#", sbDirectoryRef.ToString())
                                .Replace("#ComponentGroupId#", compId)
                                .Replace("#ComponentGroupPart#", sbComponentGroup.ToString());
            string strWixFormatContent = XmlFormatUtils.FormatXML(strWixContent);
            File.WriteAllText(Path.Combine(WixProjectDir, @"Fragment_ProjectRuntimeAndClient.wxs"), strWixFormatContent, Encoding.UTF8);
        }

        /// <summary>
        /// Recurses depth-first and gives every subdirectory a fresh GUID written as uppercase hex
        /// with the dashes removed; the ids change on every run.
        /// </summary>
        private void GetValidDirecotry(string dir, Dictionary<string, string> dicDirs)
        {
            string[] dirs = Directory.GetDirectories(dir);
            foreach (var item in dirs)
            {
                string strGuidNoDotation = Guid.NewGuid().ToString().ToUpper().Replace("-", "");
                dicDirs.Add(item, strGuidNoDotation);

                GetValidDirecotry(item, dicDirs);
            }
        }

        /// <summary>
        /// Writes one Directory element for dir and then, recursively, its children, which builds
        /// the nested tree; the root becomes a DirectoryRef to SetupFolder.
        /// </summary>
        private void PrintDirLevel(string dir, Dictionary<string, string> dicDirs)
        {
            List<string> childrenDir = new List<string>();
            // Children are found by scanning all entries for those whose parent path equals dir,
            // so the whole map is searched once per directory.
            foreach (var item in dicDirs)
            {
                if (!dir.Equals(item.Key))
                {
                    DirectoryInfo di = new DirectoryInfo(item.Key);
                    if (dir.Equals(di.Parent.FullName))
                    {
                        childrenDir.Add(item.Key);
                    }
                }
            }
            string dirName = new DirectoryInfo(dir).Name;

            if (IsRootDirectory(dir))
            {
                sbDirectory.AppendLine(@"<DirectoryRef Id=""SetupFolder"" >");
            }
            else
            {
                try
                {
                    // Directory ids take the form "Di.<id>", and PrintDirFiles reuses that form
                    // when it refers to the same folder.
                    sbDirectory.AppendLine(@"<Directory Id=""Di." + dicDirs[dir] + "\" Name=\"" + dirName + "\" >");
                }
                catch(Exception ex)
                {
                    Log.Logger.Error("dir=" + dir);
                    throw ex;
                }
            }
            foreach (var item in childrenDir)
            {
                PrintDirLevel(item, dicDirs);
            }
            if (IsRootDirectory(dir))
            {
                sbDirectory.AppendLine(@"</DirectoryRef>");
            }
            else
            {
                sbDirectory.AppendLine(@"</Directory>");
            }
        }

        /// <summary>
        /// This comparison ignores case, unlike the ordinal matches used elsewhere in this class.
        /// </summary>
        private bool IsRootDirectory(string path)
        {
            if (DIAViewSourceTempDir.Equals(path, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Emits one Component per directory, including the root and empty folders, each wrapped in
        /// a DirectoryRef to that directory. It then adds a ComponentRef for each one so they are
        /// listed in the group.
        /// </summary>
        private void PrintDirFiles(Dictionary<string, string> dicDirs)
        {
            List<string> lstComponentId = new List<string>();
            foreach (var item in dicDirs)
            {
                if (IsRootDirectory(item.Key))
                {
                    sbDirectoryRef.AppendLine(@"<DirectoryRef Id=""SetupFolder""> ");
                }
                else
                {
                    sbDirectoryRef.AppendLine(@"<DirectoryRef Id=""Di." + item.Value + "\"> ");
                }

                // Each component gets a new GUID in braced form on every run.
                string strGuidWithDotation = Guid.NewGuid().ToString("B");
                string componenId = "C." + item.Value;
                sbDirectoryRef.AppendLine(" <Component Id = \"" + componenId + "\" Guid = \"" + strGuidWithDotation + "\" >");

                //Get Directory File
                string[] files = Directory.GetFiles(item.Key);
                foreach (var file in files)
                {
                    if (!ignoreFiles.Contains(file))
                    {
                        string id = "F." + index.ToString();
                        // File ids come from the shared counter, and Source is the full staging
                        // path escaped for XML.
                        sbDirectoryRef.AppendLine(@"<File Id=""" + id + "\" Source=\"" + FileNameXmlCharactorConvert(file) + "\"  />");
                        index++;
                    }
                }
                // RemoveFolder lets uninstall delete the folder itself; its id is "RF." followed
                // by the directory id.
                sbDirectoryRef.AppendLine(@"<RemoveFolder Id=""RF." + item.Value + "\" On=\"uninstall\"/>");
                sbDirectoryRef.AppendLine(@" </Component>");
                lstComponentId.Add(componenId);
                sbDirectoryRef.AppendLine(@"</DirectoryRef>");
            }
            foreach (var item in lstComponentId)
            {
                sbComponentGroup.AppendLine(@"<ComponentRef Id=""" + item + "\" />");
            }
        }
        #endregion

        /// <summary>
        /// Escapes the five XML special characters for use in a double-quoted attribute. "&amp;" is
        /// replaced first so the entities added afterwards are not escaped again, e.g.
        /// "a&amp;b'.txt" becomes "a&amp;amp;b&amp;apos;.txt".
        /// </summary>
        private string FileNameXmlCharactorConvert(string fileName)
        {
            fileName = fileName.Replace("&", "&amp;");
            fileName = fileName.Replace("<", "&lt;");
            fileName = fileName.Replace(">", "&gt;");
            fileName = fileName.Replace("\"", "&quot;");
            fileName = fileName.Replace("'", "&apos;");
            return fileName;
        }
    }
}
