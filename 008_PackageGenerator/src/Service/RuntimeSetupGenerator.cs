/*
 * Builds the runtime MSI installer by compiling WiX sources with candle and linking them with
 * light. Generator runs the steps in order: Init chooses which sources to build, VerifyRuntimeFile
 * fills in or checks the icon and license paths, an optional fragment file is generated,
 * InitVariables rewrites the defines in AppVariables.wxi, old object files are deleted, and then
 * Compile and Link run. The steps share state through setupService.PackingOption and the inherited
 * WiX properties. VerifyRuntimeFile must run before InitVariables, because the defaults it stores
 * are what InitVariables writes into the variables file.
 */
using PackageGenerator.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Xml;
using DIAView.Common.Log;
using Microsoft.Deployment.WindowsInstaller;
using PackageGenerator.Resources;
namespace PackageGenerator.Service
{
    /// <summary>
    /// Generate runtime setup.
    /// </summary>
    internal class RuntimeSetupGenerator : WixSetupGeneratorBase
    {
        /// <summary>
        /// Provides the PackingOption that the steps read and update, and raises the phase events.
        /// </summary>
        SetupService setupService;

        /// <summary>
        /// Runtime msi output directory.
        /// </summary>
        internal static string RuntimeMsiOutputDir
        {
            get
            {
                // Link writes one MSI per language below this folder, at
                // DIAView\<lan>\DIAViewSetup.Runtime.msi under MsiOutputDir.
                return Path.Combine(MsiOutputDir, "DIAView");
            }
        }

        /// <summary>
        /// Generator init.
        /// </summary>
        public RuntimeSetupGenerator(SetupService setupService)
        {
            this.setupService = setupService;
        }

        /// <summary>
        /// Init.
        /// </summary>
        private void Init()
        {
            // New list and dictionary instances are made on each call, so values from an earlier
            // run do not carry over.
            this.WixExtentionsList = new List<String> { "WixUIExtension", "WixNetFxExtension", "WixUtilExtension" };
            this.WixVarDictionary = new Dictionary<String, String>();

            // Runtime packaging compiles three sources; otherwise only UserProjectProduct.wxs is
            // compiled. Each .wxs key maps to the .wixobj written next to it, and DeleteTempFile
            // removes those values.
            if (this.setupService.PackingOption.EnablePackageRuntime == true)
            {
                this.WixFileAndTragetObject = new Dictionary<String, String>
                {
                    { Path.Combine(WixProjectDir, "Product.wxs"), Path.Combine(WixProjectDir, "Product.wixobj") },
                    { Path.Combine(WixProjectDir, "Fragment_ProjectRuntimeAndClient.wxs"), Path.Combine(WixProjectDir, "Fragment_ProjectRuntimeAndClient.wixobj") },
                    { Path.Combine(WixProjectDir, "Shortcuts.wxs"), Path.Combine(WixProjectDir, "Shortcuts.wixobj") }
                };
            }
            else
            {
                this.WixFileAndTragetObject = new Dictionary<String, String>
                {
                    { Path.Combine(WixProjectDir, "UserProjectProduct.wxs"), Path.Combine(WixProjectDir, "UserProjectProduct.wixobj") }
                };
            }
        }

        /// <summary>
        /// Init wix project variables, write the data to disk temporarily.
        /// </summary>
        private void InitVariables()
        {
            string filePath = Path.Combine(WixProjectDir, "AppVariables.wxi");
            XmlDocument document = new XmlDocument();
            // With no resolver, external resources such as DTDs are not fetched while the file
            // loads.
            document.XmlResolver = null;
            document.Load(filePath);

            // Only processing instructions that are direct children of the root element are
            // examined. A define's InnerText starts with its variable name, so a prefix match
            // selects the define, and the whole text is then replaced with a quoted value followed
            // by a trailing space.
            foreach (var node in document.DocumentElement)
            {
                if (node is XmlProcessingInstruction)
                {
                    var preprocessNode = node as XmlProcessingInstruction;

                    if (preprocessNode.InnerText.StartsWith("CustomAction.TargetDir"))
                    {
                        preprocessNode.InnerText = "CustomAction.TargetDir = \"" + CustomActionDir + "\" ";
                    }
                    else if (preprocessNode.InnerText.StartsWith("SourceFileDir"))
                    {
                        preprocessNode.InnerText = "SourceFileDir = \"" + AddLastSeparatorChar(DIAViewSourceTempDir) + "\" ";
                    }
                    else if (preprocessNode.InnerText.StartsWith("SetupLanguage"))
                    {
                        preprocessNode.InnerText = "SetupLanguage = \"" + this.setupService.PackingOption.LanguageId + "\" ";
                    }
                    else if (preprocessNode.InnerText.StartsWith("HmiShortcutIconName"))
                    {
                        preprocessNode.InnerText = "HmiShortcutIconName = \"" + this.setupService.PackingOption.HmiRunShortcutName + "\" ";
                    }
                    else if (preprocessNode.InnerText.StartsWith("HmiShortcutIcon"))
                    {
                        preprocessNode.InnerText = "HmiShortcutIcon = \"" + this.setupService.PackingOption.HmiRunShortcutIcon + "\" ";
                    }
                    else if (preprocessNode.InnerText.StartsWith("LicenseFile"))
                    {
                        preprocessNode.InnerText = "LicenseFile = \"" + this.setupService.PackingOption.LicenseFile + "\" ";
                    }
                    else if (preprocessNode.InnerText.StartsWith("InstallDir"))
                    {
                        preprocessNode.InnerText = "InstallDir = \"" + this.setupService.PackingOption.SetupDir + "\" ";
                    }
                }
            }

            // The file is saved in place. Later runs find the rewritten defines, and these still
            // match by prefix.
            document.Save(filePath);
        }

        /// <summary>
        /// Verify the runtime file ok.
        /// </summary>
        private void VerifyRuntimeFile()
        {
            // An empty icon path falls back to Images\HMI.ico under WixProjectDir. A path that was
            // supplied must exist, or a FileNotFoundException is thrown showing the path on a new
            // line. The default is written back to PackingOption, so the fragment generation and
            // InitVariables see it.
            string path = this.setupService.PackingOption.HmiRunShortcutIcon;
            if (String.IsNullOrEmpty(path) == true)
            {
                this.setupService.PackingOption.HmiRunShortcutIcon = Path.Combine(WixProjectDir, @"Images\HMI.ico");
            }
            else
            {
                if (File.Exists(path) == false)
                    throw new FileNotFoundException(String.Format(global::PackageGenerator.Resources.Resource.Common_FileNotFound, Environment.NewLine + path));
            }

            string file = this.setupService.PackingOption.LicenseFile;
            if (String.IsNullOrEmpty(file) == true)
            {
                // The default license depends on the language: a LanguageId of 1033 gives
                // License\license_1033.rtf. A default path is not checked for existence.
                this.setupService.PackingOption.LicenseFile = Path.Combine(WixProjectDir, @"License\license_" + this.setupService.PackingOption.LanguageId + ".rtf");
            }
            else
            {
                if (File.Exists(file) == false)
                    throw new FileNotFoundException(String.Format(global::PackageGenerator.Resources.Resource.Common_FileNotFound, Environment.NewLine + file));
            }
        }

        /// <summary>
        /// Generate wix project setup.
        /// <exception cref="FileNotFoundException">Setup dialog file not found.</exception>
        /// <exception cref="FileNotFoundException">Custom setting file not found.</exception>
        /// </summary>
        public bool Generator()
        {
            // There is no catch, so exceptions reach the caller; the finally block still logs the
            // elapsed time.
            Stopwatch sw = new Stopwatch();

            try
            {
                Logger.Info("Runtime project setup pack start.");
                sw.Start();

                this.Init();
                this.VerifyRuntimeFile();

                // The phase event is raised before any fragment or variables file is written.
                this.setupService.RaiseEvent(PackingPhase.PrepareInstallFile, null, null);
                if (this.setupService.PackingOption.EnablePackageRuntime == true)
                {
                    // The fragment file is generated only for runtime packaging. It is built from
                    // DiaViewDir and uses the icon path resolved by VerifyRuntimeFile.
                    var wixPrepareFragmentUtil = new WixFilePrepareFragmentUtil(this.setupService.PackingOption.DiaViewDir);
                    wixPrepareFragmentUtil.NewHmiRunIcon = this.setupService.PackingOption.HmiRunShortcutIcon;

                    wixPrepareFragmentUtil.CreateWixFragmentFile(this.setupService.PackingOption.LanguageId);
                }

                // Init values to the variables file and save it.
                this.InitVariables();

                // Deleting the previous .wixobj outputs means light cannot pick up objects left
                // from an earlier run if candle does not produce new ones.
                this.DeleteTempFile();

                string lan = this.setupService.PackingOption.LanguageId;
                // The bool results of Compile and Link are not checked here. Generator returns
                // true once both calls have run without an exception.
                Compile(lan);
                Link(lan);

                return true;
            }
            finally
            {
                sw.Stop();
                Logger.Info(String.Format("Runtime project setup pack end. Elapsed {0} Milliseconds", sw.ElapsedMilliseconds));
            }
        }

        /// <summary>
        /// Save the specific shortcut name of the HMI running project to the setup.
        /// </summary>
        /// <param name="lan">Language</param>
        [Obsolete]
        private void SaveProjectNameShortcutInfo(string lan)
        {
            // Writes a UTF-8 text file containing "HMIRunShortcutName=<name>" to a temporary path.
            // It then inserts that file as a stream row named CustomSetting into the Binary table
            // of the already linked MSI. Direct mode together with Commit saves the change into
            // that MSI file.
            var filePath = Path.GetTempFileName();

            using (var database = new Database(Path.Combine(RuntimeMsiOutputDir, lan, "DIAViewSetup.Runtime.msi"), DatabaseOpenMode.Direct))
            {
                using (var cabView = database.OpenView("INSERT INTO `Binary` (`Name`, `Data`) VALUES(?, ?)"))
                {
                    using (var record = new Record(2))
                    {
                        File.WriteAllText(filePath, "HMIRunShortcutName=" + this.setupService.PackingOption.HmiRunShortcutName, Encoding.UTF8);

                        record[1] = "CustomSetting";
                        record.SetStream(2, filePath);

                        cabView.Execute(record);
                    }
                }

                database.Commit();
            }
        }

        /// <summary>
        /// Delete some temporary files.
        /// </summary>
        private void DeleteTempFile()
        {
            foreach (var item in this.WixFileAndTragetObject)
            {
                FileUtils.DeleteFile(item.Value);
            }
        }

        /// <summary>
        /// Compile the wix source files.
        /// </summary>
        private bool Compile(string lan)
        {
            // The output directory is given with a trailing separator because candle is passed
            // several source files and treats such an -o value as a folder; -ss suppresses schema
            // validation.
            var wixDir = AddLastSeparatorChar(WixProjectDir);

            string inputOption = " " + CompileExtentionOption + " " + CompileVarsOption + "  -o " + wixDir + " " + CompileTargetFilesOption + " -ss";

            return WixProcessUtils.RunWixCommand(WIX_CANDLE_EXE, inputOption, WixProjectDir);
        }

        /// <summary>
        /// Link the wix objects into the msi.
        /// </summary>
        private bool Link(string lan)
        {
            // Msi out path.
            var outputPath = Path.Combine(RuntimeMsiOutputDir, lan, "DIAViewSetup.Runtime.msi");
            // Linker parms.
            var linkerOption = " -out " + outputPath + " " + this.GetLocalizationOption(lan) + " " + CompileExtentionOption + " " + CompileVarsOption + "  -sice:ICE03 -sice:ICE20 " + CompileTargetFilesResult + " ";

            // light runs with the localization for lan, skips the ICE03 and ICE20 validations, and
            // links the objects produced by Compile.
            return WixProcessUtils.RunWixCommand(WIX_LIGHT_EXE, linkerOption, WixProjectDir);
        }

        /// <summary>
        /// Returns the same path that Link writes to, so callers can find the finished runtime MSI
        /// for a language.
        /// </summary>
        public static string GetSetupFilePath(string lan)
        {
            return Path.Combine(RuntimeMsiOutputDir, lan, "DIAViewSetup.Runtime.msi");
        }
    }
}
