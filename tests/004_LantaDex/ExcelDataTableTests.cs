using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.XlsIo;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace LantaDex.Tests.ReportComponent
{
    /// <summary>
    /// DataTable to Excel and back, without the grid (ExportExcelCommon, ImportExcelCommon).
    /// </summary>
    public class ExcelDataTableTests
    {
        [Fact]
        public void TableExportedToAnXlsWorkbookReadsBackWithItsColumnsAndValues()
        {
            DataTable table = new DataTable("Line1");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Value", typeof(double));
            table.Rows.Add("Pump", 1.5);
            table.Rows.Add("Fan", 42d);
            DataSet ds = new DataSet();
            ds.Tables.Add(table);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xls");
            try
            {
                IWorkbook book = new ExportExcelCommon(ExcelVersion.Xls).GetDataWorkBook(ds);
                using (FileStream stream = new FileStream(path, FileMode.Create))
                {
                    book.Write(stream);
                }

                DataSet read;
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    read = ImportExcelCommon.OpenExcelToDataSet(new HSSFWorkbook(stream), 0, 1, -1);
                }

                DataTable back = read.Tables[0];
                Assert.Equal(new[] { "Name", "Value" }, new[] { back.Columns[0].ColumnName, back.Columns[1].ColumnName });
                Assert.Equal(2, back.Rows.Count);
                Assert.Equal("Fan", back.Rows[1]["Name"]);
                Assert.Equal(42d, Convert.ToDouble(back.Rows[1]["Value"]));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Theory]
        [InlineData(".xls", ExcelVersion.Xls)]
        [InlineData(".xlsx", ExcelVersion.Excel2007)]
        public void TableWithANullExportedAndImportedBackKeepsItsRowsAndNull(string extension, ExcelVersion version)
        {
            DataTable table = new DataTable("Line1");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Value", typeof(double));
            table.Rows.Add("Pump", 1.5);
            table.Rows.Add("Fan", DBNull.Value);
            table.Rows.Add("Valve", 3d);
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + extension);
            try
            {
                DataSet ds = new DataSet();
                ds.Tables.Add(table);
                using (FileStream stream = new FileStream(path, FileMode.Create))
                {
                    new ExportExcelCommon(version).GetDataWorkBook(ds).Write(stream);
                }

                DataTable back = new ShreadSheetMainFuncs().ImportExcelToDataSet(path, sheetIndex: 0).Tables[0];
                Assert.Equal(3, back.Rows.Count);
                Assert.Equal(DBNull.Value, back.Rows[1]["Value"]);
                Assert.Equal(3d, back.Rows[2]["Value"]);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void HeaderStartingInColumnBNamesTheColumnsFromItsOwnCells()
        {
            IWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("S");
            IRow header = sheet.CreateRow(0);
            header.CreateCell(1).SetCellValue("Tag");
            header.CreateCell(2).SetCellValue("Reading");
            IRow data = sheet.CreateRow(1);
            data.CreateCell(1).SetCellValue("T1");
            data.CreateCell(2).SetCellValue(7d);

            DataTable table = ImportExcelCommon.ExportToDataTable(sheet, book, 0, 1, -1);

            Assert.Equal(2, table.Columns.Count);
            Assert.Equal("Tag", table.Columns[0].ColumnName);
            Assert.Equal("Reading", table.Columns[1].ColumnName);
            Assert.Equal("T1", table.Rows[0]["Tag"]);
        }

        [Fact]
        public void RowWithAnEmptyFirstCellFillsTheColumnsUnderItsCells()
        {
            IWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("S");
            IRow header = sheet.CreateRow(0);
            header.CreateCell(0).SetCellValue("Tag");
            header.CreateCell(1).SetCellValue("Reading");
            sheet.CreateRow(1).CreateCell(1).SetCellValue("7");

            DataTable table = ImportExcelCommon.ExportToDataTable(sheet, book, 0, 1, -1);

            Assert.Equal(DBNull.Value, table.Rows[0]["Tag"]);
            Assert.Equal("7", table.Rows[0]["Reading"]);
        }

        [Fact]
        public void InferredTableTakesEachCellUnderItsHeaderPastBlankHeadersAndEmptyFirstCells()
        {
            IWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("S");
            IRow header = sheet.CreateRow(0);
            header.CreateCell(0).SetCellValue("Tag");
            header.CreateCell(2).SetCellValue("Reading");
            IRow first = sheet.CreateRow(1);
            first.CreateCell(0).SetCellValue("T1");
            first.CreateCell(1).SetCellValue("note");
            first.CreateCell(2).SetCellValue(7d);
            sheet.CreateRow(2).CreateCell(2).SetCellValue(8d);

            DataTable table = ImportExcelCommon.ExportToDataTable(sheet, book, 0, 1, -1, true);

            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("T1", table.Rows[0]["Tag"]);
            Assert.Equal(7d, table.Rows[0]["Reading"]);
            Assert.Equal(string.Empty, table.Rows[1]["Tag"]);
            Assert.Equal(8d, table.Rows[1]["Reading"]);
        }

        [Fact]
        public void InferredTableWithHeaderIndexMinusOneTypesItsColumnsFromTheRowsBelowTheHeader()
        {
            IWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("S");
            IRow header = sheet.CreateRow(0);
            header.CreateCell(0).SetCellValue("Tag");
            header.CreateCell(1).SetCellValue("Reading");
            IRow data = sheet.CreateRow(1);
            data.CreateCell(0).SetCellValue("T1");
            data.CreateCell(1).SetCellValue(7d);

            DataTable table = ImportExcelCommon.ExportToDataTable(sheet, book, -1, 1, -1, true);

            Assert.Equal(typeof(double), table.Columns["Reading"].DataType);
            Assert.Equal(7d, table.Rows[0]["Reading"]);
        }

        [Fact]
        public void InferredTableKeepsARowWhoseCellDoesNotFitItsColumnWithThatCellNull()
        {
            IWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("S");
            IRow header = sheet.CreateRow(0);
            header.CreateCell(0).SetCellValue("Tag");
            header.CreateCell(1).SetCellValue("Reading");
            IRow first = sheet.CreateRow(1);
            first.CreateCell(0).SetCellValue("T1");
            first.CreateCell(1).SetCellValue(7d);
            IRow second = sheet.CreateRow(2);
            second.CreateCell(0).SetCellValue("T2");
            second.CreateCell(1).SetCellValue("n/a");

            DataTable table = ImportExcelCommon.ExportToDataTable(sheet, book, 0, 1, -1, true);

            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("T2", table.Rows[1]["Tag"]);
            Assert.Equal(DBNull.Value, table.Rows[1]["Reading"]);
        }

        [Fact]
        public void RecordsExportedUnderAFileNameWithBracketsAreWritten()
        {
            string path = Path.Combine(Path.GetTempPath(), "Report [Line1] " + Guid.NewGuid().ToString("N") + ".xls");
            try
            {
                var format = new List<DataFormatter<string>> { new DataFormatter<string> { ColumnName = "Name", DgSetValue = s => s } };

                new ExportExcelCommon<string>(ExcelVersion.Xls).ExportToXls(new[] { "Pump", "Fan" }, format, path, new DateTimeFormatModel());

                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    Assert.Equal("Fan", new HSSFWorkbook(stream).GetSheetAt(0).GetRow(2).GetCell(0).StringCellValue);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void RecordsExportedIntoAMissingFolderFailTheExport()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Report.xls");
            var format = new List<DataFormatter<string>> { new DataFormatter<string> { ColumnName = "Name", DgSetValue = s => s } };

            Assert.ThrowsAny<IOException>(() => new ExportExcelCommon<string>(ExcelVersion.Xls).ExportToXls(new[] { "Pump" }, format, path, new DateTimeFormatModel()));
        }

        [Fact]
        public void RowsWhoseColumnsDifferAreNotEqualWhenTheirJoinedTextsAre()
        {
            DataTable table = new DataTable("Line1");
            table.Columns.Add("Tag", typeof(string));
            table.Columns.Add("Value", typeof(string));
            DataRow registered = table.Rows.Add("1", "23");
            DataRow edited = table.Rows.Add("12", "3");

            Assert.False(new DataRowEqualityComparer(2).Equals(registered, edited));
        }
    }
}
