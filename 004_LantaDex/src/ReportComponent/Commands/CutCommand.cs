/*
 * Cuts the active grid's selection through the grid model's cut-and-paste handler, then flags the
 * document as changed.
 */
using NPOI.SS.UserModel;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
	public class CutCommand : CommandBase<DiaViewMainControl>
	{
		public CutCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            base.ExecuteCommand(parameter);
            // 只读状态下无法进行“剪切”
            if (AssociatedControl.ActiveGrid.Model.TableStyle.ReadOnly)
            {
                return;
            }
            // This is reached only when the table style is writable, and the change flag is set
            // after the cut, so a read-only sheet is left unflagged.
            AssociatedControl.ActiveGrid.Model.CutPaste.Cut();
            this.AssociatedControl.IsChange = true;
		}
	}
}
