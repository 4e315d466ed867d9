using System;
using System.Collections.Generic;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.ExcelExtension
{
    /// <summary>
    /// A sheet seen through its template rows. When a table inserts rows for its records, the
    /// template rows below it move down; the adapter maps a template row to the sheet row it is now
    /// at, and, while a table writes one record, maps the table's template row to that record's row.
    /// </summary>
    public class SheetAdapter
    {
        private readonly List<KeyValuePair<int, int>> insertedRows = new List<KeyValuePair<int, int>>();
        private int recordTemplateRow = -1;
        private int recordOffset;

        public SheetAdapter(ISheet sheet)
        {
            Sheet = sheet;
        }

        /// <summary>
        /// The sheet written to.
        /// </summary>
        public ISheet Sheet { get; private set; }

        /// <summary>
        /// The sheet row index where the template row now is.
        /// </summary>
        public int GetRowIndex(int rowIndex)
        {
            int index = rowIndex;
            foreach (KeyValuePair<int, int> inserted in insertedRows)
            {
                if (inserted.Key < rowIndex)
                {
                    index += inserted.Value;
                }
            }
            if (rowIndex == recordTemplateRow)
            {
                index += recordOffset;
            }
            return index;
        }

        /// <summary>
        /// The sheet row where the template row now is; null when that row does not exist.
        /// </summary>
        public IRow GetRow(int rowIndex)
        {
            return Sheet.GetRow(GetRowIndex(rowIndex));
        }

        /// <summary>
        /// Copies the template rows startIndex..endIndex, from column columnIndex on, to just below
        /// endIndex (the rows after move down), then calls afterCopy.
        /// </summary>
        public void CopyContentRows(int columnIndex, int startIndex, int endIndex, Action afterCopy)
        {
            int first = GetRowIndex(startIndex);
            int count = GetRowIndex(endIndex) - first + 1;
            for (int i = 0; i < count; i++)
            {
                int target = first + count + i;
                if (Sheet.GetRow(first + i) == null)
                {
                    Sheet.ShiftRows(target, Math.Max(target, Sheet.LastRowNum), 1);
                    continue;
                }
                IRow row = Sheet.CopyRow(first + i, target);
                for (int c = 0; c < columnIndex && c < row.LastCellNum; c++)
                {
                    ICell cell = row.GetCell(c);
                    if (cell != null)
                    {
                        cell.SetCellType(CellType.Blank);
                    }
                }
            }
            AddInsertedRows(endIndex, count);
            if (afterCopy != null)
            {
                afterCopy();
            }
        }

        /// <summary>
        /// Empties the cell of the template row (where it now is) in the given column.
        /// </summary>
        public void ClearCellContent(int rowIndex, int columnIndex)
        {
            IRow row = GetRow(rowIndex);
            ICell cell = row != null ? row.GetCell(columnIndex) : null;
            if (cell != null)
            {
                cell.SetCellType(CellType.Blank);
            }
        }

        /// <summary>
        /// While a table writes record number offset, its template row maps to the record's row.
        /// </summary>
        internal void BeginRecord(int templateRow, int offset)
        {
            recordTemplateRow = templateRow;
            recordOffset = offset;
        }

        /// <summary>
        /// Ends the mapping BeginRecord set.
        /// </summary>
        internal void EndRecord()
        {
            recordTemplateRow = -1;
            recordOffset = 0;
        }

        /// <summary>
        /// Records that count rows were inserted below the template row, so that the template rows
        /// after it move down.
        /// </summary>
        internal void AddInsertedRows(int templateRow, int count)
        {
            if (count > 0)
            {
                insertedRows.Add(new KeyValuePair<int, int>(templateRow, count));
            }
        }
    }
}
