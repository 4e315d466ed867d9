/*
 * Applies a vertical alignment, given as text, to the active grid and model, then marks the
 * control as changed. A null parameter makes the command return before it even runs the base
 * command.
 */
using LantaDex.ReportComponent.Model.Command;

namespace LantaDex.ReportComponent.Commands
{
    public class VerticalAlignmentCommand : CommandBase<DiaViewMainControl>
    {
        public VerticalAlignmentCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        { }

        protected override void ExecuteCommand(object parameter)
        {
            if (parameter == null)
                return;
            base.ExecuteCommand(parameter);
            CommandExtensions.VerticalAlignment(AssociatedControl.ActiveGrid, AssociatedControl.ActiveModel.ModelObject, parameter.ToString());
            this.AssociatedControl.IsChange = true;
        }
    }
}
