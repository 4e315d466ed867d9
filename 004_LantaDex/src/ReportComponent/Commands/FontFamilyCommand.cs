/*
 * Sets the font family given as the parameter, through the active grid, on the active sheet's
 * model, then flags the document as changed. A null parameter does nothing.
 */
using System.Windows.Media;

namespace LantaDex.ReportComponent.Commands
{
	public class FontFamilyCommand : CommandBase<DiaViewMainControl>
	{
		public FontFamilyCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            if (parameter == null)
                return;
            base.ExecuteCommand(parameter);
            // The parameter must be a FontFamily; any other type makes this cast throw.
            this.AssociatedControl.ActiveGrid.FontFamily(this.AssociatedControl.ActiveModel.ModelObject, (System.Windows.Media.FontFamily)parameter);
            this.AssociatedControl.IsChange = true;
        }
	}
}
