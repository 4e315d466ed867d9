/*
 * Opens the common-function window for the editor control as a modal dialog. Once the window
 * closes, the document is marked as changed, whatever the user did in it.
 */
using LantaDex.ReportComponent.Helper;
using System.Windows.Controls;

namespace LantaDex.ReportComponent.Commands
{
	public class CommonFunctionCommand : CommandBase<DiaViewMainControl>
	{
        public CommonFunctionCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object parameter)
		{
            base.ExecuteCommand(parameter);
            var commonFunctionWindow = new LantaDexCommonFunction(this.AssociatedControl);
            commonFunctionWindow.ShowDialog();
            AssociatedControl.IsChange = true;
		}
    }
}
