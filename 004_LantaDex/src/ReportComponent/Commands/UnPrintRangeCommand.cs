/*
 * Runs the base command, removes the print range from the active sheet, found by the active
 * model's index among the tab items, and marks the control as changed.
 */
using LantaDex.ReportComponent.Model.Command;

namespace LantaDex.ReportComponent.Commands
{
    public class UnPrintRangeCommand : CommandBase<DiaViewMainControl>
    {
        public UnPrintRangeCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        { }

        protected override void ExecuteCommand(object parameter)
        {
            base.ExecuteCommand(parameter);
            CommandExtensions.UnPrintRange(AssociatedControl, AssociatedControl.TabItems.IndexOf(AssociatedControl.ActiveModel));
            this.AssociatedControl.IsChange = true;
        }
    }
}
