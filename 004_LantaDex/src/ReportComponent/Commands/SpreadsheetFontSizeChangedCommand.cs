/*
 * Applies the font sizes from a style array to a range of cells as one undoable transaction.
 * Before changing anything, it captures the range's current styles in a twin command and pushes
 * that command, so undo and redo can put the earlier sizes back. Each cell is then resized to fit
 * with undo recording suspended. Fitted rows are kept at least 20 high and columns at least 65
 * wide.
 */
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent.Commands
{
    public class SpreadsheetFontSizeChangedCommand : GridChangeCellsCommand
    {
        private GridModel control;
        GridRangeInfo gridRange;
        GridStyleInfo[] gridCellsInfo;
        public SpreadsheetFontSizeChangedCommand(GridModel table, GridRangeInfo range,
                                      GridStyleInfo[] cellsInfo, StyleModifyType type)
            : base(table, range, cellsInfo, type)
        {
            this.control = table;
            this.gridRange = range;
            this.gridCellsInfo = cellsInfo;
        }

        public override void Execute()
        {
            control.CommandStack.BeginTrans("Fontsize changed");

            GridStyleInfo[] infos = control.GetCellsInfo(gridRange);

            SpreadsheetFontSizeChangedCommand command = new SpreadsheetFontSizeChangedCommand(control, gridRange, infos, LantaDex.ReportComponent.Commands.StyleModifyType.Copy);
            //bandled with current excute function.when undo and redo execute this action,can change the cell to old style
            control.CommandStack.Push(command);

            for (int r = this.gridRange.Top; r <= this.gridRange.Bottom; r++)
            {
                for (int c = this.gridRange.Left; c <= this.gridRange.Right; c++)
                {
                    // The style array is row-major over the range. For a range that starts at row
                    // 2, column 3 and is 4 wide, cell (3,5) reads index 1*4+2 = 6.
                    int index = (r - this.gridRange.Top) * this.gridRange.Width + (c - this.gridRange.Left);
                    GridStyleInfo style = gridCellsInfo[index];
                    GridRangeInfo info =  GridRangeInfo.Cell(r, c);
                    this.control[r, c].Font.FontSize = style.Font.FontSize;
                    // Suspending undo keeps the fit and the minimum-size changes from being
                    // recorded as separate undo steps; recording is switched back on after each
                    // cell.
                    control.CommandStack.SuspendUndo = true;
                    control.ResizeRowsToFit(info, GridResizeToFitOptions.None);
                    for (var i = info.Top; i <= info.Bottom; i++)
                    {
                        // Heights below 20 are raised to 20 after the fit; larger heights stay as
                        // the fit set them.
                        if (control.RowHeights[i] < 20)
                        {
                            ((IEditableLineSizeHost) control.RowHeights)[i] = 20;
                        }
                    }
                    for (var i = info.Left; i <= info.Right; i++)
                    {
                        // Likewise, widths below 65 are raised to 65 and wider columns are left
                        // alone.
                        if (control.ColumnWidths[i] < 65)
                        {
                            ((IEditableLineSizeHost) control.ColumnWidths)[i] = 65;
                        }
                    }
                    control.CommandStack.SuspendUndo = false;
                }
            }
            control.CommandStack.CommitTrans();
            control.InvalidateCell(gridRange);
        }
    }
}
