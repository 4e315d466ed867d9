/*
 * Calls ChangeFontSizeIns on the active grid with false, where FontSizeInsCommand passes true,
 * then flags the document as changed. The parameter only goes to the base class.
 */
namespace LantaDex.ReportComponent.Commands
{
	public class FontSizeDesCommand : CommandBase<DiaViewMainControl>
	{
		public FontSizeDesCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            base.ExecuteCommand(parameter);
            this.AssociatedControl.ActiveGrid.ChangeFontSizeIns(false);
            this.AssociatedControl.IsChange = true;
        }
	}
}
