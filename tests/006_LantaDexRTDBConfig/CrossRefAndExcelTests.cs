using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Alarm.ViewModel;
using SCADA.RTDB.Model.Alarm;
using LantaDex.RTDB.Config.Struct.ViewModel;
using SCADA.RTDB.Model.StructVariable;
using SCADA.RTDB.Model.Variable;
using Xunit;

namespace LantaDex.Tests.RtdbConfig
{
    /// <summary>
    /// Cross references over a small part, and the Excel import and export of editor rows.
    /// </summary>
    public class CrossRefAndExcelTests
    {
        /// <summary>
        /// A part of the project holding one alarm whose expression names two variables.
        /// </summary>
        private class AlarmPart : ProjectNodeMap
        {
            public string Expression = "Var.Tank.Level > 3 And Var.Tank.Pump = 1 ' Var.Ignored.InComment";

            public override CrossRefModel Search()
            {
                var top = new CrossRefModel("Alarm") { ModelInfo = new ModelInfo { IsObj = true, TypeInfo = new TypeInfo("Alarm") } };
                top.Children.Add(new CrossRefModel("Expression")
                {
                    ModelInfo = new ModelInfo { Text = Expression, TypeInfo = new TypeInfo("Expression", "Expression", CrossRefType.Expression) }
                });
                return top;
            }

            public override bool Replace(IList<CrossRefModel> nodes)
            {
                Expression = nodes[0].Children[0].ModelInfo.Text;
                return true;
            }

            public override bool Replace(IList<CrossRefModel> nodes, ReplaceInfoModel replaceInfo)
            {
                return Replace(nodes);
            }
        }

        [Fact]
        public void SearchFindsTheVariablesAnExpressionNamesAndReplaceRenamesThem()
        {
            var part = new AlarmPart();
            CrossRefMap.RegisterNodeMap("TestAlarm", part);

            var references = CrossRefMap.Search().GetTerminals().SelectMany(t => t.SearchAllVariables() ?? new Dictionary<string, List<CrossRefInfo>>())
                .ToDictionary(p => p.Key, p => p.Value);

            Assert.Contains("Var.Tank.Level", references.Keys);
            Assert.Contains("Var.Tank.Pump", references.Keys);
            Assert.DoesNotContain("Var.Ignored.InComment", references.Keys);

            CrossRefMap.Replace(references["Var.Tank.Level"], "Var.Tank.Height");

            Assert.Equal("Var.Tank.Height > 3 And Var.Tank.Pump = 1 ' Var.Ignored.InComment", part.Expression);
        }

        [Fact]
        public void StructureMembersGoToExcelAndBack()
        {
            string file = Path.Combine(Path.GetTempPath(), "p006-" + System.Guid.NewGuid().ToString("N") + ".xlsx");
            var motor = new StructVariableType { Name = "Motor" };
            motor.Elements.Add(new StructVariableElement { Name = "Speed", VariableType = VarType.Analog, InitValue = "12.5", MinValue = 0, MaxValue = 50,
                DeadBand = 0.5, DecimalPlaces = 1, EngineeringUnit = "rpm", Description = "speed", IsInitValueSaved = true });
            motor.Elements.Add(new StructVariableElement { Name = "Running", VariableType = VarType.Digital, InitValue = "True", Description = "on", IsVariablePersistent = true });
            try
            {
                // The struct type view's Export, then its Import into another type.
                StructTypeViewModel.GetInstance(motor, true).ExportToExcel(file);
                var pump = StructTypeViewModel.GetInstance(new StructVariableType { Name = "Pump" }, true);
                var errors = new StringBuilder();
                pump.ImportElementList(pump.ImportPreElementToElementFromExcel(file, errors));

                Assert.Equal("", errors.ToString());
                Assert.Equal(new[] { "Speed", "Running" }, pump.Children.Select(r => r.Name));
                var speed = pump.Children[0];
                Assert.Equal("AnalogVariable", speed.VariableType);
                Assert.Equal("12.5", speed.InitValue);
                Assert.Equal(new double?[] { 0, 50, 0.5 }, new[] { speed.MinValue, speed.MaxValue, speed.DeadBand });
                Assert.Equal(1, speed.DecimalPlaces);
                Assert.Equal("rpm", speed.EngineeringUnit);
                Assert.True(speed.IsInitValueSaved);
                Assert.False(speed.IsVariablePersistent);
                var running = pump.Children[1];
                Assert.Equal("DigitalVariable", running.VariableType);
                Assert.Equal("True", running.InitValue);
                Assert.Equal("on", running.Description);
                Assert.True(running.IsVariablePersistent);
                Assert.False(running.IsInitValueSaved);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void AFixedValueTextWithBracesGoesIntoItsExcelCell()
        {
            string root = Path.Combine(Path.GetTempPath(), "p006-" + System.Guid.NewGuid().ToString("N"));
            var manager = SCADA.RTDB.Framework.ProjectManager.CreateInstance();
            manager.LoadProject(Path.Combine(root, "Alarms", "Alarms.project"), true);
            try
            {
                var alarm = new AnalogAlarm("Valve");
                alarm.ConditionAlarmChildren.Add(new AnalogConditionAlarm { IsEnable = true, SettingValue = 3, SettingValueContent = "Valve {open}", Description = "d" });

                // The FixValueAlarm cell the alarm export writes.
                var cell = new AlarmViewModel(alarm, null).ConvertSetValueChildren;

                Assert.Contains("Valve {open}", cell);
                Assert.EndsWith("]}", cell);
            }
            finally
            {
                manager.ExitProject(true);
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void StructureMembersKeepTheirStartValueUnderACommaCulture()
        {
            string file = Path.Combine(Path.GetTempPath(), "p006-" + System.Guid.NewGuid().ToString("N") + ".xlsx");
            var motor = new StructVariableType { Name = "Motor" };
            motor.Elements.Add(new StructVariableElement { Name = "Speed", VariableType = VarType.Analog, InitValue = "12.5", MinValue = 0, MaxValue = 50, DecimalPlaces = 1 });
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                StructTypeViewModel.GetInstance(motor, true).ExportToExcel(file);
                var pump = StructTypeViewModel.GetInstance(new StructVariableType { Name = "Pump" }, true);
                var errors = new StringBuilder();
                pump.ImportElementList(pump.ImportPreElementToElementFromExcel(file, errors));

                Assert.Equal("", errors.ToString());
                Assert.Equal("12.5", pump.Children.Single().InitValue);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                File.Delete(file);
            }
        }

        [Fact]
        public void AnImportedMemberNamedLikeAnotherInOtherLettersTakesItsPlace()
        {
            string file = Path.Combine(Path.GetTempPath(), "p006-" + System.Guid.NewGuid().ToString("N") + ".xlsx");
            var rows = new StructVariableType { Name = "Rows" };
            rows.Elements.Add(new StructVariableElement { Name = "speed", VariableType = VarType.Analog, InitValue = "3" });
            rows.Elements.Add(new StructVariableElement { Name = "Torque", VariableType = VarType.Analog, InitValue = "4" });
            var motor = new StructVariableType { Name = "Motor" };
            motor.Elements.Add(new StructVariableElement { Name = "Speed", VariableType = VarType.Analog, InitValue = "1" });
            motor.Elements.Add(new StructVariableElement { Name = "Running", VariableType = VarType.Digital, InitValue = "True" });
            try
            {
                StructTypeViewModel.GetInstance(rows, true).ExportToExcel(file);
                var viewModel = StructTypeViewModel.GetInstance(motor, true);
                viewModel.ImportElementList(viewModel.ImportPreElementToElementFromExcel(file, new StringBuilder()));

                Assert.Equal(new[] { "speed", "Running", "Torque" }, viewModel.Children.Select(r => r.Name));
                Assert.Equal("3", viewModel.Children[0].InitValue);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TheCheckCodeTellsAWorkbookChangedAfterItWasWritten()
        {
            var book = new NPOI.XSSF.UserModel.XSSFWorkbook();
            book.CreateSheet("S").CreateRow(0).CreateCell(0).SetCellValue("a");
            ImportExportExcelNew.AddMD5Code(book);
            Assert.True(ImportExportExcelNew.CheckMD5Code(book));

            book.GetSheet("S").GetRow(0).GetCell(0).SetCellValue("b");
            Assert.False(ImportExportExcelNew.CheckMD5Code(book));
        }
    }
}
