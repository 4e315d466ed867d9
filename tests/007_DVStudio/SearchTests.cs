using System;
using System.IO;
using DIAView.IO.FrameRun;
using DIAView.IO.FrameUI;
using DVStudio.WindowSearchAndReplace.Implement;
using SCADA.RTDB.Framework;
using Xunit;

namespace LantaDex.Tests.Designer
{
    /// <summary>
    /// The search window's project tree (the Control kind's own window search holds WPF types; the
    /// IO kind's device search, which heads its tree the same way, loads here).
    /// </summary>
    public class SearchTests
    {
        [Fact]
        public void ProjectSearchOfTheIoKindListsTheDevicesUnderIo()
        {
            string file = Path.Combine(Path.GetTempPath(), "p007-" + Guid.NewGuid().ToString("N"), "Line", "Line.project");
            var manager = ProjectManager.CreateInstance();
            var project = manager.LoadProject(file, true);
            try
            {
                DevelopingIOManager.Init();
                var device = new IODevice { Name = "Plc1" };
                device.IoDataItems.Add(new IODataItem { Name = "Motor1", ParentIoDevice = device });
                ((IOServerApplet)project.ServerApplets["IO"]).IODevicesRoot.Devices.Add(device);

                var tree = new ProjectIODeviceSearch().Search();

                Assert.Equal("Motor1", tree.Children["IO"].Children["Plc1"].Children[0].Name);
            }
            finally
            {
                manager.ExitProject(true);
            }
        }
    }
}
