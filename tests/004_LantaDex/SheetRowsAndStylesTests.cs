using LantaDex.IOC.BB.Commands.Helpers;
using LantaDex.ReportComponent.XlsIo;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;

namespace LantaDex.Tests.ReportComponent
{
    /// <summary>
    /// Rows inserted and deleted in a sheet, and the style cache that keeps a workbook's styles
    /// from multiplying.
    /// </summary>
    public class SheetRowsAndStylesTests
    {
        private static ISheet SheetWithRows(int count)
        {
            ISheet sheet = new HSSFWorkbook().CreateSheet("S");
            for (int i = 0; i < count; i++)
            {
                sheet.CreateRow(i).CreateCell(0).SetCellValue("r" + i);
            }
            return sheet;
        }

        [Fact]
        public void InsertedRowsPushTheRowsBelowDownAndDeletingPullsThemBack()
        {
            ISheet sheet = SheetWithRows(4);

            InsertDeleteCellsHelper.InsertRows(sheet, 1, 2);

            Assert.Equal("r0", sheet.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal("r1", sheet.GetRow(3).GetCell(0).StringCellValue);
            Assert.Equal("r3", sheet.GetRow(5).GetCell(0).StringCellValue);

            InsertDeleteCellsHelper.DeleteRows(sheet, 1, 2);

            Assert.Equal("r1", sheet.GetRow(1).GetCell(0).StringCellValue);
            Assert.Equal("r3", sheet.GetRow(3).GetCell(0).StringCellValue);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void RowsDeletedThenInsertedBackGetTheirCellsAgain(bool xlsx)
        {
            IWorkbook book = xlsx ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("S");
            ICellStyle filled = book.CreateCellStyle();
            filled.FillPattern = FillPattern.SolidForeground;
            for (int i = 0; i < 4; i++)
            {
                IRow row = sheet.CreateRow(i);
                row.CreateCell(0).SetCellValue("r" + i);
                row.CreateCell(1).SetCellValue(i * 1.5);
            }
            sheet.GetRow(1).GetCell(0).CellStyle = filled;
            sheet.GetRow(2).CreateCell(2).SetCellFormula("B3*2");

            var cells = InsertDeleteCellsHelper.DeleteRows(sheet, 1, 2);
            InsertDeleteCellsHelper.InsertRows(sheet, 1, 2);
            InsertDeleteCellsHelper.RestoreCells(sheet, cells);

            Assert.Equal("r1", sheet.GetRow(1).GetCell(0).StringCellValue);
            Assert.Equal(filled.Index, sheet.GetRow(1).GetCell(0).CellStyle.Index);
            Assert.Equal(1.5, sheet.GetRow(1).GetCell(1).NumericCellValue);
            Assert.Equal("r2", sheet.GetRow(2).GetCell(0).StringCellValue);
            Assert.Equal("B3*2", sheet.GetRow(2).GetCell(2).CellFormula);
            Assert.Equal("r3", sheet.GetRow(3).GetCell(0).StringCellValue);
        }

        [Fact]
        public void DeletingTheLastRowsAndColumnsRemovesThem()
        {
            ISheet sheet = SheetWithRows(4);
            for (int i = 0; i < 4; i++)
            {
                for (int c = 1; c < 4; c++)
                {
                    sheet.GetRow(i).CreateCell(c).SetCellValue("c" + c);
                }
            }

            InsertDeleteCellsHelper.DeleteRows(sheet, 2, 2);
            InsertDeleteCellsHelper.DeleteColumns(sheet, 2, 2);

            Assert.Equal(1, sheet.LastRowNum);
            Assert.Equal("r1", sheet.GetRow(1).GetCell(0).StringCellValue);
            Assert.Equal(2, sheet.GetRow(0).LastCellNum);
            Assert.Equal("c1", sheet.GetRow(0).GetCell(1).StringCellValue);
        }

        [Fact]
        public void EqualStyleRequestsShareOneWorkbookStyle()
        {
            IWorkbook book = new HSSFWorkbook();
            CellStyleInstancecs styles = new CellStyleInstancecs(book);
            int before = book.NumCellStyles;

            var first = styles.CreateCellStyle(new CellStyleClone { BorderTop = BorderStyle.Thin, Alignment = HorizontalAlignment.Center });
            var second = styles.CreateCellStyle(new CellStyleClone { BorderTop = BorderStyle.Thin, Alignment = HorizontalAlignment.Center });
            var other = styles.CreateCellStyle(new CellStyleClone { BorderTop = BorderStyle.Thick, Alignment = HorizontalAlignment.Center });

            Assert.Same(first, second);
            Assert.NotSame(first, other);
            Assert.Equal(before + 2, book.NumCellStyles);
        }
    }
}
