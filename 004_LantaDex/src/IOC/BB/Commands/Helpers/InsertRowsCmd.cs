/*
 * Inserts and deletes whole rows and columns of an NPOI sheet by shifting the cells below or to
 * the right of them. New rows and columns take their height or width and their cell styles from
 * the row or column just before them, but no values. DeleteRows hands back the cells it removed. A
 * later InsertRows at the same index and count, followed by RestoreCells, fills those rows again.
 * Column counts come from GetColumnNumber, which scans every row, and InsertDeleteParameter
 * carries a zero-based start and count.
 */
using LantaDex.IOC.BB.Commands.History;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;

namespace LantaDex.IOC.BB.Commands.Helpers
{
    /// <summary>
    /// 插入删除行列帮助类
    /// </summary>
    public static class InsertDeleteCellsHelper
    {
        /// <summary>
        /// 插入行帮助类
        /// </summary>
        /// <param name="sheet">sheet对象</param>
        /// <param name="fromRowIndex">起始位置，以0起始</param>
        /// <param name="rowCount">行数</param>
        public static void InsertRows(ISheet sheet, int fromRowIndex, int rowCount)
        {
            // Moves rows fromRowIndex..LastRowNum down by rowCount and keeps their heights, which
            // frees the target block for the rows created below.
            sheet.ShiftRows(fromRowIndex, sheet.LastRowNum, rowCount, true, false);
            // For fromRowIndex > 0 the template is the row above the insertion point, which the
            // shift did not move: inserting at 5 copies row 4. At 0 the template is row 0 as it
            // stands after the shift.
            int preRowIndex = (fromRowIndex > 0 ? fromRowIndex - 1 : 0);
            IRow preRow = sheet.GetRow(preRowIndex);
            // Without a template row no rows are created here; RestoreCells creates any row it
            // needs by itself.
            if (preRow == null)
            {
                return;
            }
            for (int mapsOperationRow = fromRowIndex; mapsOperationRow < fromRowIndex + rowCount; mapsOperationRow++)
            {
                IRow mapsOperationRowObject = sheet.CreateRow(mapsOperationRow);
                mapsOperationRowObject.Height = preRow.Height;
                // LastCellNum is one past the last cell index and negative on a row with no cells,
                // which skips the loop. Every column up to the template's last cell gets a cell,
                // and it is styled only where the template has a cell.
                for (int colIndex = 0; colIndex < preRow.LastCellNum; colIndex++)
                {
                    ICell preRowCell = preRow.GetCell(colIndex);
                    ICell mapsOperationRowObjectCell = mapsOperationRowObject.CreateCell(colIndex);
                    if (preRowCell != null)
                    {
                        // 将前一个单元格中的样式和格式复制给插入的单元格
                        mapsOperationRowObjectCell.CellStyle = preRowCell.CellStyle;
                    }
                }
            }
        }

        /// <summary>
        /// 删除行帮助类
        /// </summary>
        /// <param name="sheet">sheet对象</param>
        /// <param name="indexToBeDeleted">被移除的位置，以0为起始坐标</param>
        /// <param name="rowCount">行数量</param>
        /// <returns>The removed cells, which RestoreCells puts back.</returns>
        public static List<ICell> DeleteRows(ISheet sheet, int indexToBeDeleted, int rowCount)
        {
            List<ICell> cells = new List<ICell>();
            // Stops at LastRowNum, so a range that runs past the end of the sheet removes only the
            // rows that exist. Missing rows inside the range are skipped and add no cells.
            for (int rowIndex = indexToBeDeleted; rowIndex < indexToBeDeleted + rowCount && rowIndex <= sheet.LastRowNum; rowIndex++)
            {
                IRow row = sheet.GetRow(rowIndex);
                if (row != null)
                {
                    // The cells are taken before the row goes, as an xlsx row drops them when
                    // removed.
                    cells.AddRange(row.Cells);
                    sheet.RemoveRow(row);
                }
            }
            // LastRowNum is read again after the removals. Deleting 3 rows at 2 with LastRowNum 10
            // moves rows 5..10 up to 2..7; when nothing lies below the block, no shift happens.
            if (indexToBeDeleted + rowCount <= sheet.LastRowNum)
            {
                sheet.ShiftRows(indexToBeDeleted + rowCount, sheet.LastRowNum, -rowCount, true, false);
            }
            return cells;
        }

        /// <summary>
        /// Puts cells that DeleteRows removed back at their own row and column, with their style
        /// and value, once InsertRows has opened their rows again. A formula gets back its text.
        /// </summary>
        /// <param name="sheet">sheet对象</param>
        /// <param name="cells">DeleteRows返回的单元格</param>
        public static void RestoreCells(ISheet sheet, List<ICell> cells)
        {
            foreach (ICell cell in cells)
            {
                // Rows may be missing when InsertRows found no template row, so they are created
                // on demand.
                IRow row = sheet.GetRow(cell.RowIndex) ?? sheet.CreateRow(cell.RowIndex);
                ICell restored = row.CreateCell(cell.ColumnIndex);
                restored.CellStyle = cell.CellStyle;
                // Blank cells and any type not listed here keep only the style set above.
                switch (cell.CellType)
                {
                    case CellType.Numeric:
                        restored.SetCellValue(cell.NumericCellValue);
                        break;
                    case CellType.String:
                        restored.SetCellValue(cell.RichStringCellValue);
                        break;
                    case CellType.Formula:
                        restored.SetCellFormula(cell.CellFormula);
                        break;
                    case CellType.Boolean:
                        restored.SetCellValue(cell.BooleanCellValue);
                        break;
                    case CellType.Error:
                        restored.SetCellErrorValue(cell.ErrorCellValue);
                        break;
                }
            }
        }

        /// <summary>
        /// 插入列帮助类
        /// </summary>
        /// <param name="sheet">sheet对象</param>
        /// <param name="fromColIndex">从该位置开始插入列</param>
        /// <param name="colCount">插入列的数量</param>
        public static void InsertColumns(ISheet sheet, int fromColIndex, int colCount)
        {
            // Read before the shift: the widest row's LastCellNum, used as the last column to
            // move.
            int colNum = sheet.GetColumnNumber();
            sheet.ShiftColumns(fromColIndex, colNum, colCount);
            // Width and styles come from the column before the insertion point, or from column 0
            // when inserting at 0.
            int preColIndex = (fromColIndex > 0 ? fromColIndex - 1 : 0);
            int preColWidth = sheet.GetColumnWidth(preColIndex);
            // 列宽一致
            for (int index = fromColIndex; index < fromColIndex + colCount; index++)
            {
                sheet.SetColumnWidth(index, preColWidth);
            }
            // 所有行
            int lastRowNum = sheet.LastRowNum;
            // Rows that do not exist get no new cells. In each existing row the new cells take the
            // style of that row's own template cell, where it has one.
            for (int rowIndex = 0; rowIndex <= lastRowNum; rowIndex++)
            {
                IRow row = sheet.GetRow(rowIndex);
                if (row != null)
                {
                    for (int colIndex = fromColIndex; colIndex < fromColIndex + colCount; colIndex++)
                    {
                        // 单元格个数及样式和格式设置
                        ICell preRowCell = row.GetCell(preColIndex);

                        ICell mapsOperationRowObjectCell = row.CreateCell(colIndex);
                        if (preRowCell != null)
                        {
                            // 将前一个单元格中的样式和格式复制给插入的单元格
                            mapsOperationRowObjectCell.CellStyle = preRowCell.CellStyle;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 资源管理器Excel不能按行读取每行的单元格数量
        /// 必须实际计算列数
        /// </summary>
        /// <param name="sheet">sheet对象</param>
        /// <returns>返回列数</returns>
        public static int GetColumnNumber(this ISheet sheet)
        {
            // An empty sheet gives 0. Only rows that exist are enumerated; rows whose last cells
            // sit in columns 3 and 7 give 8, since LastCellNum is one past the last index.
            int num = 0;
            foreach (IRow row in sheet)
            {
                int cellNum = row.LastCellNum;
                if (num < cellNum)
                {
                    num = cellNum;
                }
            }
            return num;
        }

        /// <summary>
        /// 删除列帮助类
        /// </summary>
        /// <param name="sheet">sheet对象</param>
        /// <param name="indexToBeDeleted">被移除的位置，以0为起始坐标</param>
        /// <param name="colCount">列数量</param>
        public static void DeleteColumns(ISheet sheet, int indexToBeDeleted, int colCount)
        {
            // Read before any cell is removed, so the shift still covers the columns as they were.
            // Deleting 2 columns at 2 with colNum 10 moves columns 4..10 to 2..8.
            int colNum = sheet.GetColumnNumber();
            foreach (IRow row in sheet)
            {
                for (int colIndex = indexToBeDeleted; colIndex < indexToBeDeleted + colCount; colIndex++)
                {
                    ICell cell = row.GetCell(colIndex);
                    if (cell != null)
                    {
                        row.RemoveCell(cell);
                    }
                }
            }
            // Unlike DeleteRows, the removed cells are not kept, so nothing is returned for an
            // undo to restore.
            sheet.ShiftColumns(indexToBeDeleted + colCount, colNum, -colCount);
        }
    }

    /// <summary>
    /// Zero-based start index and count of an insert or delete, passed as the parameter of the row
    /// and column commands run from MenuContextCommand.
    /// </summary>
    internal struct InsertDeleteParameter
    {
        public InsertDeleteParameter(int index, int count)
        {
            Index = index;
            Count = count;
        }

        public int Index
        {
            get;
            set;
        }

        public int Count
        {
            get;
            set;
        }
    }
}
