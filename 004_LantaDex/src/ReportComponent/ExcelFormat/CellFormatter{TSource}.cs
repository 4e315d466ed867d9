/*
 * Writes a value computed from each data source item into the cell at Parameter's row and column.
 * The cell is created when absent, and it can take the style of a template cell from the
 * configuration.
 */
using DIAView.Common.Log;
using LantaDex.ReportComponent.ExcelExtension;
using NPOI.SS.UserModel;
using System;

namespace LantaDex.ReportComponent.ExcelFormat
{
    public class CellFormatter<TSource> : SimpleFormatter<TSource>
    {
        public CellFormatter(Parameter parameter, Func<TSource, object> dgSetValue, ICell copyCell) : base(parameter, dgSetValue)
        {
            CopyCell = copyCell;
        }

        public override void Format(SheetAdapter sheetAdapter, TSource dataSource)
        {
            IRow row = sheetAdapter.GetRow(Parameter.RowIndex);
            // Without a row nothing is written; only a warning is logged.
            if (row == null)
            {
                Logger.Warn("row is null");
                return;
            }
            ICell cell = row.GetCell(Parameter.ColumnIndex);
            if (cell == null)
            {
                cell = row.CreateCell(Parameter.ColumnIndex);
            }

            // The style is copied before the value is set. With no copy cell, the cell keeps
            // whatever style it already had.
            if (CopyCell != null)
            {
                cell.CellStyle = CopyCell.CellStyle;
            }

            cell.SetValue(DgSetValue.Invoke(dataSource));
        }
    }
}
