using System.Collections.Generic;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace LantaDex.IOC.BB.Commands.Helpers
{
    /// <summary>
    /// Moves columns of a sheet, as NPOI's ShiftRows moves rows.
    /// </summary>
    public static class SheetColumnExtensions
    {
        /// <summary>
        /// Moves the cells, widths and merged regions of columns startColumn..endColumn by n
        /// (right when n is above 0); the cells they land on are replaced.
        /// </summary>
        public static void ShiftColumns(this ISheet sheet, int startColumn, int endColumn, int n)
        {
            if (n == 0 || endColumn < startColumn)
            {
                return;
            }
            List<IRow> rows = new List<IRow>();
            foreach (IRow row in sheet)
            {
                rows.Add(row);
            }
            foreach (IRow row in rows)
            {
                if (n > 0)
                {
                    for (int c = endColumn; c >= startColumn; c--)
                    {
                        MoveCell(row, c, c + n);
                    }
                }
                else
                {
                    for (int c = startColumn; c <= endColumn; c++)
                    {
                        MoveCell(row, c, c + n);
                    }
                }
            }
            if (n > 0)
            {
                for (int c = endColumn; c >= startColumn; c--)
                {
                    sheet.SetColumnWidth(c + n, sheet.GetColumnWidth(c));
                }
            }
            else
            {
                for (int c = startColumn; c <= endColumn; c++)
                {
                    if (c + n >= 0)
                    {
                        sheet.SetColumnWidth(c + n, sheet.GetColumnWidth(c));
                    }
                }
            }
            for (int i = sheet.NumMergedRegions - 1; i >= 0; i--)
            {
                CellRangeAddress region = sheet.GetMergedRegion(i);
                if (region.FirstColumn >= startColumn && region.LastColumn <= endColumn && region.FirstColumn + n >= 0)
                {
                    sheet.RemoveMergedRegion(i);
                    sheet.AddMergedRegion(new CellRangeAddress(region.FirstRow, region.LastRow, region.FirstColumn + n, region.LastColumn + n));
                }
            }
        }

        private static void MoveCell(IRow row, int from, int to)
        {
            if (to < 0)
            {
                return;
            }
            ICell source = row.GetCell(from);
            ICell target = row.GetCell(to);
            if (target != null)
            {
                row.RemoveCell(target);
            }
            if (source == null)
            {
                return;
            }
            target = row.CreateCell(to);
            target.CellStyle = source.CellStyle;
            switch (source.CellType)
            {
                case CellType.String:
                    target.SetCellValue(source.RichStringCellValue);
                    break;
                case CellType.Numeric:
                    target.SetCellValue(source.NumericCellValue);
                    break;
                case CellType.Boolean:
                    target.SetCellValue(source.BooleanCellValue);
                    break;
                case CellType.Formula:
                    target.SetCellFormula(source.CellFormula);
                    break;
                case CellType.Error:
                    target.SetCellErrorValue(source.ErrorCellValue);
                    break;
            }
            row.RemoveCell(source);
        }
    }
}
