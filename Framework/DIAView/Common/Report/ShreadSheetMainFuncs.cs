using System;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace DIAView.Common.Report
{
    /// <summary>
    /// Tables to and from Excel files (NPOI), for the libraries below the report component.
    /// </summary>
    public class ShreadSheetMainFuncs
    {
        /// <summary>
        /// Writes the table to a new workbook: a header row of the column names, then a row per data row.
        /// A null value is written as an empty cell when <paramref name="isDefaultNull"/>, else as its text ("").
        /// </summary>
        public void ExportDirectDataTableForOthers(DataTable dt, string fileName, ExcelVersion version, bool isDefaultNull = false)
        {
            IWorkbook workbook = version == ExcelVersion.Excel97To2003 ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            var sheet = workbook.CreateSheet(string.IsNullOrEmpty(dt.TableName) ? "Sheet1" : dt.TableName);
            var header = sheet.CreateRow(0);
            for (var c = 0; c < dt.Columns.Count; c++)
            {
                header.CreateCell(c).SetCellValue(dt.Columns[c].ColumnName);
            }

            for (var r = 0; r < dt.Rows.Count; r++)
            {
                var row = sheet.CreateRow(r + 1);
                for (var c = 0; c < dt.Columns.Count; c++)
                {
                    var value = dt.Rows[r][c];
                    if (value == null || value is DBNull)
                    {
                        if (!isDefaultNull)
                        {
                            row.CreateCell(c).SetCellValue(string.Empty);
                        }

                        continue;
                    }

                    var cell = row.CreateCell(c);
                    if (value is bool)
                    {
                        cell.SetCellValue((bool)value);
                    }
                    else if (value is sbyte || value is byte || value is short || value is ushort || value is int ||
                             value is uint || value is long || value is ulong || value is float || value is double || value is decimal)
                    {
                        cell.SetCellValue(Convert.ToDouble(value));
                    }
                    else
                    {
                        cell.SetCellValue(Convert.ToString(value));
                    }
                }
            }

            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }

        /// <summary>
        /// Reads every sheet into a table: column names from row <paramref name="rowHeaderIndex"/>, data from
        /// <paramref name="startRowIndex"/> to <paramref name="endRowIndex"/> (-1: the last row). With
        /// <paramref name="isInferType"/> numbers and booleans keep their type, else every value is text.
        /// </summary>
        public DataSet ImportExcelToDataSet(string path, int rowHeaderIndex = 0, int startRowIndex = 1, int endRowIndex = -1, bool isInferType = true)
        {
            IWorkbook workbook;
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                workbook = WorkbookFactory.Create(stream);
            }

            var dataSet = new DataSet();
            for (var s = 0; s < workbook.NumberOfSheets; s++)
            {
                var sheet = workbook.GetSheetAt(s);
                var table = new DataTable(sheet.SheetName);
                var header = sheet.GetRow(rowHeaderIndex);
                if (header != null)
                {
                    for (var c = 0; c < header.LastCellNum; c++)
                    {
                        var name = CellValue(header.GetCell(c), false) as string;
                        table.Columns.Add(string.IsNullOrEmpty(name) || table.Columns.Contains(name) ? "Column" + c : name, typeof(object));
                    }
                }

                var last = endRowIndex < 0 ? sheet.LastRowNum : Math.Min(endRowIndex, sheet.LastRowNum);
                for (var r = startRowIndex; r <= last; r++)
                {
                    var row = sheet.GetRow(r);
                    if (row == null)
                    {
                        continue;
                    }

                    var dataRow = table.NewRow();
                    for (var c = 0; c < table.Columns.Count; c++)
                    {
                        dataRow[c] = CellValue(row.GetCell(c), isInferType) ?? DBNull.Value;
                    }

                    table.Rows.Add(dataRow);
                }

                dataSet.Tables.Add(table);
            }

            return dataSet;
        }

        private static object CellValue(ICell cell, bool isInferType)
        {
            if (cell == null)
            {
                return null;
            }

            var type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return isInferType ? (object)cell.NumericCellValue : cell.NumericCellValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
                case CellType.Boolean:
                    return isInferType ? (object)cell.BooleanCellValue : cell.BooleanCellValue.ToString();
                case CellType.String:
                    return cell.StringCellValue;
                default:
                    return null;
            }
        }
    }
}
