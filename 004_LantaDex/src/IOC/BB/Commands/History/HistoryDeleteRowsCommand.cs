using LantaDex.IOC.BB.Commands.Helpers;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.IOC.BB.Commands.History
{
    /// <summary>
    /// 删除历史行操作
    /// </summary>
    public class HistoryDeleteRowsCommand : HistoryInsertDeleteBaseCommand
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="control">控件对象</param>
        /// <param name="index">起始位置</param>
        /// <param name="count">数量</param>
        /// <param name="grid">Grid对象</param>
        public HistoryDeleteRowsCommand(DiaViewMainControl control, int index, int count, GridModel grid) : base(control, index, count, grid)
        {
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        public override void Execute()
        {
            // This does nothing when no sheet was captured at construction.
            if (_sheet != null)
            {
                var cells = InsertDeleteCellsHelper.DeleteRows(_sheet, _index, _count);
                Refresh();
                // The inverse is an insert at the same index and count that puts the deleted
                // cells back.
                if (this.Grid.CommandStack.ShouldGenerateUndoInfo)
                {
                    this.Grid.CommandStack.Push(new HistoryInsertRowsCommand(_control, _index, _count, this.Grid) { UndoRows = cells });
                }
                _control.IsChange = true;
            }
        }
    }
}
