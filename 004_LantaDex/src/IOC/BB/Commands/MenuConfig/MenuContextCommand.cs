/*
 * Static WPF commands for the sheet's context menu: setting cell formats and inserting or deleting
 * rows and columns. Each handler gets a FrameworkElement, resolves the main control from it and
 * reads the active grid's selection. It then converts the 1-based grid range to a zero-based index
 * and count and runs a row or column command with an InsertDeleteParameter. Refresh then copies
 * the changed sheet's sizes, merged regions, heights and widths back into the grid. Inserts are
 * capped at MAX_ROWSCOUNT rows and MAX_COLUMNCOUNT columns in the grid; deletes are not capped.
 */
using LantaDex.IOC.BB.Commands.Helpers;
using LantaDex.IOC.BB.Model.MenuConfig;
using LantaDex.IOC.BB.ViewModel.MenuConfig;
using LantaDex.IOC.BB.Views.MenuConfig;
using LantaDex.IOC.BB.XlsIo.Import;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.ViewModel;
using System.Windows;
using System.Windows.Input;

namespace LantaDex.IOC.BB.Commands.MenuConfig
{
    /// <summary>
    /// 設置格式命令和行列插入、删除等命令
    /// </summary>
    public static class MenuContextCommand
    {
        #region 常量定義
        // 最大行数量设置
        private const int MAX_ROWSCOUNT = 1000;

        /// <summary>
        /// Column counterpart of MAX_ROWSCOUNT, checked against the grid model's ColumnCount by
        /// LimitRowColumCount.
        /// </summary>
        private const int MAX_COLUMNCOUNT = 128;
        #endregion 常量定義

        #region 设置单元格格式命令 SetCellFormatCommand Commands
        /// <summary>
        /// Enabled only when a main control can be resolved and it passes DefaultCanExcute.
        /// </summary>
        static bool SetCellFormatCanExcute(FrameworkElement c)
        {
            DiaViewMainControl control = GetLantaDexMainControl(c);
            if (control == null)
            {
                return false;
            }
            return DefaultCanExcute(control);
        }

        static void SetCellFormatExcuted(FrameworkElement c)
        {
            DiaViewMainControl control = GetLantaDexMainControl(c);
            if (control == null)
            {
                return;
            }
            // The format dialog and its application to the selection live in SetCellFormatCommand;
            // the parameter is not used.
            var command = new SetCellFormatCommand(control);
            command.Execute(null);
        }

        /// <summary>
        /// 设置单元格格式命令
        /// </summary>
        public static ICommand SetCellFormatCommand = new ReportDelegateCommand<FrameworkElement>(SetCellFormatExcuted, SetCellFormatCanExcute);
        #endregion 设置单元格格式命令 SetCellFormatCommand Commands

        #region 插入删除命令 InsertDelete Commands
        static void InsertExcuted(FrameworkElement c)
        {
            // 获取控件
            DiaViewMainControl control = GetLantaDexMainControl(c);
            if (control == null)
            {
                return;
            }

            // 选择范围
            GridRangeInfo info = control.ActiveGrid.Model.SelectedCells;

            // 选取类型与对应的动作
            GridRangeInfoType rangeType = info.RangeType;
            // A plain cell selection asks whether whole rows or whole columns are meant, while a
            // whole-row or whole-column selection acts directly.
            switch (rangeType)
            {
                // Empty类型不会执行菜单，故而不需要处理
                case GridRangeInfoType.Empty: return;
                // 单元格弹出插入删除对话框
                case GridRangeInfoType.Cells:
                    // The dialog title comes from the IOC_BB_Insert resource, and its RowColumn
                    // answer picks rows or columns.
                    var win = new InsertDeleteCellsWindow(MultiLanguageUtil.GetResource("IOC_BB_Insert"));
                    // A cancelled dialog still falls through to Refresh below; only an
                    // unrecognised choice returns without refreshing.
                    if (win.ShowDialog() == true)
                    {
                        switch (win.RowColumn)
                        {
                            case RowColumnEnum.EntireRow: InsertRowsCmd(control, info); break;
                            case RowColumnEnum.EntireColumn: InsertColumnsCmd(control, info); break;
                            default: return;
                        }
                    }
                    break;
                // 插入行
                case GridRangeInfoType.Rows: InsertRowsCmd(control, info); break;
                // 插入列
                case GridRangeInfoType.Cols: InsertColumnsCmd(control, info); break;
                // 表格选框无动作
                case GridRangeInfoType.Table: return;
            }
            // Runs after every insert path that did not return early, including an insert that
            // LimitRowColumCount refused.
            Refresh(control);
        }

        static void DeleteExcuted(FrameworkElement c)
        {
            // 获取控件
            DiaViewMainControl control = GetLantaDexMainControl(c);
            if (control == null)
            {
                return;
            }

            // 选择范围
            GridRangeInfo info = control.ActiveGrid.Model.SelectedCells;

            // 选取类型与对应的动作
            GridRangeInfoType rangeType = info.RangeType;
            // Same dispatch as InsertExcuted, but with the delete commands and the delete dialog
            // title.
            switch (rangeType)
            {
                // Empty类型不会执行菜单，故而不需要处理
                case GridRangeInfoType.Empty: return;
                // 单元格弹出插入删除对话框
                case GridRangeInfoType.Cells:
                    var win = new InsertDeleteCellsWindow(MultiLanguageUtil.GetResource("IOC_BB_Delete"));
                    if (win.ShowDialog() == true)
                    {
                        switch (win.RowColumn)
                        {
                            case RowColumnEnum.EntireRow: DeleteRowsCmd(control, info); break;
                            case RowColumnEnum.EntireColumn: DeleteColumnsCmd(control, info); break;
                            default: return;
                        }
                    }
                    break;
                // 删除行
                case GridRangeInfoType.Rows: DeleteRowsCmd(control, info); break;
                // 删除列
                case GridRangeInfoType.Cols: DeleteColumnsCmd(control, info); break;
                // 表格选框无动作
                case GridRangeInfoType.Table: return;
            }
            Refresh(control);
        }

        /// <summary>
        /// These four handlers skip the range-type dispatch and treat the selection bounds as rows
        /// or columns whatever its type.
        /// </summary>
        static void InsertRowsExcuted(FrameworkElement c)
        {
            InsertDeleteRowsColumnsCmd(c, InsertDeleteRowColumnEnum.InsertRows);
        }

        static void InsertColumnsExcuted(FrameworkElement c)
        {
            InsertDeleteRowsColumnsCmd(c, InsertDeleteRowColumnEnum.InsertColumns);
        }

        static void DeleteRowsExcuted(FrameworkElement c)
        {
            InsertDeleteRowsColumnsCmd(c, InsertDeleteRowColumnEnum.DeleteRows);
        }

        static void DeleteColumnsExcuted(FrameworkElement c)
        {
            InsertDeleteRowsColumnsCmd(c, InsertDeleteRowColumnEnum.DeleteColumns);
        }

        /// <summary>
        /// Besides DefaultCanExcute, requires at most one selected range, and that range must not
        /// be the whole table.
        /// </summary>
        static bool InsertDeleteCanExcute(FrameworkElement c)
        {
            DiaViewMainControl control = GetLantaDexMainControl(c);
            if (control == null)
            {
                return false;
            }
            bool isDefaultCanExcute = DefaultCanExcute(control);
            if (isDefaultCanExcute)
            {
                if (control.ActiveGrid.Model.SelectedRanges.Count > 1)
                {
                    return false;
                }
                if (control.ActiveGrid.Model.SelectedCells.RangeType == GridRangeInfoType.Table)
                {
                    return false;
                }
            }
            return isDefaultCanExcute;
        }

        /// <summary>
        /// Requires an active grid with a current cell, a model and a table style. A read-only
        /// table style or a cell in edit mode disables the command.
        /// </summary>
        static bool DefaultCanExcute(DiaViewMainControl control)
        {
            if (control == null || control.ActiveGrid == null || control.ActiveGrid.CurrentCell == null || control.ActiveGrid.Model == null || control.ActiveGrid.Model.TableStyle == null)
                return false;
            if (control.ActiveGrid.Model.TableStyle.ReadOnly)
                return false;
            if (control.ActiveGrid.CurrentCell.IsEditing)
                return false;
            return true;
        }

        /// <summary>
        /// Accepts the main control itself or any element implementing IPassingActiveControl with a
        /// non-null Control. Anything else yields null, and every caller then does nothing.
        /// </summary>
        static DiaViewMainControl GetLantaDexMainControl(FrameworkElement c)
        {
            if (c == null)
            {
                return null;
            }
            if (c is DiaViewMainControl)
            {
                return c as DiaViewMainControl;
            }
            var passing = c as IPassingActiveControl;
            if (passing != null)
            {
                if (passing.Control != null)
                {
                    return passing.Control;
                }
            }
            return null;
        }

        static void Refresh(DiaViewMainControl control)
        {
            // 刷新控件绑定信息
            SheetModel model = control.ActiveModel;
            GridModel grid = model.Model;
            int rowCount = model.Model.RowCount;
            int colCount = model.Model.ColumnCount;
            // Same steps as Refresh in HistoryInsertDeleteBaseCommand: undo is suspended while the
            // sheet's counts, merged regions, row heights and column widths are copied into the
            // grid.
            grid.CommandStack.SuspendUndo = true;
            control.InvalidateCell(1, 1, rowCount - 1, colCount - 1, model.SheetIndex);
            control.InvalidateVisual(true);

            // 重构行列算法效率较低，使用插入行列算法
            NPOI.SS.UserModel.ISheet sheet = model.Sheet;

            // 行列数
            ISheetImport.RowCountAndColCountUpdate(sheet, grid);
            // New RowNumber and ColumnNumber objects carry the updated counts to the view model.
            control.ViewModel.RowCount = new RowNumber() { Count = grid.RowCount };
            control.ViewModel.ColumnCount = new ColumnNumber() { Count = grid.ColumnCount };
            // 合并格
            ISheetImport.CopyMergesToGrid(sheet, grid);
            // 行高列宽
            ISheetImport.CopyRowHeightToGrid(sheet, grid);
            ISheetImport.CopyColumnWidthToGrid(sheet, grid);

            // 刷新
            grid.CommandStack.SuspendUndo = false;
        }

        static void InsertRowsCmd(DiaViewMainControl control, GridRangeInfo selectRange)
        {
            // 选择行的初始行为ActiveRange的基地址为1x1，此处要求基地址为零，所以对Top减1操作
            int fromRowIndex = selectRange.Top - 1;
            // Grid ranges are 1-based and inclusive: selecting grid rows 3 to 5 gives fromRowIndex
            // 2 and rowCount 3.
            int rowCount = selectRange.Bottom - selectRange.Top + 1;

            // 最大行数量为1000
            rowCount = LimitRowColumCount(control, rowCount, true);
            // -1 means the grid is already at the row cap, so nothing is inserted.
            if (rowCount == -1)
            {
                return;
            }

            InsertRowsCommand cmd = new InsertRowsCommand(control);
            var para = new InsertDeleteParameter(fromRowIndex, rowCount);
            cmd.Execute(para);
        }

        static void InsertColumnsCmd(DiaViewMainControl control, GridRangeInfo selectRange)
        {
            // Left is 1-based, so grid column 1 is sheet column 0: grid columns 2 to 4 give
            // fromColIndex 1 and colCount 3.
            int fromColIndex = selectRange.Left - 1;
            int colCount = selectRange.Right - selectRange.Left + 1;

            // 最大列数量为128
            colCount = LimitRowColumCount(control, colCount, false);
            if (colCount == -1)
            {
                return;
            }

            InsertColumnsCommand cmd = new InsertColumnsCommand(control);
            var para = new InsertDeleteParameter(fromColIndex, colCount);
            cmd.Execute(para);
        }

        static void DeleteRowsCmd(DiaViewMainControl control, GridRangeInfo selectRange)
        {
            // 选择行的初始行为ActiveRange的基地址为1x1，此处要求基地址为零，所以对Top减1操作
            int fromRowIndex = selectRange.Top - 1;
            int rowCount = selectRange.Bottom - selectRange.Top + 1;

            // Deletes have no cap; a count that reaches past the sheet's last row is trimmed by
            // DeleteRows itself.
            DeleteRowsCommand cmd = new DeleteRowsCommand(control);
            var para = new InsertDeleteParameter(fromRowIndex, rowCount);
            cmd.Execute(para);
        }

        static void DeleteColumnsCmd(DiaViewMainControl control, GridRangeInfo selectRange)
        {
            // 选择列的初始列为ActiveRange的基地址为1x1，此处要求基地址为零，所以对Left减1操作
            int fromColIndex = selectRange.Left - 1;
            int colCount = selectRange.Right - selectRange.Left + 1;

            // Column deletes are neither capped nor trimmed here; DeleteColumns removes whatever
            // cells exist in the range.
            DeleteColumnsCommand cmd = new DeleteColumnsCommand(control);
            var para = new InsertDeleteParameter(fromColIndex, colCount);
            cmd.Execute(para);
        }

        static void InsertDeleteRowsColumnsCmd(FrameworkElement c, InsertDeleteRowColumnEnum optEnum)
        {
            // 获取控件
            DiaViewMainControl control = GetLantaDexMainControl(c);
            if (control == null)
            {
                return;
            }

            // 选择范围
            GridRangeInfo info = control.ActiveGrid.Model.SelectedCells;

            // 选取类型与对应的动作
            switch (optEnum)
            {
                // 插入行
                case InsertDeleteRowColumnEnum.InsertRows: InsertRowsCmd(control, info); break;
                // 插入列
                case InsertDeleteRowColumnEnum.InsertColumns: InsertColumnsCmd(control, info); break;
                case InsertDeleteRowColumnEnum.DeleteRows: DeleteRowsCmd(control, info); break;
                case InsertDeleteRowColumnEnum.DeleteColumns: DeleteColumnsCmd(control, info); break;
            }
            // Refresh runs for all four operations, even when the cap refused an insert.
            Refresh(control);
        }

        /// <summary>
        /// Returns the count to insert, reduced so the grid's RowCount or ColumnCount does not pass
        /// its cap, or -1 when the cap is already reached; true for isRowOrColumn selects rows.
        /// With RowCount 998 and a request for 5 rows, 1000 - 998 = 2 rows are inserted; with
        /// RowCount 1000 the result is -1.
        /// </summary>
        static int LimitRowColumCount(DiaViewMainControl control, int count, bool isRowOrColumn)
        {
            // 行列数
            SheetModel model = control.ActiveModel;
            int rowCount = model.Model.RowCount;
            int colCount = model.Model.ColumnCount;
            if (isRowOrColumn)
            {
                if (rowCount >= MAX_ROWSCOUNT)
                {
                    return -1;
                }

                if (rowCount + count > MAX_ROWSCOUNT)
                {
                    return MAX_ROWSCOUNT - rowCount;
                }
            }
            else
            {
                if (colCount >= MAX_COLUMNCOUNT)
                {
                    return -1;
                }

                if (colCount + count > MAX_COLUMNCOUNT)
                {
                    return MAX_COLUMNCOUNT - colCount;
                }
            }
            // A count that fits is returned unchanged, for example 3 rows with RowCount 500.
            return count;
        }

        /// <summary>
        /// 插入命令
        /// </summary>
        public static ICommand InsertCommand = new ReportDelegateCommand<FrameworkElement>(InsertExcuted, InsertDeleteCanExcute);

        /// <summary>
        /// 删除命令
        /// </summary>
        public static ICommand DeleteCommand = new ReportDelegateCommand<FrameworkElement>(DeleteExcuted, InsertDeleteCanExcute);

        /// <summary>
        /// 插入行命令
        /// </summary>
        public static ICommand InsertRowsCommand = new ReportDelegateCommand<FrameworkElement>(InsertRowsExcuted, InsertDeleteCanExcute);

        /// <summary>
        /// 插入列命令
        /// </summary>
        public static ICommand InsertColumnsCommand = new ReportDelegateCommand<FrameworkElement>(InsertColumnsExcuted, InsertDeleteCanExcute);

        /// <summary>
        /// 删除行命令
        /// </summary>
        public static ICommand DeleteRowsCommand = new ReportDelegateCommand<FrameworkElement>(DeleteRowsExcuted, InsertDeleteCanExcute);

        /// <summary>
        /// 删除列命令
        /// </summary>
        public static ICommand DeleteColumnsCommand = new ReportDelegateCommand<FrameworkElement>(DeleteColumnsExcuted, InsertDeleteCanExcute);
        #endregion 插入删除命令 InsertDelete Commands
    }
}
