/*
 * Applies the brush parameter as the fill color, through the active grid, to the active sheet's
 * model, then flags the document as changed. A null parameter does nothing. A parameter that is
 * not a SolidColorBrush reaches the grid as a null brush.
 */
using NPOI.SS.UserModel;
using System.Windows.Media;

namespace LantaDex.ReportComponent.Commands
{
	public class FillColorCommand : CommandBase<DiaViewMainControl>
	{
		public FillColorCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            if (parameter == null)
                return;
            var brush = parameter as System.Windows.Media.SolidColorBrush;
            this.AssociatedControl.ActiveGrid.ChangeFillColor((this.AssociatedControl.ActiveModel.ModelObject), brush);
            this.AssociatedControl.IsChange = true;
        }
	}
}
