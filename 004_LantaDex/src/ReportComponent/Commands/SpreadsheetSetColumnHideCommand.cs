/*
 * Hides or shows a span of columns as an undoable step. It first pushes the opposite command, with
 * the same span and the inverted flag, onto the model's command stack. It then changes the column
 * visibility with undo recording suspended, so the change is not recorded as a step of its own.
 * Finally it repaints the affected columns.
 */
using System.Linq;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Interfaces;

namespace LantaDex.ReportComponent.Commands
{
    public class SpreadsheetSetColumnHideCommand : GridModelSetColumnHideCommand
    {
        int from;
        int to;
        bool shouldHide;
        GridModel spreadsheetGridModel;
        public SpreadsheetSetColumnHideCommand(GridModel model, int first, int last, bool hide)
            : base(model, first, last, hide)
        {
            this.spreadsheetGridModel = model;
            this.from = first;
            this.to = last;
            this.shouldHide = hide;
        }

        public override void Execute()
        {
            // Hiding columns 2 to 4 pushes a command that shows columns 2 to 4, and showing them
            // pushes one that hides them.
            if (shouldHide)
            {
                SpreadsheetSetColumnHideCommand command = new SpreadsheetSetColumnHideCommand(spreadsheetGridModel, from, to, false);
                this.spreadsheetGridModel.CommandStack.Push(command);
            }
            else
            {
                SpreadsheetSetColumnHideCommand command = new SpreadsheetSetColumnHideCommand(spreadsheetGridModel, from, to, true);
                this.spreadsheetGridModel.CommandStack.Push(command);
            }

            this.spreadsheetGridModel.CommandStack.SuspendUndo = true;

            this.spreadsheetGridModel.ColumnWidths.SetHidden(from, to, shouldHide);

            this.spreadsheetGridModel.CommandStack.SuspendUndo = false;

            // Only the columns from and to are invalidated, not the whole grid.
            this.spreadsheetGridModel.InvalidateCell(GridRangeInfo.Cols(from, to));
        }
    }
}
