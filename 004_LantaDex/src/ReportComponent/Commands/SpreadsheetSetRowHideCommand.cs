/*
 * Hides or shows a span of rows as an undoable step. It pushes the inverse command for the same
 * rows onto the command stack, then changes the row visibility while undo recording is suspended,
 * and finally repaints those rows.
 */
using System.Linq;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent.Commands
{
    public class SpreadsheetSetRowHideCommand : GridModelSetRowHideCommand
    {
        int from;
        int to;
        bool shouldHide;
        GridModel spreadsheetGridModel;
        public SpreadsheetSetRowHideCommand(GridModel model, int first, int last, bool hide)
            : base(model, first, last, hide)
        {
            this.spreadsheetGridModel = model;
            this.from = first;
            this.to = last;
            this.shouldHide = hide;
        }

        public override void Execute()
        {
            // The pushed command carries the opposite flag, so hiding rows 5 to 7 records a
            // command that shows rows 5 to 7.
            if (shouldHide)
            {
                SpreadsheetSetRowHideCommand command = new SpreadsheetSetRowHideCommand(spreadsheetGridModel, from, to, false);
                this.spreadsheetGridModel.CommandStack.Push(command);
            }
            else
            {
                SpreadsheetSetRowHideCommand command = new SpreadsheetSetRowHideCommand(spreadsheetGridModel, from, to, true);
                this.spreadsheetGridModel.CommandStack.Push(command);
            }

            this.spreadsheetGridModel.CommandStack.SuspendUndo = true;

            this.spreadsheetGridModel.RowHeights.SetHidden(from, to, shouldHide);

            this.spreadsheetGridModel.CommandStack.SuspendUndo = false;

            // The repaint is limited to the rows that changed.
            this.spreadsheetGridModel.InvalidateCell(GridRangeInfo.Rows(from, to));
        }
    }
}
