/*
 * Runs a whole setup build. CreateSetup stores the packing options and extracts the WiX project
 * sources into the temp folder. It then has the runtime generator compile the installer and the
 * user generator embed the user's project into it. Last, it copies the result and any prerequisite
 * folders to the output directory. Both generators get this instance in the constructor, read
 * PackingOption from it and report progress through RaiseEvent, so PackingOption must be set
 * before either runs. Each stage is announced as a PackingPhase event before it starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using DIAView.Common.Log;
using PackageGenerator.Utils;

namespace PackageGenerator.Service
{
    public class SetupService
    {


        public event Action<PackingEventArgs> OnProcessHandler;

        /// <summary>
        /// Every event is logged at trace level before subscribers are called. With no subscribers
        /// nothing is invoked, and an exception thrown by a handler passes into the build step that
        /// raised the event.
        /// </summary>
        public void RaiseEvent(PackingEventArgs packingEvent)
        {
            Logger.Trace($"RaiseEvent PackingStage={packingEvent.PackingStage}\t Message={packingEvent.Message}");
            OnProcessHandler?.Invoke(packingEvent);
        }

        public void RaiseEvent(PackingPhase packingStage, string messaeg = null, object sender = null)
        {
            var eventArgs = new PackingEventArgs {PackingStage = packingStage, Message = messaeg};
            RaiseEvent(eventArgs);
        }

        public SetupService()
        {
            runtimeMsiGenerator = new RuntimeSetupGenerator(this);
            userSetupGenerator = new UserSetupGenerator(this);
        }

        public PackingOption PackingOption { get; private set; }
        private readonly RuntimeSetupGenerator runtimeMsiGenerator;
        private readonly UserSetupGenerator userSetupGenerator;


        /// <summary>
        /// There is no catch, so a failing stage stops the sequence, Finished is not raised and the
        /// exception reaches the caller. The finally block still logs the total elapsed time.
        /// </summary>
        public void CreateSetup(PackingOption packingOption)
        {
            var sw = new Stopwatch();
            try
            {
                sw.Start();
                PackingOption = packingOption;
                RaiseEvent(PackingPhase.Start);
                RaiseEvent(PackingPhase.PrepareCompile);
                PrepareCompileSources();
                RaiseEvent(PackingPhase.StartCompileRuntime);
                runtimeMsiGenerator.Generator();
                // The installer path is derived from the language id, so CopySetupFileToOutput
                // finds the same file again by calling this with the same id.
                var setupFilePath = RuntimeSetupGenerator.GetSetupFilePath(PackingOption.LanguageId);
                RaiseEvent(PackingPhase.StartCompileUserProject);
                userSetupGenerator.EmbedProjectFile(setupFilePath);
                RaiseEvent(PackingPhase.CopyFileToOutputDir);
                CopySetupFileToOutput();
                RaiseEvent(PackingPhase.Finished);

            }
            finally
            {
                sw.Stop();
                Logger.Info($"setup pack end. Total Elapsed {sw.ElapsedMilliseconds} Milliseconds");
            }

        }

        /// <summary>
        /// 安装前提软件
        /// </summary>
        public List<string> PrerequisiteSoftwareNames => new List<string> { "DotNet", "SenseLockDrivers", "Patch", "OPC" };


        [Obsolete]
        private void DeleteCompileTempFile()
        {
            var tempDir = WixSetupGeneratorBase.TempDir;
            if (Directory.Exists(tempDir))
            {
                FileUtils.DeleteDirectory(tempDir);
            }
        }

        /// <summary>
        /// 打包前准备
        /// </summary>
        public void PrepareCompileSources()
        {
            WixSetupGeneratorBase.PrepareCompileRefrenceSources();
        }

        /// <summary>
        /// 复制安装文件到输出目录下
        /// </summary>
        public void CopySetupFileToOutput()
        {
            var sw = new Stopwatch();
            sw.Start();
            Logger.Info("Start copy install files.");
            var outputDir = this.PackingOption.OutputDir;
            // The whole output directory is deleted and recreated, so any files already in it are
            // lost, not only earlier installers.
            if (Directory.Exists(outputDir))
            {
                FileUtils.DeleteDirectory(outputDir);
            }
            Directory.CreateDirectory(outputDir);

            string sourceSetupFilePath = RuntimeSetupGenerator.GetSetupFilePath(this.PackingOption.LanguageId);
            var outputPath = "";
            // Without the runtime, only the installer is copied, named after the shortcut name
            // followed by the current date as yyyyMMdd. The early return also skips the final
            // elapsed-time log.
            if (!PackingOption.EnablePackageRuntime)
            {
                outputPath = Path.Combine(outputDir,
                    $"{this.PackingOption.HmiRunShortcutName}{DateTime.Now:yyyyMMdd}.msi");
                FileUtils.CopyFile(sourceSetupFilePath, outputPath, true);
                return;
            }
            else
            {
                // With the runtime, the installer goes into a subfolder under a name that contains
                // the language id. A .bin file from the WiX project folder is copied next to it,
                // renamed with an .exe extension.
                outputPath = Path.Combine(outputDir, "DIAView",
                    $"DIAViewSetup.Runtime.{PackingOption.LanguageId}.msi");
                FileUtils.CopyFile(sourceSetupFilePath, outputPath, true);

                var setupExeFile = Path.Combine(WixSetupGeneratorBase.WixProjectDir, "DIAViewSetup.bin");

                var setupExeOutFile = Path.Combine(outputDir, "DIAViewSetup.exe");
                FileUtils.CopyFile(setupExeFile, setupExeOutFile, true);

                #region 打包环境软件

                var wixEnclosurePath = Path.Combine(this.PackingOption.DiaViewDir, "WixEnclosure");
                // Each prerequisite folder comes from WixEnclosure under the configured install
                // directory. A missing one is only logged as a warning, so the output can lack it
                // without failing the build.
                foreach (var name in PrerequisiteSoftwareNames)
                {
                    var sourceDir = Path.Combine(wixEnclosurePath, name);
                    if (Directory.Exists(sourceDir))
                    {
                        var prerequisiteOutputDir = Path.Combine(outputDir, name);
                        FileUtils.CopyDirectory(sourceDir, prerequisiteOutputDir, true);
                    }
                    else
                    {
                        Logger.Warn("Directory does not exists. " + sourceDir);
                    }
                }

                #endregion


            }
            sw.Stop();
            Logger.Info($"Copy install files successful. Elapsed {sw.ElapsedMilliseconds} milliseconds");
        }
    }
}
