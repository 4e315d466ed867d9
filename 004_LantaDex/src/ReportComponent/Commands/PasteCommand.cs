/*
 * Pastes into the active grid through the grid model's cut-and-paste handler, then flags the
 * document as changed. No read-only check is made before pasting.
 */
using NPOI.SS.UserModel;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
	public class PasteCommand : CommandBase<DiaViewMainControl>
	{
		public PasteCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            base.ExecuteCommand(parameter);
            AssociatedControl.ActiveGrid.Model.CutPaste.Paste();
            this.AssociatedControl.IsChange = true;
		}
	}
}
