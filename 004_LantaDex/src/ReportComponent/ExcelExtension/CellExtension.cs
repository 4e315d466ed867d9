using System;
using System.Globalization;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.ExcelExtension
{
    /// <summary>
    /// Writes .NET values into NPOI cells and rows.
    /// </summary>
    public static class CellExtension
    {
        /// <summary>
        /// Writes the value with the cell type that fits it: numbers as numbers, dates as dates,
        /// booleans as booleans, null as a blank cell, anything else as text.
        /// </summary>
        public static void SetValue(this ICell cell, object value)
        {
            if (value == null || value is DBNull)
            {
                cell.SetCellType(CellType.Blank);
            }
            else if (value is string)
            {
                cell.SetCellValue((string)value);
            }
            else if (value is bool)
            {
                cell.SetCellValue((bool)value);
            }
            else if (value is DateTime)
            {
                cell.SetCellValue((DateTime)value);
            }
            else if (value is byte || value is sbyte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal)
            {
                cell.SetCellValue(Convert.ToDouble(value, CultureInfo.InvariantCulture));
            }
            else
            {
                cell.SetCellValue(value.ToString());
            }
        }

        /// <summary>
        /// Writes a date as text in dateTimeFormat; any other value as SetValue does.
        /// </summary>
        public static void SetValue(this ICell cell, object value, string dateTimeFormat)
        {
            if (value is DateTime && !string.IsNullOrEmpty(dateTimeFormat))
            {
                cell.SetCellValue(((DateTime)value).ToString(dateTimeFormat));
                return;
            }
            cell.SetValue(value);
        }

        /// <summary>
        /// Writes the values into one row from columnIndex on, creating the row and cells missing.
        /// </summary>
        public static void SetValues(this ISheet sheet, int rowIndex, int columnIndex, params object[] values)
        {
            IRow row = sheet.GetRow(rowIndex) ?? sheet.CreateRow(rowIndex);
            for (int i = 0; i < values.Length; i++)
            {
                ICell cell = row.GetCell(columnIndex + i) ?? row.CreateCell(columnIndex + i);
                cell.SetValue(values[i]);
            }
        }
    }
}
