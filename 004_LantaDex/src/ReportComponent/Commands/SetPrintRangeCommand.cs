/*
 * Runs the base command, then sets the print range on the active sheet, found by the active
 * model's position in the tab list, and flags the control as changed.
 */
using LantaDex.ReportComponent.Model.Command;

namespace LantaDex.ReportComponent.Commands
{
   public  class SetPrintRangeCommand : CommandBase<DiaViewMainControl>
    {
       public SetPrintRangeCommand(DiaViewMainControl excelEditorControl)
           : base(excelEditorControl)
       { }

       protected override void ExecuteCommand(object parameter)
       {
           base.ExecuteCommand(parameter);
           CommandExtensions.SetPrintRange(this.AssociatedControl, AssociatedControl.TabItems.IndexOf(AssociatedControl.ActiveModel));
           this.AssociatedControl.IsChange = true;
       }
    }
}
