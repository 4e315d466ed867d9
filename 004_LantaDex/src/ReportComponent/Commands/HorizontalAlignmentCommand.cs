/*
 * Passes the parameter's text to the active grid as the horizontal alignment for the active
 * sheet's model, then flags the document as changed. A null parameter throws on ToString.
 */
namespace LantaDex.ReportComponent.Commands
{
	public class HorizontalAlignmentCommand : CommandBase<DiaViewMainControl>
	{
		public HorizontalAlignmentCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            base.ExecuteCommand(parameter);
            this.AssociatedControl.ActiveGrid.HorizontalAlignment(this.AssociatedControl.ActiveModel.ModelObject, parameter.ToString());
            this.AssociatedControl.IsChange = true;
        }
	}
}
