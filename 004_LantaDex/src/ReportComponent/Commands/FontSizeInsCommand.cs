/*
 * Calls ChangeFontSizeIns on the active grid with true, where FontSizeDesCommand passes false,
 * then flags the document as changed. The parameter only goes to the base class.
 */
namespace LantaDex.ReportComponent.Commands
{
	public class FontSizeInsCommand : CommandBase<DiaViewMainControl>
	{
		public FontSizeInsCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            base.ExecuteCommand(parameter);
            this.AssociatedControl.ActiveGrid.ChangeFontSizeIns(true);
            this.AssociatedControl.IsChange = true;
        }
	}
}
