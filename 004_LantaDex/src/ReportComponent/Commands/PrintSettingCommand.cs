/*
 * Sets ISO A4 paper and grayscale output on the ticket of a WPF PrintDialog created inside the
 * command. The dialog and its ticket are local to the method and are not kept after it returns.
 */
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
    public class PrintSettingCommand : CommandBase<DiaViewMainControl>
    {
        public PrintSettingCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
        {
        }

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void ExecuteCommand(object parameter)
        {
            System.Windows.Controls.PrintDialog printDialog = new System.Windows.Controls.PrintDialog();
            printDialog.PrintTicket.PageMediaSize = new System.Printing.PageMediaSize(System.Printing.PageMediaSizeName.ISOA4);
            printDialog.PrintTicket.OutputColor = System.Printing.OutputColor.Grayscale; //Seting Gray scale
        }
    }
}
