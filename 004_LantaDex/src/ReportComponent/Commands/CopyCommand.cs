using NPOI.SS.UserModel;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
	public class CopyCommand : CommandBase<LantaDexMainControl>
	{
		public CopyCommand(LantaDexMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            base.ExecuteCommand(parameter);
            // Copy leaves the sheet as it is, so IsChange is not set, unlike Cut and Paste.
            this.AssociatedControl.ActiveGrid.Model.CutPaste.Copy();
		}
	}
}
