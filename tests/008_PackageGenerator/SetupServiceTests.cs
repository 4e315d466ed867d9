using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using PackageGenerator;
using PackageGenerator.Service;
using PackageGenerator.Utils;
using PackageGenerator.ViewModel;
using Xunit;

namespace LantaDex.Tests.PackageGenerator
{
    /// <summary>
    /// The pack job as PackingProgressViewModel.StartCreateSetup runs it, over a suite and a project
    /// made here, with the real WiX tools beside PackageGenerator.exe.
    /// </summary>
    public class SetupServiceTests
    {
        // The generators' working folder (WixSetupGeneratorBase.TempDir).
        private static readonly string TempDir = Path.Combine(Path.GetTempPath(), "DiaviewPack");
        private static readonly string WixProjectDir = Path.Combine(TempDir, "WixProject");

        [Fact]
        public void Pack_WritesFragmentAndVariables_CandleCompilesThem()
        {
            string root = Path.Combine(Path.GetTempPath(), "PackTest_" + Path.GetRandomFileName());
            string suite = Path.Combine(root, "DIAView");
            string project = Path.Combine(root, "Plant", "Plant.project");
            Write(Path.Combine(suite, "DVStudio.exe.config"), "<configuration><appSettings><add key=\"DefaultLanguage\" value=\"zh-CN\" /></appSettings></configuration>");
            Write(Path.Combine(suite, "bin", "Runtime.dll"), "runtime");
            Write(Path.Combine(suite, "DIAView.Framework_1.dat"), "auth");
            Write(Path.Combine(suite, "Logs", "run.log"), "log");
            Write(project, "project");
            try
            {
                var option = new PackingOption
                {
                    UserProjectFile = project,
                    HmiRunShortcutName = "Plant 1",
                    LanguageId = "en",
                    OutputDir = Path.Combine(root, "Out"),
                    DiaViewDir = suite,
                    SetupDir = "C:\\Setup",
                    HmiRunShortcutIcon = "",
                    LicenseFile = "",
                    EnablePackageRuntime = true
                };
                var phases = new List<PackingPhase>();
                var service = new SetupService();
                service.OnProcessHandler += e => phases.Add(e.PackingStage);
                // CreateSetup's steps, but for the two that need Windows: PrepareCompileSources
                // unpacks the embedded WiX project with DTF's zip (which calls kernel32), so the
                // same zip is unpacked here; EmbedProjectFile opens light's msi through msi.dll, and
                // CopySetupFileToOutput copies it.
                typeof(SetupService).GetProperty("PackingOption").SetValue(service, option);
                if (Directory.Exists(WixProjectDir))
                {
                    Directory.Delete(WixProjectDir, true);
                }
                using (var zip = new ZipArchive(typeof(SetupService).Assembly.GetManifestResourceStream("PackageGenerator.WixProject.zip")))
                {
                    zip.ExtractToDirectory(TempDir);
                }
                // Under Mono candle takes the generator's absolute paths (/tmp/...) for switches and stops; on
                // Windows the generator goes on through light to the msi.
                try
                {
                    new RuntimeSetupGenerator(service).Generator();
                }
                catch (Exception e) when (Type.GetType("Mono.Runtime") != null && e.Message.StartsWith("candle.exe failed"))
                {
                }

                Assert.Equal(PackingPhase.PrepareInstallFile, Assert.Single(phases));
                string fragment = File.ReadAllText(Path.Combine(WixProjectDir, "Fragment_ProjectRuntimeAndClient.wxs"));
                Assert.Contains("Runtime.dll", fragment);
                Assert.DoesNotContain("run.log", fragment);
                Assert.DoesNotContain("DIAView.Framework_1.dat", fragment);
                string staged = File.ReadAllText(Path.Combine(Path.Combine(TempDir, "DIAViewSourceTemp"), "DVStudio.exe.config"));
                Assert.Contains("value=\"en\"", staged);

                string variables = File.ReadAllText(Path.Combine(WixProjectDir, "AppVariables.wxi"));
                Assert.Contains("HmiShortcutIconName = \"Plant 1\"", variables);
                Assert.Contains("InstallDir = \"C:\\Setup\"", variables);
                Assert.Contains("SetupLanguage = \"en\"", variables);

                // The real candle compiles what the generator wrote, with its extensions, by name in its folder.
                string tools = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WixEnclosure", "Patch", "wix311-binaries");
                WixProcessUtils.RunWixCommand(Path.Combine(tools, "candle.exe"), "-ext WixUIExtension -ext WixNetFxExtension -ext WixUtilExtension -o ." + Path.DirectorySeparatorChar +
                    " Product.wxs Fragment_ProjectRuntimeAndClient.wxs Shortcuts.wxs", WixProjectDir);
                Assert.Contains("C:\\Setup\\DIAView", File.ReadAllText(Path.Combine(WixProjectDir, "Product.wixobj")));
                Assert.Contains("Runtime.dll", File.ReadAllText(Path.Combine(WixProjectDir, "Fragment_ProjectRuntimeAndClient.wixobj")));
                Assert.Contains("|Plant 1</field>", File.ReadAllText(Path.Combine(WixProjectDir, "Shortcuts.wixobj")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ShortcutName_RefusedWhenRulesRefuseACharacter()
        {
            // Pack checks the shortcut name of an English setup with IsNumAndEnCh.
            var viewModel = new MainWindowViewModel("en", Path.GetTempPath(), null);
            Assert.True(viewModel.IsNumAndEnCh("Plant 1"));
            Assert.False(viewModel.IsNumAndEnCh("Plant/1"));
        }

        private static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }
    }
}
