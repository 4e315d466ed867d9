/*
 * Sets the font size from the parameter, through the active grid, on the active sheet's model,
 * then flags the document as changed. A null parameter does nothing.
 */
namespace LantaDex.ReportComponent.Commands
{
	public class FontSizeCommand : CommandBase<DiaViewMainControl>
	{
		public FontSizeCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            if (parameter == null)
                return;
            base.ExecuteCommand(parameter);
            // Unboxing needs a boxed double; a boxed int such as 12 throws InvalidCastException.
            this.AssociatedControl.ActiveGrid.ChangeFontSize((this.AssociatedControl.ActiveModel.ModelObject), (double)parameter);
            this.AssociatedControl.IsChange = true;
        }
	}
}
