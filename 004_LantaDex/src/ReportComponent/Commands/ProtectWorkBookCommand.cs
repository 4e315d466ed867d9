using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridControl;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
    /// <summary>
    /// Execute only forwards to the base implementation and changes no workbook or sheet state
    /// itself.
    /// </summary>
    public class ProtectWorkBookCommand : CommandBase<DiaViewMainControl>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProtectWorkBookCommand"/> class.
        /// </summary>
        /// <param name="excelEditorControl">The excel editor control.</param>
        public ProtectWorkBookCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void ExecuteCommand(object parameter)
        {           

            base.ExecuteCommand(parameter);
        }
    }
}
