/*
 * Deletes a run of columns from the active sheet when it gets an InsertDeleteParameter, then marks
 * the control as changed. When the model's command stack wants undo information, it pushes an
 * insert-columns history entry with the same index and count.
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
    /// 删除列
    /// </summary>
    public class DeleteColumnsCommand : CommandBase<DiaViewMainControl>
    {
        public DeleteColumnsCommand(DiaViewMainControl control) : base(control) { }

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
                    InsertDeleteCellsHelper.DeleteColumns(sheet, para.Index, para.Count);
                    GridModel model = sheetModel.Model;
                    if (model.CommandStack.ShouldGenerateUndoInfo)
                    {
                        // Only the index and count go into the undo entry; unlike row deletion, no
                        // removed cells are passed along.
                        model.CommandStack.Push(new HistoryInsertColumnsCommand(AssociatedControl, para.Index, para.Count, model), null);
                    }
                    AssociatedControl.IsChange = true;
                }
            }
        }
    }
}
