using System.Collections.Generic;
using System.IO;
using System.Threading;
using DIAViewUpdate.Component;
using Xunit;

namespace LantaDex.Tests.DIAViewUpdate
{
    /// <summary>
    /// The update's steps, in the order MainWindow.Update and MainWindow.Cancel call them.
    /// </summary>
    public class UpdateTests
    {
        [Fact]
        public void VersionCheck_AcceptsOlderInstall_RefusesSameOrNewer()
        {
            // App.Application_Startup and Update go on only when CommpareVersion(installed, "4.1.1") > 0.
            Assert.True(InstallerHelper.CommpareVersion("4.1.0", "4.1.1") > 0);
            Assert.True(InstallerHelper.CommpareVersion("4.1.0.9", "4.1.1") > 0);
            Assert.False(InstallerHelper.CommpareVersion("4.1.1", "4.1.1") > 0);
            Assert.False(InstallerHelper.CommpareVersion("4.1.10", "4.1.1") > 0);
        }

        [Fact]
        public void Update_BacksUpAndExtractsPatch_CancelRestoresBackup()
        {
            string install = Path.Combine(Path.GetTempPath(), "DIAViewUpdateTest_" + Path.GetRandomFileName());
            Directory.CreateDirectory(install);
            File.WriteAllText(Path.Combine(install, "Other.txt"), "kept");
            try
            {
                List<string> files = ZipHelper.GetZipResourceFileNames("DIAViewUpdate.patch.zip");
                Assert.NotEmpty(files);
                foreach (string file in files)
                {
                    File.WriteAllText(Path.Combine(install, file), "old");
                }

                int backedUp = 0, extracted = 0;
                CancellationTokenSource source = new CancellationTokenSource();
                InstallerHelper.BackFile(install, InstallerHelper.BackUpPath, files, source.Token, (p, d) => backedUp = d);
                ZipHelper.ExtractZipResourceFile("DIAViewUpdate.patch.zip", install, source.Token, (p, d) => extracted = d);

                Assert.Equal(100, backedUp);
                Assert.Equal(100, extracted);
                foreach (string file in files)
                {
                    Assert.NotEqual("old", File.ReadAllText(Path.Combine(install, file)));
                }

                InstallerHelper.RestoreFile(InstallerHelper.BackUpPath, install, files, (p, i) => { });

                foreach (string file in files)
                {
                    Assert.Equal("old", File.ReadAllText(Path.Combine(install, file)));
                }
                Assert.Equal("kept", File.ReadAllText(Path.Combine(install, "Other.txt")));
            }
            finally
            {
                Directory.Delete(install, true);
            }
        }
    }
}
