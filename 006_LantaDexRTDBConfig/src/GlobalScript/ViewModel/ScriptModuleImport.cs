/*
 * Imports global script modules from a .modules archive the user picks, places them in the
 * project's Data\GlobalScripts folder and registers them with the given ScriptModuleGroup.
 * ImportGlobalScriptFile asks for the file and, if the archive is encrypted, a password. It then
 * extracts the archive into a temporary subfolder and passes the resulting entry lists to
 * LoadImportModules. That method checks that each entry stays inside both folders, copies or
 * renames it, loads it into the group, saves the group list and shows a summary, while a finally
 * block removes the temporary folder.
 */
using System;
using System.Linq;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.GlobalScript.View;
using LantaDex.RTDB.Config.Resources;
using Microsoft.Win32;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.GlobalScript;
using System.Collections.Generic;
using System.IO;

namespace LantaDex.RTDB.Config.GlobalScript.ViewModel
{
    /// <summary>
    /// ScriptModuleImport
    /// </summary>
    public class ScriptModuleImport
    {
        private ScriptModuleGroup _scriptModuleGroup;

        /// <summary>
        /// Global Script Directory
        /// </summary>
        public string GlobleScriptDir { get; set; }

        /// <summary>
        /// Gets GlobleScriptDir
        /// </summary>
        /// <param name="scriptModuleGroup"></param>
        public ScriptModuleImport(ScriptModuleGroup scriptModuleGroup)
        {
            _scriptModuleGroup = scriptModuleGroup;
            // The target folder is resolved once, from the project loaded in the server instance,
            // so later project changes do not move it.
            GlobleScriptDir = Path.Combine(ScadaServer.GetInstance(true).Project.GetProjectDirectory(), "Data", "GlobalScripts");
        }

        /// <summary>
        /// Import GlobalScriptFile
        /// </summary>
        /// <param name="moduleName"></param>
        public void ImportGlobalScriptFile(string moduleName = "Module")
        {

            OpenFileDialog dialog = new OpenFileDialog
            {
                Filter = Resource.GlobleScript + "(*.modules)|*.modules",
                Title = Resource.Import
            };
            bool? result = dialog.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true continues; cancelling
            // or closing the dialog does nothing.
            if (result == true)
            {
                var sourceFileName = dialog.FileName;
                string password = null;
                var targetDir = string.Empty;
                try
                {
                    // Cancelling the password window returns early; targetDir is still empty then,
                    // so the finally block finds no folder to delete.
                    if (UNZipFile.IsEncrypted(sourceFileName, GlobleScriptDir))
                    {
                        ImportGsPasswordWindow passWindow = new ImportGsPasswordWindow();
                        result = passWindow.ShowDialog();
                        if (result == true)
                            password = passWindow.GetPwd();
                        else return;
                    }
                    string sZipPathOnly = "";
                    // Key 0 holds entries to import and key 1 entries that failed; both lists must
                    // exist because LoadImportModules indexes them directly.
                    Dictionary<int, List<string>> dic = new Dictionary<int, List<string>>()
                    {
                        {0, new List<string>()},
                        {1, new List<string>()}
                    };
                    // The temporary folder name joins the current tick count with a random number,
                    // so it sits inside GlobleScriptDir under a fresh name.
                    targetDir = Path.Combine(GlobleScriptDir, (System.DateTime.Now.Ticks).ToString() + new Random(100000).Next().ToString());

                    // When extraction reports failure, sZipPathOnly is shown in the warning
                    // instead of loading anything.
                    if (UNZipFile.UnzipGlobleScriptFile(sourceFileName, targetDir, ref dic, ref sZipPathOnly, password))
                    {
                        LoadImportModules(dic, targetDir, moduleName);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(Resource.ImportFailure + ":" + Environment.NewLine + sZipPathOnly, Resource.Warning);
                    }
                }
                catch (Exception ex)
                {
                    System.Windows.Forms.MessageBox.Show(Resource.ImportFailure + ":" + Environment.NewLine + ex.Message, Resource.Warning);
                }
                finally
                {
                    // The extracted files are needed only while loading, so the temporary folder
                    // is removed whether the import succeeded, failed or threw.
                    if (Directory.Exists(targetDir))
                        Directory.Delete(targetDir, true);
                }
            }
        }


        private void LoadImportModules(Dictionary<int, List<string>> dic, string baseDirectory, string moduleName)
        {
            List<string> existGsNames = new List<string>();
            var dir = new DirectoryInfo(GlobleScriptDir);
            // The existing names are read once before the loop, so files written by this loop are
            // not included when later entries are checked.
            existGsNames = dir.GetFiles().Select(p => p.Name).ToList();
            string gsName = string.Empty;
            string sourceFileName = string.Empty;
            string destFileName = string.Empty;
            ScriptModule scriptModule = null;
            foreach (var file in dic[0])
            {
                // An entry whose combined path resolves outside either folder, for example through
                // "..", is not copied and is reported as failed.
                if (!IsInsideDirectory(Path.Combine(GlobleScriptDir, file), GlobleScriptDir) ||
                    !IsInsideDirectory(Path.Combine(baseDirectory, file), baseDirectory))
                {
                    dic[1].Add(file);
                    continue;
                }
                if (existGsNames.Contains(file))
                {
                    // On a name clash the module gets a unique name built from moduleName plus
                    // ".gs". It is loaded from the extracted copy, attached to the group and
                    // renamed to that name without its extension.
                    gsName = _scriptModuleGroup.GenerateDefaultUniqueName(moduleName) + ".gs";
                    sourceFileName = Path.Combine(baseDirectory, file);
                    destFileName = Path.Combine(GlobleScriptDir, gsName);
                    if (File.Exists(destFileName))
                    {
                        File.Delete(destFileName);
                    }
                    scriptModule = _scriptModuleGroup.Load(sourceFileName);
                    scriptModule.ParentGroup = _scriptModuleGroup;
                    scriptModule.Name = Path.GetFileNameWithoutExtension(gsName);
                }
                else
                {
                    // Without a clash the entry keeps its name, is copied over any same-named file
                    // and is loaded from its new location.
                    gsName = file;
                    destFileName = Path.Combine(GlobleScriptDir, gsName);
                    sourceFileName = Path.Combine(baseDirectory, file);
                    File.Copy(sourceFileName, destFileName, true);
                    scriptModule = _scriptModuleGroup.Load(destFileName);

                }
                _scriptModuleGroup.Modules.Add(scriptModule);
            }
            // The group list is saved once, after every entry has been handled.
            _scriptModuleGroup.SaveGroupList();

            if (dic[1].Count <= 0)
                System.Windows.Forms.MessageBox.Show(Resource.ImportSuccess, Resource.Tips);
            else
            {
                // The failed entries are listed one per line under the heading text.
                string unSuccess = Resource.ImportFailFiles;
                foreach (var file in dic[1])
                {
                    unSuccess = unSuccess + Environment.NewLine + file;
                }
                System.Windows.Forms.MessageBox.Show(unSuccess, Resource.Tips);
            }
        }

        private static bool IsInsideDirectory(string path, string directory)
        {
            // Appending a separator keeps a sibling such as GlobalScripts2 from matching
            // GlobalScripts, and the comparison ignores case.
            string fullDir = Path.GetFullPath(directory).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(fullDir, StringComparison.OrdinalIgnoreCase);
        }
    }
}
