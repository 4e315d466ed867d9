/*
 * Switches text wrapping on the active grid on or off from a boolean parameter and marks the
 * control as changed. The parameter must be a boxed bool for the cast to succeed.
 */
using LantaDex.ReportComponent.Model.Command;

namespace LantaDex.ReportComponent.Commands
{
    public class WrapTextCommand : CommandBase<DiaViewMainControl>
    {
        public WrapTextCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        { }

        protected override void ExecuteCommand(object parameter)
        {
            base.ExecuteCommand(parameter);
            CommandExtensions.WrapText(AssociatedControl.ActiveGrid, (bool)parameter);
            this.AssociatedControl.IsChange = true;
        }
    }
}
