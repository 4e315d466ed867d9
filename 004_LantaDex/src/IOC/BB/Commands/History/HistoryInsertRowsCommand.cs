using LantaDex.IOC.BB.Commands.Helpers;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;
using NPOI.SS.UserModel;
using System.Collections.Generic;


namespace LantaDex.IOC.BB.Commands.History
{
    /// <summary>
    /// 插入历史行操作
    /// </summary>
    public class HistoryInsertRowsCommand : HistoryInsertDeleteBaseCommand
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="control">控件对象</param>
        /// <param name="index">起始位置</param>
        /// <param name="count">数量</param>
        /// <param name="grid">Grid对象</param>
        public HistoryInsertRowsCommand(DiaViewMainControl control, int index, int count, GridModel grid) : base(control, index, count, grid)
        {
        }

        /// <summary>
        /// 撤销恢复行
        /// The cells of the deleted rows, which undoing the deletion puts back; null leaves the
        /// inserted rows blank.
        /// </summary>
        public List<ICell> UndoRows
        {
            get;
            set;
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        public override void Execute()
        {
            // This does nothing when no sheet was captured at construction.
            if (_sheet != null)
            {
                InsertDeleteCellsHelper.InsertRows(_sheet, _index, _count);
                if (UndoRows != null)
                {
                    InsertDeleteCellsHelper.RestoreCells(_sheet, UndoRows);
                }
                Refresh();
                if (this.Grid.CommandStack.ShouldGenerateUndoInfo)
                {
                    // The inverse is a delete of the same index and count, which removes exactly
                    // the rows inserted here.
                    this.Grid.CommandStack.Push(new HistoryDeleteRowsCommand(_control, _index, _count, this.Grid));
                }
                _control.IsChange = true;
            }
        }
    }
}
