/*
 * Runs the base command, clears the PDF print area of the active grid, and then returns keyboard
 * focus to the application's main window. Unlike the print-range commands, it does not set the
 * control's change flag.
 */
using LantaDex.ReportComponent.Model.Command;
using System.Windows;

namespace LantaDex.ReportComponent.Commands
{
    /// <summary>
    /// 取消PDF打印区域
    /// </summary>
    public class UnPdfRangeCommand : CommandBase<DiaViewMainControl>
    {
        public UnPdfRangeCommand(DiaViewMainControl excelEditorControl)
            : base(excelEditorControl)
        { }

        protected override void ExecuteCommand(object parameter)
        {
            base.ExecuteCommand(parameter);
            CommandExtensions.UnPdfRange(AssociatedControl.ActiveGrid);
            
            Application.Current.MainWindow.Focus();
        }
    }
}
