/*
 * Opens the cell format dialog in row-height mode for the active grid's current row, pre-filled
 * with that row's present height, and marks the control as changed once the dialog closes.
 */
using LantaDex.ReportComponent.Model.Command;
using DIAView.Common.Helpers;

namespace LantaDex.ReportComponent.Commands
{
    /// <summary>
    /// 行高格式化命令
    /// </summary>
    public class RowHeightCommand : CommandBase<DiaViewMainControl>
    {
        public RowHeightCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        { }

        protected override void ExecuteCommand(object parameter)
        {
            double rowheight = 0;
            if (this.AssociatedControl.ActiveGrid.CurrentCell != null)
            {
                int rowIndex = this.AssociatedControl.ActiveGrid.CurrentCell.RowIndex;

                // A negative row index means no valid row is current, so no dialog is shown and
                // nothing is marked.
                if (rowIndex < 0)
                    return;

                rowheight = AssociatedControl.ActiveGrid.Model.RowHeights[rowIndex];

                var cellFormatWnd = new CellFormatWindow()
                {
                    AssociatedSpreadsheet = this.AssociatedControl.ActiveGrid,
                    CellFormat = CellFormat.RowHeight,
                    SheetModel = this.AssociatedControl.ActiveModel,
                    Value = rowheight
                };
                // ShowDialog blocks until the window closes. Its result is not checked, so the
                // change flag is set whatever the user chose.
                cellFormatWnd.ShowDialog();

                base.ExecuteCommand(parameter);
                this.AssociatedControl.IsChange = true;
            }
        }
    }
}
