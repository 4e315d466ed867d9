using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using DIAView.Common.Excel.Configuration;
using DIAView.Common.Log;
using NPOI.HPSF;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// Exports rows to Excel and imports them back: a row type's columns come from its
    /// <see cref="ExcelCellFormatAttribute"/> properties; tables are written with their column names as headers.
    /// </summary>
    public static class ImportExportExcelNew
    {
        /// <summary>
        /// The name of the document property that holds the workbook's check code.
        /// </summary>
        public const string MD5PropertyName = "MD5";

        private class Column
        {
            public PropertyInfo Property;
            public ExcelCellFormatAttribute Format;
            public ExcelHeaderStyleAttribute Style;
            public int ImportOrder;
        }

        #region Rows of a type

        /// <summary>
        /// Writes the rows to a new workbook at filePath (.xls or .xlsx), one sheet named sheetName.
        /// </summary>
        public static void ExportToExcel<T>(string filePath, IEnumerable<T> rows, string sheetName, bool isAddMD5 = true)
        {
            IWorkbook workbook = CreateWorkbook(filePath);
            ISheet sheet = workbook.CreateSheet(SafeSheetName(sheetName));
            var sheetFormat = typeof(T).GetCustomAttribute<ExcelSheetFormatAttribute>() ?? new ExcelSheetFormatAttribute();
            var columns = GetColumns(typeof(T));
            IRow header = sheet.CreateRow(sheetFormat.DataStartRow);
            foreach (var column in columns)
            {
                int index = sheetFormat.DataStartColumun + column.Format.Order;
                header.CreateCell(index).SetCellValue(column.Format.HeadName);
                if (column.Style != null)
                {
                    if (column.Style.ColumnWidth > 0)
                    {
                        sheet.SetColumnWidth(index, column.Style.ColumnWidth * 256);
                    }
                    sheet.SetColumnHidden(index, column.Style.IsHidden);
                }
            }
            int rowIndex = sheetFormat.DataStartRow + 1;
            foreach (T item in rows ?? Enumerable.Empty<T>())
            {
                IRow row = sheet.CreateRow(rowIndex++);
                foreach (var column in columns)
                {
                    SetCell(row.CreateCell(sheetFormat.DataStartColumun + column.Format.Order), column.Property.GetValue(item));
                }
            }
            Save(workbook, filePath, isAddMD5);
        }

        /// <summary>
        /// Reads the rows of the first sheet of filePath: a header row, then one object per row, its properties
        /// set from the columns whose header is their HeadName. Null when the file is missing or can't be read.
        /// With isDataCheck and a sheet format that supports it, a row with a cell that doesn't convert is skipped.
        /// </summary>
        public static List<T> ImportFromExcel<T>(string filePath, bool isDataCheck = true) where T : new()
        {
            IWorkbook workbook = OpenWorkbook(filePath);
            if (workbook == null || workbook.NumberOfSheets == 0)
            {
                return null;
            }
            ISheet sheet = workbook.GetSheetAt(0);
            var sheetFormat = typeof(T).GetCustomAttribute<ExcelSheetFormatAttribute>() ?? new ExcelSheetFormatAttribute();
            bool check = isDataCheck && sheetFormat.SupportDataCheck;
            var result = new List<T>();
            IRow header = sheet.GetRow(sheetFormat.DataStartRow);
            if (header == null)
            {
                return result;
            }
            // The column of each property, found by its header text.
            var columns = new List<KeyValuePair<Column, int>>();
            foreach (var column in GetColumns(typeof(T)).Where(c => c.Property.CanWrite)
                .OrderBy(c => c.ImportOrder).ThenBy(c => c.Format.ReadOrder).ThenBy(c => c.Format.Order))
            {
                for (int i = sheetFormat.DataStartColumun; i < header.LastCellNum; i++)
                {
                    if (string.Equals(GetCellText(header.GetCell(i)), column.Format.HeadName, StringComparison.OrdinalIgnoreCase))
                    {
                        columns.Add(new KeyValuePair<Column, int>(column, i));
                        break;
                    }
                }
            }
            for (int r = sheetFormat.DataStartRow + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null || columns.All(c => string.IsNullOrEmpty(GetCellText(row.GetCell(c.Value)))))
                {
                    continue;
                }
                T item = new T();
                bool valid = true;
                foreach (var pair in columns)
                {
                    object value;
                    if (TryConvert(GetCellText(row.GetCell(pair.Value)), pair.Key.Property.PropertyType, out value))
                    {
                        pair.Key.Property.SetValue(item, value);
                    }
                    else if (check)
                    {
                        Logger.Warn(string.Format("Excel import: row {0}, column {1} can't be read as {2}.", r + 1,
                            pair.Key.Format.HeadName, pair.Key.Property.PropertyType.Name));
                        valid = false;
                        break;
                    }
                }
                if (valid)
                {
                    result.Add(item);
                }
            }
            return result;
        }

        private static List<Column> GetColumns(Type type)
        {
            var columns = new List<Column>();
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var format = property.GetCustomAttribute<ExcelCellFormatAttribute>();
                var marker = property.GetCustomAttribute<TemplateMarkerAttributes>();
                if (format == null || !property.CanRead || (marker != null && marker.IsIgnore))
                {
                    continue;
                }
                columns.Add(new Column
                {
                    Property = property,
                    Format = format,
                    Style = property.GetCustomAttribute<ExcelHeaderStyleAttribute>(),
                    ImportOrder = marker != null ? marker.ImportOrder : int.MaxValue
                });
            }
            return columns.OrderBy(c => c.Format.Order).ToList();
        }

        #endregion

        #region Tables

        /// <summary>
        /// Writes the table to a new workbook at filePath: its column names, then its rows.
        /// </summary>
        public static void ExportToExcel(string filePath, DataTable table)
        {
            IWorkbook workbook = CreateWorkbook(filePath);
            WriteTable(workbook, table);
            Save(workbook, filePath, true);
        }

        /// <summary>
        /// Writes a large table to a new workbook at filePath.
        /// </summary>
        public static void ExportLargeDataToExcel(string filePath, DataTable table)
        {
            ExportToExcel(filePath, table);
        }

        /// <summary>
        /// Writes each table of the set to a sheet named after it.
        /// </summary>
        public static void ExportLargeDataToExcel(string filePath, DataSet tables)
        {
            IWorkbook workbook = CreateWorkbook(filePath);
            foreach (DataTable table in tables.Tables)
            {
                WriteTable(workbook, table);
            }
            Save(workbook, filePath, true);
        }

        /// <summary>
        /// Reads the first sheet into a table (the first row gives the column names); null when the file can't be read.
        /// </summary>
        public static DataTable ImportFromExcel(string filePath)
        {
            IWorkbook workbook = OpenWorkbook(filePath);
            return workbook == null || workbook.NumberOfSheets == 0 ? null : ReadTable(workbook.GetSheetAt(0));
        }

        /// <summary>
        /// Reads the first sheet of a large workbook into a table.
        /// </summary>
        public static DataTable ImportDataTableFromLargeSizeExcel(string filePath)
        {
            return ImportFromExcel(filePath);
        }

        /// <summary>
        /// Reads every sheet into a table named after the sheet.
        /// </summary>
        public static DataSet ImportDataSetFromLargeSizeExcel(string filePath)
        {
            var set = new DataSet();
            IWorkbook workbook = OpenWorkbook(filePath);
            if (workbook != null)
            {
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    set.Tables.Add(ReadTable(workbook.GetSheetAt(i)));
                }
            }
            return set;
        }

        private static void WriteTable(IWorkbook workbook, DataTable table)
        {
            ISheet sheet = workbook.CreateSheet(SafeSheetName(string.IsNullOrEmpty(table.TableName)
                ? "Sheet" + (workbook.NumberOfSheets + 1) : table.TableName));
            IRow header = sheet.CreateRow(0);
            for (int c = 0; c < table.Columns.Count; c++)
            {
                header.CreateCell(c).SetCellValue(table.Columns[c].ColumnName);
            }
            for (int r = 0; r < table.Rows.Count; r++)
            {
                IRow row = sheet.CreateRow(r + 1);
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    SetCell(row.CreateCell(c), table.Rows[r][c] == DBNull.Value ? null : table.Rows[r][c]);
                }
            }
        }

        private static DataTable ReadTable(ISheet sheet)
        {
            var table = new DataTable(sheet.SheetName);
            IRow header = sheet.GetRow(sheet.FirstRowNum);
            if (header == null)
            {
                return table;
            }
            for (int c = 0; c < header.LastCellNum; c++)
            {
                string name = GetCellText(header.GetCell(c));
                if (string.IsNullOrEmpty(name) || table.Columns.Contains(name))
                {
                    name = "Column" + (c + 1);
                }
                table.Columns.Add(name, typeof(string));
            }
            for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                {
                    continue;
                }
                DataRow dataRow = table.NewRow();
                bool empty = true;
                for (int c = 0; c < table.Columns.Count; c++)
                {
                    string text = GetCellText(row.GetCell(c));
                    empty &= string.IsNullOrEmpty(text);
                    dataRow[c] = text;
                }
                if (!empty)
                {
                    table.Rows.Add(dataRow);
                }
            }
            return table;
        }

        #endregion

        #region Check code

        /// <summary>
        /// Stores in the workbook's document properties the MD5 code of its cell contents, so that a later
        /// change made outside the program can be told (<see cref="CheckMD5Code"/>).
        /// </summary>
        public static void AddMD5Code(IWorkbook workbook)
        {
            string code = ComputeMD5Code(workbook);
            var hssf = workbook as HSSFWorkbook;
            if (hssf != null)
            {
                if (hssf.DocumentSummaryInformation == null)
                {
                    hssf.CreateInformationProperties();
                }
                CustomProperties properties = hssf.DocumentSummaryInformation.CustomProperties ?? new CustomProperties();
                properties.Put(MD5PropertyName, code);
                hssf.DocumentSummaryInformation.CustomProperties = properties;
                return;
            }
            var xssf = workbook as XSSFWorkbook;
            if (xssf != null)
            {
                var properties = xssf.GetProperties().CustomProperties;
                if (properties.Contains(MD5PropertyName))
                {
                    properties.GetProperty(MD5PropertyName).Item = code;
                }
                else
                {
                    properties.AddProperty(MD5PropertyName, code);
                }
            }
        }

        /// <summary>
        /// True when the workbook holds a check code that matches its cell contents.
        /// </summary>
        public static bool CheckMD5Code(IWorkbook workbook)
        {
            string stored = null;
            var hssf = workbook as HSSFWorkbook;
            if (hssf != null && hssf.DocumentSummaryInformation != null && hssf.DocumentSummaryInformation.CustomProperties != null)
            {
                stored = hssf.DocumentSummaryInformation.CustomProperties[MD5PropertyName] as string;
            }
            var xssf = workbook as XSSFWorkbook;
            if (xssf != null && xssf.GetProperties().CustomProperties.Contains(MD5PropertyName))
            {
                stored = xssf.GetProperties().CustomProperties.GetProperty(MD5PropertyName).Item as string;
            }
            return stored != null && stored == ComputeMD5Code(workbook);
        }

        private static string ComputeMD5Code(IWorkbook workbook)
        {
            var text = new StringBuilder();
            for (int s = 0; s < workbook.NumberOfSheets; s++)
            {
                ISheet sheet = workbook.GetSheetAt(s);
                text.Append(sheet.SheetName).Append('\u0001');
                for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    if (row == null)
                    {
                        continue;
                    }
                    for (int c = 0; c < row.LastCellNum; c++)
                    {
                        text.Append(GetCellText(row.GetCell(c))).Append('\u0002');
                    }
                    text.Append('\u0003');
                }
            }
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text.ToString()));
                return string.Concat(hash.Select(b => b.ToString("x2")));
            }
        }

        #endregion

        #region Cells and files

        private static IWorkbook CreateWorkbook(string filePath)
        {
            return string.Equals(Path.GetExtension(filePath), ".xls", StringComparison.OrdinalIgnoreCase)
                ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
        }

        private static IWorkbook OpenWorkbook(string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return null;
            }
            try
            {
                using (var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return WorkbookFactory.Create(stream);
                }
            }
            catch (Exception ex)
            {
                Logger.Error("Excel file can't be read: " + filePath + ": " + ex.Message);
                return null;
            }
        }

        private static void Save(IWorkbook workbook, string filePath, bool isAddMD5)
        {
            if (isAddMD5)
            {
                AddMD5Code(workbook);
            }
            using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
            }
        }

        private static string SafeSheetName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "Sheet1";
            }
            foreach (char c in new[] { '\\', '/', '?', '*', '[', ']', ':' })
            {
                name = name.Replace(c, '_');
            }
            return name.Length > 31 ? name.Substring(0, 31) : name;
        }

        private static void SetCell(ICell cell, object value)
        {
            if (value == null)
            {
                return;
            }
            if (value is bool)
            {
                cell.SetCellValue((bool)value);
            }
            else if (value is double || value is float || value is int || value is long || value is short
                || value is byte || value is uint || value is ulong || value is ushort || value is sbyte)
            {
                cell.SetCellValue(Convert.ToDouble(value));
            }
            else if (value is IEnumerable && !(value is string))
            {
                cell.SetCellValue(string.Join(",", ((IEnumerable)value).Cast<object>()));
            }
            else
            {
                cell.SetCellValue(Convert.ToString(value, CultureInfo.CurrentCulture));
            }
        }

        private static string GetCellText(ICell cell)
        {
            if (cell == null)
            {
                return string.Empty;
            }
            CellType type = cell.CellType == CellType.Formula ? cell.CachedFormulaResultType : cell.CellType;
            switch (type)
            {
                case CellType.Numeric:
                    return DateUtil.IsCellDateFormatted(cell)
                        ? cell.DateCellValue.ToString(CultureInfo.CurrentCulture)
                        : cell.NumericCellValue.ToString(CultureInfo.CurrentCulture);
                case CellType.Boolean:
                    return cell.BooleanCellValue.ToString();
                case CellType.String:
                    return cell.StringCellValue;
                default:
                    return string.Empty;
            }
        }

        private static bool TryConvert(string text, Type type, out object value)
        {
            value = null;
            Type target = Nullable.GetUnderlyingType(type);
            if (string.IsNullOrEmpty(text))
            {
                // An empty cell gives null where the property takes it, else the type's default.
                value = target != null || !type.IsValueType ? (type == typeof(string) ? string.Empty : null) : Activator.CreateInstance(type);
                return true;
            }
            target = target ?? type;
            try
            {
                if (target == typeof(string))
                {
                    value = text;
                }
                else if (target.IsEnum)
                {
                    value = Enum.Parse(target, text, true);
                }
                else if (target == typeof(bool))
                {
                    value = text == "1" || (text != "0" && bool.Parse(text));
                }
                else
                {
                    value = Convert.ChangeType(text, target, CultureInfo.CurrentCulture);
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion
    }
}
