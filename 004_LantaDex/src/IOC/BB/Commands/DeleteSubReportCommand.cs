/*
 * Deletes the sub-report whose origin is the grid's current cell on the selected sheet. It finds
 * the sheet's index, looks up a sub-report at that row and column, and shows a confirmation
 * dialog. On confirmation it removes the sub-report and flags the document as changed.
 */
using LantaDex.IOC.BB.Helper;
using LantaDex.IOC.BB.XlsIo;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.SerializeTemplate;
using System;

namespace LantaDex.IOC.BB.Commands
{
    /// <summary>
    /// 删除从表命令
    /// </summary>
    class DeleteSubReportCommand : CommandBase<DiaViewMainControl>
    {
        public DeleteSubReportCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
        {
        }

        /// <summary>
        /// 删除从表命令
        /// </summary>
        protected override void ExecuteCommand(object parameter)
        {
            base.ExecuteCommand(parameter);

            ModelObject subreport;
            //光标所在位置
            var selectedell = (ReportComponent.GridControl.GridCurrentCell)AssociatedControl.ActiveGrid.CurrentCell;

            if (selectedell == null)
                return;
            ReportComponent.ViewModel.SheetModel sheetmodel = (ReportComponent.ViewModel.SheetModel)AssociatedControl.lbox.SelectedItem;
            if (sheetmodel == null) return;
            // The sheet's position in TabItems is also used as its index into ModelObject, so both
            // lists must stay in the same order.
            var index = AssociatedControl.TabItems.IndexOf(sheetmodel);
            var temp = AssociatedControl.ModelObject[index].SubReportTemplates;
            subreport = SubReportRangeVerification.GetSubReportNameByOrigin(selectedell.RowIndex, selectedell.ColumnIndex, temp);
            bool isok = (subreport == null) ? false : true;
            // The dialog opens even when no sub-report starts at the cell; isok then tells it so,
            // and it gets an empty name.
            var deletesubreport = new ReportComponent.DeleteSubReportWindow(isok, (subreport == null) ? string.Empty : subreport.SubReportName);
            var result = deletesubreport.ShowDialog();

            if (result == true)
            {
                SubReportDelete.DeleteSubReport(AssociatedControl, subreport, index);
                AssociatedControl.IsChange = true;
            }
        }
    }
}
