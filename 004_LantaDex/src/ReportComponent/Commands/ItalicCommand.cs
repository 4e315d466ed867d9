/*
 * Turns italic on or off from a bool parameter, through the active grid, for the active sheet's
 * model. It then returns focus to the editor control and flags the document as changed.
 */
using NPOI.Util;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.Commands
{
	public class ItalicCommand : CommandBase<DiaViewMainControl>
	{
		public ItalicCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}
		/// <summary>
		/// Adds nothing to the base check.
		/// </summary>
		public override bool CanExcuteCommand(object parameter)
		{
			return base.CanExcuteCommand(parameter);
		}

		protected override void ExecuteCommand(object parameter)
		{
            // A null or non-bool parameter makes this unboxing throw.
            this.AssociatedControl.ActiveGrid.Italic(this.AssociatedControl.ActiveModel.ModelObject, (bool)parameter);
            this.AssociatedControl.Focus();
			base.ExecuteCommand(parameter);
            this.AssociatedControl.IsChange = true;
        }
	}
}
