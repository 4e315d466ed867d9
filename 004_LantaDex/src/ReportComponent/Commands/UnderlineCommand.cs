/*
 * Turns underline on or off for the active grid and model according to a boolean parameter, then
 * marks the control as changed. A null or non-bool parameter throws at the cast.
 */
using LantaDex.ReportComponent.Model.Command;

namespace LantaDex.ReportComponent.Commands
{
    public class UnderlineCommand : CommandBase<DiaViewMainControl>
    {
        public UnderlineCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        { }

        protected override void ExecuteCommand(object parameter)
        {
            base.ExecuteCommand(parameter);
            CommandExtensions.Underline(AssociatedControl.ActiveGrid, AssociatedControl.ActiveModel.ModelObject, (bool)parameter);
            this.AssociatedControl.IsChange = true;
        }
    }
}
