/*
 * Turns a template string into a formula for the row that Parameter points to, writes it into the
 * cell (creating the cell if needed), then gives the cell the copy cell's style.
 */
using DIAView.Common.Log;
using LantaDex.ReportComponent.ExcelExtension;
using NPOI.SS.UserModel;
using System;

namespace LantaDex.ReportComponent.ExcelFormat
{
    public class CellFormulaFromatter<TSource> : SimpleFormatter<TSource>
    {
        private string _value;
        public CellFormulaFromatter(Parameter parameter, Func<TSource, object> dgSetValue, ICell copyCell, string value) : base(parameter, dgSetValue)
        {
            CopyCell = copyCell;
            _value = value;
        }

        public override void Format(SheetAdapter sheetAdapter, TSource dataSource)
        {
            IRow row = sheetAdapter.GetRow(Parameter.RowIndex);
            // The row number put into the formula is the adapter's row index plus one. It is read
            // before the row null check.
            int _startRow = sheetAdapter.GetRowIndex(Parameter.RowIndex) + 1;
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
            string _valueCaculate = _value;
            // Only the exact prefix "#CALC " with its trailing space is removed, and every
            // "COLUMN" becomes the row number. For example, with a row index of 4, "#CALC
            // SUM(BCOLUMN:DCOLUMN)" becomes "SUM(B5:D5)".
            _valueCaculate = _valueCaculate.Replace("#CALC ", "");
            _valueCaculate = _valueCaculate.Replace("COLUMN", _startRow.ToString());
            cell.SetCellFormula(_valueCaculate);
            // The style is read from CopyCell without a null check, so this formatter needs a copy
            // cell.
            cell.CellStyle = CopyCell.CellStyle;
        }
    }
}
