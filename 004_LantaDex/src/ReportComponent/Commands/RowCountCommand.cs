/*
 * When a cell is current, opens the cell format window in row-count mode for the active grid,
 * seeded with the grid's current row count. After the window closes, whatever its result, the
 * control's view model gets a fresh RowCount and the control is marked changed. With no current
 * cell nothing happens.
 */
using LantaDex.ReportComponent.ViewModel;
using NPOI.SS.Util;

namespace LantaDex.ReportComponent.Commands
{
    public class RowCountCommand : CommandBase<DiaViewMainControl>
    {

        public RowCountCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        {

        }

        protected override void ExecuteCommand(object parameter)
        {
            int dataValue=0;
            if (this.AssociatedControl.ActiveGrid.CurrentCell != null)
            {
                var columnIndex = this.AssociatedControl.ActiveGrid.CurrentCell.ColumnIndex;
                dataValue = this.AssociatedControl.ActiveGrid.Model.RowCount;

                CellFormatWindow window = new CellFormatWindow();
                window.AssociatedSpreadsheet = this.AssociatedControl.ActiveGrid;
                window.CellFormat = CellFormat.RowCount;
                window.SheetModel = this.AssociatedControl.ActiveModel;
                window.Value = dataValue;
               window.ShowDialog();
                base.ExecuteCommand(parameter);
                // The count is read after the dialog so it reflects any rows the window changed.
                this.AssociatedControl.ViewModel.RowCount = new RowNumber() { Count = this.AssociatedControl.ActiveGrid.Model.RowCount };
                AssociatedControl.IsChange = true;
            }
        }
        
       
    }
}
