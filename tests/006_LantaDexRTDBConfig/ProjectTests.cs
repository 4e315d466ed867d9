using System;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.Config.Operation.ViewModel;
using LantaDex.RTDB.Config.Remoting.Mqtt.Service;
using LantaDex.RTDB.Config.StartPage.Model;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HMI;
using SCADA.RTDB.Model.Operation;
using SCADA.RTDB.Model.Remoting.MQTT;
using SCADA.RTDB.Model.Variable;
using Xunit;

namespace LantaDex.Tests.RtdbConfig
{
    /// <summary>
    /// The start page's projects: a project is made, saved, backed up and restored.
    /// </summary>
    public class ProjectTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "p006-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void VariablesAreSavedToTheProjectFilesAndReadBack()
        {
            string file = Path.Combine(_root, "Line1", "Line1.project");
            var manager = ProjectManager.CreateInstance();
            var project = manager.LoadProject(file, true);
            var applet = (VariableApplet)project.ServerApplets["Variable"];
            var group = new VariableGroup(applet.RootGroup.GenerateChildGroupDefaultUniqueName("Group"));
            applet.RootGroup.ChildGroups.Add(group);
            group.ChildVariables.Add(new AnalogVariable("Temp") { MaxValue = 120, DecimalPlaces = 1 });
            applet.OnSave();
            manager.ExitProject(true);

            var reloaded = (VariableApplet)manager.LoadProject(file, false).ServerApplets["Variable"];
            var variable = (AnalogVariable)reloaded.RootGroup.ChildGroups["Group1"].ChildVariables["Temp"];
            Assert.Equal(120, variable.MaxValue);
            Assert.Equal("Var.Group1.Temp", variable.AbsolutePath);
            // The groups reach their applet again, so a screen's save goes to the project.
            Assert.Same(reloaded, variable.ParentGroup.VariableAppletContext.VariableApplet);
            manager.ExitProject(true);
        }

        [Fact]
        public void AVariableGroupPastedIntoTheProjectIsSaved()
        {
            string file = Path.Combine(_root, "Paste", "Paste.project");
            var manager = ProjectManager.CreateInstance();
            var root = ((VariableApplet)manager.LoadProject(file, true).ServerApplets["Variable"]).RootGroup;
            var source = new VariableGroup("Pumps");
            root.ChildGroups.Add(source);
            source.ChildGroups.Add(new VariableGroup("Inlet"));
            source.ChildGroups["Inlet"].ChildVariables.Add(new DigitalVariable("Run"));

            // VariableGroupNode.Paste: a copy under a new name joins the target group, then the applet is saved.
            var copy = source.Clone();
            copy.Name = root.GenerateChildGroupDefaultUniqueName("Pumps");
            root.ChildGroups.Add(copy);
            root.VariableAppletContext.VariableApplet.OnSave();
            manager.ExitProject(true);

            var reloaded = ((VariableApplet)manager.LoadProject(file, false).ServerApplets["Variable"]).RootGroup;
            Assert.Equal("Var.Pumps1.Inlet.Run", reloaded.ChildGroups["Pumps1"].ChildGroups["Inlet"].ChildVariables["Run"].AbsolutePath);
            Assert.NotNull(reloaded.ChildGroups["Pumps"].FindVariable("Inlet.Run"));
            manager.ExitProject(true);
        }

        [Fact]
        public void AWindowAddedToTheHmiListIsKeptBySaveProjectConfiguration()
        {
            string file = Path.Combine(_root, "Hmi", "Hmi.project");
            var manager = ProjectManager.CreateInstance();
            var project = manager.LoadProject(file, true);
            // WindowGroupNode's new window: the page joins the HMI list, then the project configuration is saved.
            ((HMIApplet)project.ServerApplets["HMI"]).HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.Add("Main", @"GraphicPages\Main.xaml");
            project.SaveProjectConfiguration();
            manager.ExitProject(true);

            var reloaded = (HMIApplet)manager.LoadProject(file, false).ServerApplets["HMI"];
            Assert.NotNull(reloaded.HmiAppletConfiguration.HMIAppletConfigurationElement.GraphicPages.GetHMIPage("Main"));
            manager.ExitProject(true);
        }

        [Fact]
        public void TwoVariablesMqttTagsAreKeptApart()
        {
            string file = Path.Combine(_root, "Mqtt", "Mqtt.project");
            var manager = ProjectManager.CreateInstance();
            var project = manager.LoadProject(file, true);
            var group = ((VariableApplet)project.ServerApplets["Variable"]).RootGroup;
            group.ChildVariables.Add(new AnalogVariable("Temp"));
            group.ChildVariables.Add(new AnalogVariable("Level"));
            // The tag screens keep each tag's variable by its number.
            var client = new MqttDataClientConfig { ProfileName = "Publisher" };
            foreach (var variable in group.ChildVariables)
            {
                client.TagConfigs.Add(new TagConfig { TagName = variable.Name, VariableId = variable.UniqueIdentifier });
            }
            ((MqttDataReportApplet)project.ServerApplets["MqttDataReportApplet"]).Configuration.ClientConfigs.Add(client);
            project.Save();
            manager.ExitProject(true);

            manager.LoadProject(file, false);
            var service = new MqttDataConfigService();
            var tags = service.GetAllClient().Single().TagConfigs;
            Assert.Equal("Var.Temp", service.GetVariableByVariableId(tags[0].VariableId).AbsolutePath);
            Assert.Equal("Var.Level", service.GetVariableByVariableId(tags[1].VariableId).AbsolutePath);
            manager.ExitProject(true);
        }

        [Fact]
        public void SaveAllSavesAnOperationGroupWhoseChildGroupWasNeverOpened()
        {
            string file = Path.Combine(_root, "Op", "Op.project");
            var manager = ProjectManager.CreateInstance();
            var project = manager.LoadProject(file, true);
            var root = ((OperationApplet)project.ServerApplets["Operation"]).RootGroup;
            root.ChildOperationGroups.Add(new OperationGroup("Line"));
            var viewModel = OperationVariableGroupViewModel.GetInstance(root);
            viewModel.AddOperationVariable();

            // The operation screen's Save All.
            viewModel.SaveAll();
            manager.ExitProject(true);

            var reloaded = ((OperationApplet)manager.LoadProject(file, false).ServerApplets["Operation"]).RootGroup;
            Assert.Single(reloaded.ChildOperationVariables);
            manager.ExitProject(true);
        }

        [Fact]
        public void BackupLeavesOutCompactDatabasesAndHistoryFilesAndRestoreAddsTheProject()
        {
            string folder = Path.Combine(_root, "Plant");
            string file = Path.Combine(folder, "Plant.project");
            Project.Create(file, "backup test", 0);
            File.WriteAllText(Path.Combine(folder, "History.sdf"), "db");
            Directory.CreateDirectory(Path.Combine(folder, "HDAFiles"));
            File.WriteAllText(Path.Combine(folder, "HDAFiles", "2024.dat"), "values");
            string zip = Path.Combine(_root, "Plant.projectzip");

            ZipFiles.ZipFile(folder, zip, null);

            using (var archive = new ZipFile(zip))
            {
                var names = archive.Cast<ZipEntry>().Select(e => e.Name).ToList();
                Assert.Contains(names, n => n.EndsWith("Plant.project"));
                Assert.DoesNotContain(names, n => n.EndsWith(".sdf"));
                Assert.DoesNotContain(names, n => n.Contains("HDAFiles"));
            }

            var records = new ProjectRecordList();
            string restored = Path.Combine(_root, "Restored");
            records.RecoveryProject(zip, restored);

            var record = Assert.Single(records.ProjectRecords);
            Assert.True(File.Exists(record.ProjectPath));
            Assert.Equal("backup test", record.Description);
            Assert.Equal("backup test", ScadaServer.GetProjectSetting(record.ProjectPath).Description);
        }

        public void Dispose()
        {
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }
    }
}
