/*
 * Shows the data-access dialog and, when the user confirms it, writes the dialog's CurrentValue
 * into the active grid's current cell.
 */
using LantaDex.ReportComponent.Views;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
	public class DataAccessCommand : CommandBase<DiaViewMainControl>
	{
		public DataAccessCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            base.ExecuteCommand(parameter);
            var window = new DataAccessWindows(AssociatedControl);
            // Setting the main window as owner keeps the modal dialog in front of that window.
            window.Owner = Application.Current.MainWindow;

            if (window.ShowDialog() == true)
            {
                if (this.AssociatedControl.ActiveGrid.CurrentCell != null)
                {
                    // Row 0 and column 0 are the grid's header row and column, so a value is never
                    // written there. The confirmed value is simply dropped, and the change flag is
                    // not set on this path.
                    if (this.AssociatedControl.ActiveGrid.CurrentCell.RowIndex == 0 ||
                        this.AssociatedControl.ActiveGrid.CurrentCell.ColumnIndex == 0)
                    {
                        return;
                    }
                    var rowIndex = this.AssociatedControl.ActiveGrid.CurrentCell.RowIndex;
                    var columnIndex = this.AssociatedControl.ActiveGrid.CurrentCell.ColumnIndex;
                    this.AssociatedControl.ActiveGrid.Model[rowIndex, columnIndex].CellValue = window.CurrentValue;
                }

            }
		}
	}
}
