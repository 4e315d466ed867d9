/*
 * Inserts a run of columns into the active sheet when it gets an InsertDeleteParameter, then marks
 * the control as changed. When the model's command stack wants undo information, it pushes a
 * delete-columns history entry with the same index and count.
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
    /// 插入列
    /// </summary>
    public class InsertColumnsCommand : CommandBase<DiaViewMainControl>
    {
        public InsertColumnsCommand(DiaViewMainControl control) : base(control) { }

        protected override void ExecuteCommand(object parameter)
        {
            var sheetModel = AssociatedControl.ActiveModel;
            if (sheetModel != null)
            {
                ISheet sheet = sheetModel.Sheet;
                if (parameter is InsertDeleteParameter)
                {
                    var para = (InsertDeleteParameter)parameter;
                    InsertDeleteCellsHelper.InsertColumns(sheet, para.Index, para.Count);
                    GridModel model = sheetModel.Model;
                    if (model.CommandStack.ShouldGenerateUndoInfo)
                    {
                        // The inverse command is pushed, so undoing the insertion deletes the same
                        // Count columns starting at Index.
                        model.CommandStack.Push(new HistoryDeleteColumnsCommand(AssociatedControl, para.Index, para.Count, model), null);
                    }
                    AssociatedControl.IsChange = true;
                }
            }
        }
    }
}
