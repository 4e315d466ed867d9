/*
 * Opens the cell format dialog, filled with the current cell's style and formatted text. When the
 * user confirms, it applies the chosen format through the view model to every cell of each
 * selected range. Ranges that cover whole columns, whole rows or the whole table are first widened
 * to the grid's data area, from index 1 up to the count minus one.
 */
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridControl;
using LantaDex.IOC.BB.ViewModel.MenuConfig;
using LantaDex.IOC.BB.Views.MenuConfig;
using LantaDex.IOC.BB.Model.MenuConfig;

namespace LantaDex.IOC.BB.Commands.MenuConfig
{
    /// <summary>
    /// 设置单元格格式命令
    /// </summary>
    public class SetCellFormatCommand : CommandBase<DiaViewMainControl>
    {
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="control">LantaDex控件</param>
        public SetCellFormatCommand(DiaViewMainControl control)
            : base(control)
        {
        }


        /// <summary>
        /// 执行
        /// </summary>
        /// <param name="parameter">参数</param>
        protected override void ExecuteCommand(object parameter)
        {
            // Spreadsheet控件
            var sheetControl = AssociatedControl.ActiveGrid;
            // Without an active grid no dialog is shown.
            if (sheetControl == null)
            {
                return;
            }

            // 数据模型
            GridModel model = sheetControl.Model;
            // Taken before the dialog opens. Every range in it is formatted, not just the one that
            // holds the current cell.
            GridRangeInfoList infoList = model.SelectedRanges;

            // 格式设置
            GridCurrentCell cell = sheetControl.CurrentCell;
            GridStyleInfo style = model[cell.RowIndex, cell.ColumnIndex];
            SetCellFormatModel formatModel = new SetCellFormatModel(style, style.FormattedText);
            SetCellFormatViewModel formatViewModel = new SetCellFormatViewModel(formatModel);
            SetCellFormatWindow win = new SetCellFormatWindow(formatViewModel);
            if (win.ShowDialog() == true)
            {
                foreach (GridRangeInfo info in infoList)
                {
                    int top = info.Top;
                    int bottom = info.Bottom;
                    int left = info.Left;
                    int right = info.Right;
                    // Selecting column 3 in a grid with RowCount 21 visits rows 1 to 20 of column
                    // 3.
                    if (info.IsCols)
                    {
                        top = 1;
                        bottom = model.RowCount - 1;
                    }
                    else if (info.IsRows)
                    {
                        left = 1;
                        right = model.ColumnCount - 1;
                    }
                    else if (info.IsTable)
                    {
                        top = 1;
                        bottom = model.RowCount - 1;
                        left = 1;
                        right = model.ColumnCount - 1;
                    }
                    for (int row = top; row <= bottom; row++)
                    {
                        for (int col = left; col <= right; col++)
                        {
                            formatViewModel.ModifyModel(model[row, col]);
                        }
                    }
                    // Each range marks the model as changed and is repainted on its own, using its
                    // original bounds rather than the widened ones.
                    model.IsChangeStatus = true;
                    model.InvalidateCell(info);
                }
            }
        }
    }
}
