using System;
using System.IO;
using System.Linq;
using DIAView.IO.FrameRun;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using LantaDex.RTDB.Config.Variable.ViewModel;
using LantaDex.RTDB.Config.Variable.ViewModel.SeniorViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Alarm;
using SCADA.RTDB.Model.Variable;
using Xunit;

namespace LantaDex.Tests.RtdbConfig
{
    /// <summary>
    /// The senior add: a variable and numbered copies, each linked to its I/O address, saved to the
    /// project's files (the steps SeniorAddView runs). The alarm, history and operation links check
    /// their variable through WPF message boxes, so they stay out of a Mono run.
    /// </summary>
    public class SeniorAddTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "p006-" + Guid.NewGuid().ToString("N"));

        [Fact]
        public void ABatchAddsNumberedVariablesEachLinkedToItsAddress()
        {
            string file = Path.Combine(_root, "Senior", "Senior.project");
            var manager = ProjectManager.CreateInstance();
            var project = manager.LoadProject(file, true);
            var root = ((VariableApplet)project.ServerApplets["Variable"]).RootGroup;
            var viewModel = new SeniorAddViewModel(VariableGroupViewModel.GetInstance(root, false));
            viewModel.VariableViewModel.Name = "Tank5";
            viewModel.IsRelationIO = true;
            viewModel.CreateDevice();
            viewModel.CurrentIoInfo.Address = "40001";

            // SeniorAdd: the variable joins its group, then its address is linked to its path.
            var group = viewModel.VariableGroupViewModel;
            group.Children.Add(viewModel.VariableViewModel);
            group.VariableViewModels[viewModel.VariableViewModel.Name] = viewModel.VariableViewModel;
            string path = viewModel.VariableViewModel.VariablePath;
            viewModel.AddIoAddress(path);
            // BatchAddVariables: two copies numbered on from the first.
            var paths = viewModel.BatchAddVariablesList(group.Children.Last(), group, 2);
            viewModel.BatchAddIoAddresses(paths);
            group.Save(true);
            viewModel.Save();
            manager.ExitProject(true);

            var reloaded = manager.LoadProject(file, false);
            string[] expected = { "Var.Tank5", "Var.Tank6", "Var.Tank7" };
            Assert.Equal(new[] { "Tank5", "Tank6", "Tank7" }, ((VariableApplet)reloaded.ServerApplets["Variable"]).RootGroup.ChildVariables.Select(v => v.Name));
            var device = Assert.Single(((IOServerApplet)reloaded.ServerApplets["IO"]).IODevicesRoot.Devices);
            Assert.Equal(expected, device.IoDataItems.Select(i => i.VariablePath));
            Assert.All(device.IoDataItems, i => Assert.Equal("40001", i.Address));
            manager.ExitProject(true);
        }

        [Fact]
        public void CancellingAModifyPutsItsAlarmsBackInTheirPlaces()
        {
            string file = Path.Combine(_root, "Cancel", "Cancel.project");
            var manager = ProjectManager.CreateInstance();
            var project = manager.LoadProject(file, true);
            var root = ((AlarmApplet)project.ServerApplets["Alarm"]).RootGroup;
            foreach (var name in new[] { "A", "B", "C", "D" })
            {
                root.ChildAlarms.Add(new AnalogAlarm { Name = name });
            }
            var group = AlarmGroupViewModel.GetInstance(root, true);

            // The modify takes the variable's alarms out of their group; Cancel puts them back.
            var cache = new SeniorModifyCache();
            cache.SaveAlarmCache(new[] { "B", "C" }.Select(n => group.AlarmViewModels[n]).ToList());
            Assert.Equal(new[] { "A", "D" }, group.Children.Select(a => a.Name));
            cache.CancelAlarmModify();

            Assert.Equal(new[] { "A", "B", "C", "D" }, group.Children.Select(a => a.Name));
            manager.ExitProject(true);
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
