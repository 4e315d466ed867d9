/*
 * Keeps a one-time backup of the system resource files and reads it back.
 * CheckIsBakSystemResourecFiles, or its Task-based wrapper, creates a ResourceBak folder beside
 * the entry assembly. Only while that folder is empty, it copies in the .resx files whose names
 * contain zh-CN, en or zh-CHT. GetSysResourceItemBak parses each backed-up file into a
 * ResourceItemCollection keyed by culture name. SysResViewModel.RestoreInitialValue uses that
 * result to reset values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Resources;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Resource;

namespace LantaDex.RTDB.Config.Language.ViewModel
{
    public class ResourceHelper
    {
        public static void CheckIsBakSystemResourecFilesAsync()
        {
            // The returned Task is not kept or awaited. Any failure is logged inside the worker.
            Task.Factory.StartNew(CheckIsBakSystemResourecFiles);
        }

        public static void CheckIsBakSystemResourecFiles()
        {
            try
            {
                var originalPath = ScadaServer.EntryAssemblyDirectory;
                var bakPath = ScadaServer.EntryAssemblyDirectory + "\\ResourceBak";
                if (!Directory.Exists(bakPath))
                {
                    Directory.CreateDirectory(bakPath);
                }
                var validFiles = Directory.GetFiles(bakPath);
                // Files are copied only when the backup folder holds no files at all, so an
                // existing backup is never refreshed.
                if (!validFiles.Any())
                {

                    var sourceFilesPath = Directory.EnumerateFiles(originalPath, "*.*.resx");
                    foreach (var sourceFilePath in sourceFilesPath)
                    {
                        var filename = Path.GetFileName(sourceFilePath);
                        // This is a plain substring test on the whole file name. For example,
                        // "Screen.fr.resx" qualifies because "Screen" contains "en".
                        if (!string.IsNullOrEmpty(filename) && (filename.Contains("zh-CN") || filename.Contains("en") || filename.Contains("zh-CHT")))
                        {
                            // The overwrite flag is true, so a file already present in the backup
                            // is replaced.
                            File.Copy(originalPath + "\\" + filename, bakPath + "\\" + filename, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }

        }

        public static Dictionary<string, ResourceItemCollection> GetSysResourceItemBak()
        {
            var path = ScadaServer.EntryAssemblyDirectory + "\\ResourceBak";
            // GetFiles throws if ResourceBak does not exist. The method returns null when the
            // folder has no matching .resx files.
            var files = Directory.GetFiles(path, "*.*.resx");
            if (files.Any())
            {
                var resItems = new Dictionary<string, ResourceItemCollection>();
                var sysResource = new ResourceGroup("SystemResource");
                for (int i = 0; i < files.Length; i++)
                {
                    try
                    {
                        var filename = Path.GetFileName(files[i]).Split('.');
                        // The culture is the second-to-last dot-separated part of the file name;
                        // for example, "Strings.zh-CN.resx" gives "zh-CN". Only the first file for
                        // each culture is read.
                        var cultureName = filename[filename.Length - 2];
                        if (resItems.ContainsKey(cultureName))
                        {
                            continue;
                        }
                        // GetCultureInfo throws for an unknown name. The catch below logs a
                        // warning and moves on to the next file.
                        var culture = CultureInfo.GetCultureInfo(cultureName);
                        // UseResXDataNodes makes the enumerator yield ResXDataNode values, so each
                        // entry's comment can be read.
                        var resxReader = new ResXResourceReader(files[i]) { UseResXDataNodes = true };
                        var enumerator = resxReader.GetEnumerator();
                        var resItem = new ResourceItemCollection(sysResource);
                        while (true)
                        {
                            if (!enumerator.MoveNext()) break;
                            var node = (ResXDataNode)enumerator.Value;
                            // The node comment is split at "(" and ")". The part before "("
                            // becomes the Guid, and the part inside the parentheses is parsed as
                            // the resource type. For example, "abc(String)" splits into ["abc",
                            // "String", ""]. Without a parenthesised part the type stays String.
                            var comments = node.Comment.Split('(', ')');
                            var guid = comments[0];
                            DIAView.Common.Helpers.ResourceHelpers.ResourceType type = DIAView.Common.Helpers.ResourceHelpers.ResourceType.String;
                            if (comments.Length > 1)
                            {
                                Enum.TryParse(comments[1], out type);
                            }
                            resItem.Add(new ResourceItem(enumerator.Key.ToString(), node.GetValue((ITypeResolutionService)null).ToString())
                            {
                                Guid = guid,
                                ResType = type,
                                CurrentCulture = cultureName,
                            });
                        }
                        // The collection is keyed by culture.Name, the name as normalised by
                        // CultureInfo.
                        resItems.Add(culture.Name, resItem);
                    }
                    catch (Exception ex)
                    {
                        Logger.Warn(ex.Message);

                    }

                }
                return resItems;
            }
            return null;
        }

    }
}
