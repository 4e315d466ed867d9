/*
 * Inserts a sub-report into the selected sheet at the grid's current cell. The command checks the
 * cell against the sheet's existing sub-report origins. It then opens a template dialog with that
 * result and every sub-report name from all sheets. Next it asks SubReportImport to insert the
 * chosen report, and finally it syncs the sheet view model's row and column counts with the grid.
 */
using LantaDex.IOC.BB.Helper;
using LantaDex.IOC.BB.XlsIo;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.IOC.BB.Commands
{
    /// <summary>
    /// 导入或插入从表命令
    /// </summary>
    public class InsertSubReportCommand : CommandBase<DiaViewMainControl>
    {
        public InsertSubReportCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
        {
        }

        /// <summary>
        /// 执行插入命令
        /// </summary>
        /// <param name="parameter"></param>
        protected override void ExecuteCommand(object parameter)
        {
            base.ExecuteCommand(parameter);

            ReportComponent.ViewModel.SheetModel sheetmodel = null;

            var selectedell = (ReportComponent.GridControl.GridCurrentCell)AssociatedControl.ActiveGrid.CurrentCell;

            if (selectedell == null)
                return;

            sheetmodel = (ReportComponent.ViewModel.SheetModel)AssociatedControl.lbox.SelectedItem;
            if (sheetmodel == null) return;
            // The same position is used to index ModelObject, so TabItems and ModelObject must
            // stay aligned.
            var index = AssociatedControl.TabItems.IndexOf(sheetmodel);
            //起始位置不能为零行或零列
            if (selectedell.RowIndex == 0 || selectedell.ColumnIndex == 0)
                return;
            var temp = AssociatedControl.ModelObject[index].SubReportTemplates;
            // The result of the origin check is handed to the dialog rather than stopping the
            // command here.
            var result = SubReportRangeVerification.CheckOriginConfict(selectedell.RowIndex, selectedell.ColumnIndex, temp);
            var win = new ReportComponent.SubReportTemplateWindow(AssociatedControl, result, GetAllSubReportNames(AssociatedControl.ModelObject));
            var resultflag = win.ShowDialog();
            if (resultflag == true)
            {
                var reportName = win.SubReportViewModel.ReportName;
                var subReportName = win.SubReportViewModel.SubReportName;
                var ok = SubReportImport.InsertSubReport(AssociatedControl, reportName, subReportName, index);
                // A failed insert leaves the row and column counts and the change flag untouched.
                if (!ok) return;

                // The counts are read back from the grid model after the insert, so the view model
                // matches the grid's current size.
                sheetmodel.Control.ViewModel.RowCount = new RowNumber() { Count = AssociatedControl.ActiveGrid.Model.RowCount };
                sheetmodel.Control.ViewModel.ColumnCount = new ColumnNumber() { Count = AssociatedControl.ActiveGrid.Model.ColumnCount };
                AssociatedControl.IsChange = true;
            }
        }

        /// <summary>
        /// 获取所有从表名称
        /// </summary>
        /// <param name="modelObject"></param>
        /// <returns></returns>
        private List<string> GetAllSubReportNames(List<ModelObject> modelObject)
        {
            // Names from every sheet are joined in sheet order. Duplicates are kept, and the list
            // is empty when no sheet has sub-reports.
            List<string> reValue = new List<string>();

            foreach (var item in modelObject)
            {
                var subReportTemplates = item.SubReportTemplates.Select(x => x.SubReportName).ToList();
                if (subReportTemplates != null)
                    reValue.AddRange(subReportTemplates);
            }

            return reValue;
        }
    }
}
