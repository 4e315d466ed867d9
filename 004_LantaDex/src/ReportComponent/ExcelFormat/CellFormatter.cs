/*
 * Writes one fixed value into an existing cell at the row and column given by Parameter.
 */
using LantaDex.ReportComponent.ExcelExtension;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.ExcelFormat
{
    public class CellFormatter : SimpleFormatter
    {
        public CellFormatter(Parameter parameter, object value) : base(parameter, value)
        {

        }
        public override void Format(SheetAdapter sheetAdapter)
        {
            IRow row = sheetAdapter.GetRow(Parameter.RowIndex);
            // A missing row or cell is skipped without a warning, and no cell is created, unlike
            // the generic formatter.
            if (row == null)
            {
                return;
            }
            ICell cell = row.GetCell(Parameter.ColumnIndex);
            if (cell == null)
            {
                return;
            }
            cell.SetValue(Value);
        }
    }
}
