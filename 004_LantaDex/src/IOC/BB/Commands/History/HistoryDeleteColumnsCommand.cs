/*
 * Undoable command that deletes _count columns from _index in the captured sheet and rebuilds the
 * grid from that sheet. When the command stack records undo information, it pushes an insert of
 * the same columns as its inverse. That inverse reopens the columns with the neighbouring styles
 * only, since no removed cells are kept.
 */
using LantaDex.IOC.BB.Commands.Helpers;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.IOC.BB.Commands.History
{
    /// <summary>
    /// 删除历史列操作
    /// </summary>
    public class HistoryDeleteColumnsCommand : HistoryInsertDeleteBaseCommand
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="control">控件对象</param>
        /// <param name="index">起始位置</param>
        /// <param name="count">数量</param>
        /// <param name="grid">Grid对象</param>
        public HistoryDeleteColumnsCommand(DiaViewMainControl control, int index, int count, GridModel grid) : base(control, index, count, grid)
        {
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        public override void Execute()
        {
            // A command built without an active sheet does nothing and leaves IsChange untouched.
            if (_sheet != null)
            {
                InsertDeleteCellsHelper.DeleteColumns(_sheet, _index, _count);
                Refresh();
                if (this.Grid.CommandStack.ShouldGenerateUndoInfo)
                {
                    this.Grid.CommandStack.Push(new HistoryInsertColumnsCommand(_control, _index, _count, this.Grid));
                }
                _control.IsChange = true;
            }
        }
    }
}
