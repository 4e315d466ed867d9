using System.Collections.Generic;
using System.IO;
using System.Linq;
using DIAView.Common.CrossReferenceModel;
using DIAView.Common.CrossReferenceModel.Model;
using DIAView.Common.Helpers;
using LantaDex.RTDB.Config.Struct.ViewModel;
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
            var rows = new List<PreElementViewModel>
            {
                new PreElementViewModel { Name = "Speed", VariableType = "AnalogVariable", MaxValue = 50, Description = "rpm" },
                new PreElementViewModel { Name = "Running", VariableType = "DigitalVariable", Description = "on" }
            };
            try
            {
                ImportExportExcelNew.ExportToExcel(file, rows, "Motor", true);
                var read = ImportExportExcelNew.ImportFromExcel<PreElementViewModel>(file);

                Assert.Equal(new[] { "Speed", "Running" }, read.Select(r => r.Name));
                Assert.Equal(50, read[0].MaxValue);
                Assert.Equal("DigitalVariable", read[1].VariableType);
                Assert.Equal("on", read[1].Description);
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
