/*
 * Copies the active grid's selection through the grid model's cut-and-paste handler. The document
 * is not flagged as changed, since a copy leaves the sheet as it was.
 */
using NPOI.SS.UserModel;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
	public class CopyCommand : CommandBase<DiaViewMainControl>
	{
		public CopyCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            base.ExecuteCommand(parameter);
            this.AssociatedControl.ActiveGrid.Model.CutPaste.Copy();
		}
	}
}
