/*
 * Deletes a run of rows from the active sheet when it gets an InsertDeleteParameter, then marks
 * the control as changed. The helper returns the removed cells. When undo information is wanted,
 * those cells are attached to the insert-rows history entry.
 */
using LantaDex.IOC.BB.Commands.Helpers;
using LantaDex.IOC.BB.Commands.History;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.ViewModel;
using NPOI.SS.UserModel;

namespace LantaDex.IOC.BB.Commands.MenuConfig
{
    /// <summary>
    /// 删除行
    /// </summary>
    public class DeleteRowsCommand : CommandBase<DiaViewMainControl>
    {
        public DeleteRowsCommand(DiaViewMainControl control) : base(control) { }

        protected override void ExecuteCommand(object parameter)
        {
            var sheetModel = AssociatedControl.ActiveModel;
            if (sheetModel != null)
            {
                ISheet sheet = sheetModel.Sheet;
                // With no active sheet or any other parameter type, nothing is deleted and
                // IsChange is left as it was.
                if (parameter is InsertDeleteParameter)
                {
                    var para = (InsertDeleteParameter)parameter;
                    // The returned cells are captured before the history entry is built, because
                    // that entry needs them as UndoRows.
                    var cells = InsertDeleteCellsHelper.DeleteRows(sheet, para.Index, para.Count);
                    GridModel model = sheetModel.Model;
                    if (model.CommandStack.ShouldGenerateUndoInfo)
                    {
                        // The inverse command is pushed: undoing a row deletion inserts the same
                        // rows back with their cells.
                        model.CommandStack.Push(new HistoryInsertRowsCommand(AssociatedControl, para.Index, para.Count, model) { UndoRows = cells }, null);
                    }
                    AssociatedControl.IsChange = true;
                }
            }
        }
    }
}
