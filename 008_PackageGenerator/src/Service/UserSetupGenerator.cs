/*
 * Adds the user's project to an installer that has already been built. The project folder is
 * copied to a temp folder, pruned according to the packing options, zipped, and written into the
 * installer's Binary table together with a small settings stream. It runs after the runtime
 * installer has been generated, reads its options through the owning SetupService, and edits the
 * installer file in place.
 */
using System.Diagnostics;
using System.IO;
using DIAView.Common.Log;
using Microsoft.Deployment.Compression.Zip;
using Microsoft.Deployment.WindowsInstaller;
using PackageGenerator.Utils;

namespace PackageGenerator.Service
{
    class UserSetupGenerator: WixSetupGeneratorBase
    {
        private readonly SetupService setupService;

        public UserSetupGenerator(SetupService setupService)
        {
            this.setupService = setupService;
        }

        /// <summary>
        /// 打包
        /// </summary>
        /// <param name="msiFile"></param>
        /// <returns></returns>
        public bool EmbedProjectFile(string msiFile)
        {
            Logger.Info("User project setup pack start.");
            var sw = new Stopwatch();
            try
            {
                sw.Start();

                // The zip goes into a new temp file. The project is read from the folder that
                // holds the project file, and the fixed temp copy is deleted first so that
                // leftovers from an earlier build are not packed.
                var zipPath = Path.GetTempFileName();
                var projectDir = Path.GetDirectoryName(setupService.PackingOption.UserProjectFile);
                FileUtils.DeleteDirectory(TempUserProjectDir);
                FileUtils.CopyDirectory(projectDir, TempUserProjectDir, true);

                //不导出HDA数据，删除
                if (!setupService.PackingOption.EnablePackageHdaData)
                {
                    FileUtils.DeleteDirectory(Path.Combine(TempUserProjectDir, "HDAFiles"));
                }

                //不导出配方数据，删除
                if (!setupService.PackingOption.EnablePackageReceipData)
                {
                    FileUtils.DeleteFile(Path.Combine(TempUserProjectDir, "Data", "Recipe.dvdat"));
                }


                Microsoft.Deployment.Compression.ArchiveInfo userProjectArchive = new ZipInfo(zipPath);
                // Packs the pruned copy recursively at maximum compression, so the deletions above
                // change only the archive and not the user's project.
                userProjectArchive.Pack(TempUserProjectDir, true, Microsoft.Deployment.Compression.CompressionLevel.Max, null);

                using (Database msiDatabase = new Database(msiFile, DatabaseOpenMode.Direct))
                {
                    //添加用户工程压缩包
                    using (View view = msiDatabase.OpenView("INSERT INTO `Binary` (`Name`, `Data`) VALUES(?, ?)"))
                    {
                        using (Record record = new Record(2))
                        {
                            record[1] = "UserProject";
                            record.SetStream(2, zipPath);
                            view.Execute(record);
                        }
                        //写入配置文件
                        using (Record record = new Record(2))
                        {
                            var tmpPath = Path.GetTempFileName();
                            // The settings stream is one UTF-8 line; for a shortcut name Runtime
                            // it reads HMIRunShortcutName=Runtime.
                            File.WriteAllText(tmpPath, "HMIRunShortcutName=" + this.setupService.PackingOption.HmiRunShortcutName, System.Text.Encoding.UTF8);
                            record[1] = "CustomSetting";
                            record.SetStream(2, tmpPath);
                            view.Execute(record);
                        }
                    }

                    // The check uses the original project folder, not the pruned copy, and counts
                    // only files directly inside it, so subfolders alone do not set the property.
                    var webGraphicPagesDir = Path.Combine(projectDir, "WebGraphicPages");
                    Logger.Debug($"WebGraphicPagesDir = {webGraphicPagesDir}");

                    var di = new DirectoryInfo(webGraphicPagesDir);
                    if (di.Exists && di.GetFiles().Length > 0)
                    {
                        using (View view = msiDatabase.OpenView("INSERT INTO `Property` (`Property`, `Value`) VALUES(?, ?)"))
                        {
                            using (Record record = new Record(2))
                            {
                                record.SetString(1, "Install_Vcredist2013_x86");
                                record.SetString(2, "1");
                                view.Execute(record);
                            }
                        }
                    }




                    // Commit writes the inserted rows to the installer file before the database is
                    // disposed.
                    msiDatabase.Commit();
                }
                // The method either returns true or throws. Any failure while copying, zipping or
                // editing the installer reaches the caller as an exception after the elapsed time
                // is logged.
                return true;

            }
            finally
            {
                sw.Stop();
                Logger.Info($"User project setup pack end. ElapsedMilliseconds = {sw.ElapsedMilliseconds}");

            }

        }

    }
}
