/*
 * Shared state and grid refresh for the row and column insert and delete history commands. The
 * constructor captures the active sheet, the start index and the count. Subclasses change that
 * sheet in Execute and then call Refresh. Refresh copies the sheet's row and column counts, merged
 * regions, row heights and column widths into the active grid.
 */
using LantaDex.IOC.BB.XlsIo.Import;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.ViewModel;
using NPOI.SS.UserModel;

namespace LantaDex.IOC.BB.Commands.History
{
    /// <summary>
    /// 插入删除行列的基类
    /// </summary>
    public abstract class HistoryInsertDeleteBaseCommand : GridModelCommand
    {
        /// <summary>
        /// sheet对象
        /// </summary>
        protected ISheet _sheet;

        /// <summary>
        /// 插入删除起始位置
        /// </summary>
        protected int _index;

        /// <summary>
        /// 插入删除数量
        /// </summary>
        protected int _count;

        /// <summary>
        /// 控件对象
        /// </summary>
        protected DiaViewMainControl _control;


        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="control">控件对象</param>
        /// <param name="index">起始位置</param>
        /// <param name="count">数量</param>
        /// <param name="grid">Grid对象</param>
        public HistoryInsertDeleteBaseCommand(DiaViewMainControl control, int index, int count, GridModel grid) : base(grid)
        {
            _control = control;
            // Fixed when the command is built, while Refresh reads whichever model is active when
            // it runs.
            _sheet = control.ActiveModel.Sheet;
            _index = index;
            _count = count;
        }

        /// <summary>
        /// 刷新列数和行数信息
        /// </summary>
        protected void Refresh()
        {
            // 刷新控件绑定信息
            SheetModel model = _control.ActiveModel;
            GridModel grid = model.Model;
            int rowCount = model.Model.RowCount;
            int colCount = model.Model.ColumnCount;
            // Undo recording is switched off so that the grid changes made while copying from the
            // sheet are not pushed as user actions; it is switched back on at the end.
            grid.CommandStack.SuspendUndo = true;
            // Repaints from row and column 1, the first data row and column, up to the counts as
            // they stood before the update.
            _control.InvalidateCell(1, 1, rowCount - 1, colCount - 1, model.SheetIndex);
            _control.InvalidateVisual(true);
            // 重构行列算法效率较低，使用插入行列算法
            ISheet sheet = model.Sheet;
            // 行列数
            ISheetImport.RowCountAndColCountUpdate(sheet, grid);
            _control.ViewModel.RowCount = new RowNumber() { Count = grid.RowCount };
            _control.ViewModel.ColumnCount = new ColumnNumber() { Count = grid.ColumnCount };
            // 合并格
            ISheetImport.CopyMergesToGrid(sheet, grid);
            // 行高列宽
            ISheetImport.CopyRowHeightToGrid(sheet, grid);
            ISheetImport.CopyColumnWidthToGrid(sheet, grid);
            // 刷新
            grid.CommandStack.SuspendUndo = false;
        }
    }
}
