using System;
using System.Data;
using LantaDex.ReportComponent.ExcelExtension;
using LantaDex.ReportComponent.ExcelFormat;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.PdfCvs;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace LantaDex.Tests.ReportComponent
{
    /// <summary>
    /// The report's cell functions: the #CALC formulas of a table template and the parsing of
    /// GetHisData, GetDataAccess and GetNumValue.
    /// </summary>
    public class ReportFormulaTests
    {
        [Fact]
        public void CalcFormulaTakesTheRowItIsWrittenToAndNpoiEvaluatesIt()
        {
            IWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("S");
            IRow row = sheet.CreateRow(4);
            row.CreateCell(0).SetCellValue(1d);
            row.CreateCell(1).SetCellValue(2d);
            row.CreateCell(2).SetCellValue(3d);
            ICell styleCell = row.CreateCell(5);
            var formatter = new CellFormulaFromatter<object>(new Parameter { RowIndex = 4, ColumnIndex = 3 }, o => null, styleCell, "#CALC SUM(ACOLUMN:CCOLUMN)");

            formatter.Format(new SheetAdapter(sheet), null);

            ICell cell = sheet.GetRow(4).GetCell(3);
            Assert.Equal("SUM(A5:C5)", cell.CellFormula);
            Assert.Equal(6d, Evaluate(book, cell));
        }

        // NPOI's evaluation cache indexes an array by an object's hash code, which Mono may give
        // negative: such an attempt throws, so a fresh evaluator (new cache objects) tries again.
        private static double Evaluate(IWorkbook book, ICell cell)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return book.GetCreationHelper().CreateFormulaEvaluator().Evaluate(cell).NumberValue;
                }
                catch (IndexOutOfRangeException) when (attempt < 20)
                {
                }
            }
        }

        [Fact]
        public void PdfCellTextOfAFormulaIsItsResultWhenNoWorkbookIsPassed()
        {
            IRow row = new HSSFWorkbook().CreateSheet("S").CreateRow(0);
            row.CreateCell(0).SetCellFormula("1+2");
            row.CreateCell(1).SetCellFormula("\"a\"&\"b\"");

            Assert.Equal("3", PdfCellText(row.GetCell(0)));
            Assert.Equal("ab", PdfCellText(row.GetCell(1)));
        }

        // Retried for the same Mono hash code quirk as Evaluate above.
        private static string PdfCellText(ICell cell)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    return SheetPdfExportExtension.GetCellValue(cell);
                }
                catch (IndexOutOfRangeException) when (attempt < 20)
                {
                }
            }
        }

        [Fact]
        public void HistoryFunctionsGiveTheirFieldAndReadItFromTheTable()
        {
            HistoryFunctionEngine engine = HistoryFunctionEngine.GetInstance();
            DataTable table = new DataTable();
            table.Columns.Add("Temp", typeof(double));
            table.Rows.Add(21.5);
            engine.DtSource = table;

            Assert.Equal("HistRecord.G.Temp", engine.GetField("GetHisData(\"HistRecord.G.Temp,Value\")"));
            Assert.Equal("Temp", engine.GetField("GetDataAccess(\"Db1,Temp\")"));
            Assert.Equal("21.5", engine.ParseDtFunction(0, 0, "GetDataAccess(\"Db1,Temp\")"));
            Assert.False(engine.IsContainFunc("GetNumValue(\"a\")"));
        }

        [Fact]
        public void RealTimeFunctionGivesItsTagOnlyForAKnownName()
        {
            RTVFunctionEngine engine = RTVFunctionEngine.GetInstance();

            Assert.True(engine.IsContainFuncs("GetNumValue(\"Dev.Tag\")"));
            Assert.Equal("Dev.Tag", engine.GetObjectField("GetNumValue(\"Dev.Tag\")"));
            Assert.Equal("", engine.GetObjectField("GetHisData(\"Dev.Tag\")"));
        }

        [Fact]
        public void ConditionalFormulaMovedToAnotherColumnHasEveryReferenceRelabelled()
        {
            // The relabelling reads nothing of the model, so one is made without its grid, which
            // needs WPF.
            var model = (GridCellFormulaModel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(GridCellFormulaModel));

            Assert.Equal("L2+L3", model.AdjustColumnIndex("B2+B3", "B", 12));
            Assert.Equal("C10+C2", model.AdjustColumnIndex("B10+B2", "B", 3));
        }

        [Fact]
        public void ConditionalFormulaTakesTheRowOfItsCellButKeepsItsNumbers()
        {
            var model = (GridCellFormulaModel)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(GridCellFormulaModel));

            Assert.Equal("A5>10", model.AdjustRowIndex("A1>10", 5));
            Assert.Equal("10<A3+B3", model.AdjustRowIndex("10<A1+B1", 3));
            Assert.Equal("10<C1", model.AdjustColumnIndex("10<B1", "B", 3));
        }
    }
}
