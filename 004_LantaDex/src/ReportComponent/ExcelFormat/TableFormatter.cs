using System.Collections.Generic;
using LantaDex.ReportComponent.ExcelExtension;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.ExcelFormat
{
    /// <summary>
    /// Writes a table: one sheet row per record, from the template row Parameter.RowIndex down,
    /// each row styled like the template row between FirstColumn and LastColumn and filled by the
    /// embedded formatters.
    /// </summary>
    public class TableFormatter<TSource> : ComplexFormatter<TSource>
    {
        /// <param name="parameter">The template row of the table (RowIndex, 0-based).</param>
        /// <param name="dataSource">The records.</param>
        /// <param name="isTemplate">True inserts a row for each record after the first, so the
        /// template rows below the table move down; false writes the records over the rows below.</param>
        /// <param name="lastColumn">Last column of the table, 0-based.</param>
        /// <param name="firstColumn">First column of the table, 0-based.</param>
        /// <param name="workbook">The workbook of the sheet.</param>
        /// <param name="formatters">The formatters of one record's cells.</param>
        public TableFormatter(Parameter parameter, IEnumerable<TSource> dataSource, bool isTemplate, int lastColumn, int firstColumn,
            IWorkbook workbook, params EmbeddedFormatter<TSource>[] formatters)
            : base(dataSource, formatters)
        {
            Parameter = parameter;
            IsTemplate = isTemplate;
            LastColumn = lastColumn;
            FirstColumn = firstColumn;
            Workbook = workbook;
        }

        /// <summary>The template row of the table.</summary>
        public Parameter Parameter { get; set; }

        /// <summary>True inserts rows for the records (see the constructor).</summary>
        public bool IsTemplate { get; set; }

        /// <summary>Last column of the table, 0-based.</summary>
        public int LastColumn { get; set; }

        /// <summary>First column of the table, 0-based.</summary>
        public int FirstColumn { get; set; }

        /// <summary>The workbook of the sheet.</summary>
        public IWorkbook Workbook { get; set; }

        /// <summary>The date pattern of the table's date columns.</summary>
        public string DateFormat { get; set; }

        public override void Format(SheetAdapter sheetAdapter)
        {
            ISheet sheet = sheetAdapter.Sheet;
            int templateRow = Parameter.RowIndex;
            int start = sheetAdapter.GetRowIndex(templateRow);
            IRow template = sheet.GetRow(start);
            int inserted = 0;
            for (int k = 0; k < DataSource.Count; k++)
            {
                int rowIndex = start + k;
                if (k > 0)
                {
                    if (IsTemplate && rowIndex <= sheet.LastRowNum)
                    {
                        sheet.ShiftRows(rowIndex, sheet.LastRowNum, 1, true, false);
                    }
                    if (IsTemplate)
                    {
                        inserted++;
                    }
                    IRow row = sheet.GetRow(rowIndex) ?? sheet.CreateRow(rowIndex);
                    CopyTemplateRow(template, row);
                }

                sheetAdapter.BeginRecord(templateRow, k);
                try
                {
                    foreach (EmbeddedFormatter<TSource> formatter in FormatterList)
                    {
                        formatter.Format(sheetAdapter, DataSource[k]);
                    }
                }
                finally
                {
                    sheetAdapter.EndRecord();
                }
            }
            sheetAdapter.AddInsertedRows(templateRow, inserted);
        }

        /// <summary>
        /// Gives the row the template row's height and the styles of its cells in the table's
        /// columns.
        /// </summary>
        private void CopyTemplateRow(IRow template, IRow row)
        {
            if (template == null)
            {
                return;
            }
            row.Height = template.Height;
            for (int c = FirstColumn; c <= LastColumn; c++)
            {
                ICell source = template.GetCell(c);
                if (source == null)
                {
                    continue;
                }
                ICell cell = row.GetCell(c) ?? row.CreateCell(c);
                cell.CellStyle = source.CellStyle;
            }
        }
    }
}
