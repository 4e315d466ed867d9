/*
 * Undoable command that inserts _count blank columns at _index, styled from the column before, and
 * then rebuilds the grid. When undo information is wanted, it pushes a delete of the same columns
 * as its inverse.
 */
using LantaDex.IOC.BB.Commands.Helpers;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.IOC.BB.Commands.History
{
    /// <summary>
    /// 插入历史列操作
    /// </summary>
    public class HistoryInsertColumnsCommand : HistoryInsertDeleteBaseCommand
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="control">控件对象</param>
        /// <param name="index">起始位置</param>
        /// <param name="count">数量</param>
        /// <param name="grid">Grid对象</param>
        public HistoryInsertColumnsCommand(DiaViewMainControl control, int index, int count, GridModel grid) : base(control, index, count, grid)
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
                InsertDeleteCellsHelper.InsertColumns(_sheet, _index, _count);
                Refresh();
                if (this.Grid.CommandStack.ShouldGenerateUndoInfo)
                {
                    this.Grid.CommandStack.Push(new HistoryDeleteColumnsCommand(_control, _index, _count, this.Grid));
                }
                _control.IsChange = true;
            }
        }
    }
}
