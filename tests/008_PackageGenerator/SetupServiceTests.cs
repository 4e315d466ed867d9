using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using PackageGenerator;
using PackageGenerator.Service;
using PackageGenerator.ViewModel;
using Xunit;

namespace LantaDex.Tests.PackageGenerator
{
    /// <summary>
    /// The pack job as PackingProgressViewModel.StartCreateSetup runs it, over a suite and a project
    /// made here. The WiX tools are the stand-ins of stubs/.
    /// </summary>
    public class SetupServiceTests
    {
        // The generators' working folder (WixSetupGeneratorBase.TempDir).
        private static readonly string TempDir = Path.Combine(Path.GetTempPath(), "DiaviewPack");
        private static readonly string WixProjectDir = Path.Combine(TempDir, "WixProject");

        [Fact]
        public void Pack_WritesFragmentAndVariables_RunsTools_CopiesSetup()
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
                // same zip is unpacked here; EmbedProjectFile opens the msi through msi.dll.
                typeof(SetupService).GetProperty("PackingOption").SetValue(service, option);
                if (Directory.Exists(WixProjectDir))
                {
                    Directory.Delete(WixProjectDir, true);
                }
                using (var zip = new ZipArchive(typeof(SetupService).Assembly.GetManifestResourceStream("PackageGenerator.WixProject.zip")))
                {
                    zip.ExtractToDirectory(TempDir);
                }
                new RuntimeSetupGenerator(service).Generator();
                service.CopySetupFileToOutput();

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

                // candle and light ran: the linked setup holds the variables and strings resolved.
                string msi = File.ReadAllText(Path.Combine(root, "Out", "DIAView", "DIAViewSetup.Runtime.en.msi"));
                Assert.Contains("Name=\"Plant 1\"", msi);
                Assert.Contains("DIAView Runtime", msi);
                Assert.True(File.Exists(Path.Combine(root, "Out", "DIAViewSetup.exe")));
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
