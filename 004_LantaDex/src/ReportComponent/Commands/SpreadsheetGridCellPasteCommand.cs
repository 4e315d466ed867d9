/*
 * Copies cell values from a style array into a range as one undoable transaction. It first pushes
 * a twin command built from the range's current styles, so that undo can restore the earlier
 * values. Only CellValue is written; the other style parts of the source are not applied.
 */
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent.Commands
{
    public class SpreadsheetGridCellPasteCommand : GridChangeCellsCommand
    {
        private GridModel control;
        GridRangeInfo gridRange;
        GridStyleInfo[] gridCellsInfo;
        public SpreadsheetGridCellPasteCommand(GridModel table, GridRangeInfo range,
                                      GridStyleInfo[] cellsInfo, StyleModifyType modifyType)
            : base(table, range, cellsInfo, modifyType)
        {
            this.control = table;
            this.gridRange = range;
            this.gridCellsInfo = cellsInfo;
        }

        public override void Execute()
        {             
            control.CommandStack.BeginTrans("Copy Content");

            GridStyleInfo[] infos = control.GetCellsInfo(gridRange);

            SpreadsheetGridCellPasteCommand command = new SpreadsheetGridCellPasteCommand(control, gridRange, infos, LantaDex.ReportComponent.Commands.StyleModifyType.Copy);
            //bandled with current excute function.when undo and redo execute this action,can change the cell to old style
            control.CommandStack.Push(command);

            for (int r = this.gridRange.Top; r <= this.gridRange.Bottom; r++)
            {
                for (int c = this.gridRange.Left; c <= this.gridRange.Right; c++)
                {
                    // The index is row-major from the range's top-left, so in a range 2 wide
                    // starting at (5,1), cell (6,2) maps to index 1*2+1 = 3.
                    int index = (r - this.gridRange.Top) * this.gridRange.Width + (c - this.gridRange.Left);
                    GridStyleInfo style = gridCellsInfo[index];
                    this.control[r, c].CellValue = style.CellValue;
                }
            }
            // The transaction is committed before the range is repainted.
            control.CommandStack.CommitTrans();
            control.InvalidateCell(gridRange);
        }
    }
}
