/*
 * Sets the active grid's frozen row and column counts from a freeze mode named in a ribbon
 * parameter, using the current cell as the reference point. Undo recording is suspended while the
 * counts change. CancelFreeze sets both counts to 1, and the top-row and first-column modes raise
 * one of them to 2.
 */
using NPOI.SS.UserModel;
using System;
using LantaDex.ReportComponent.Helper;

namespace LantaDex.ReportComponent.Commands
{
    public class FreezePaneCommand : CommandBase<DiaViewMainControl>
	{
		public FreezePaneCommand(DiaViewMainControl excelEditorControl) : base(excelEditorControl)
		{
		}

		protected override void ExecuteCommand(object strparameter)
		{
            if (strparameter == null)
                return;
            var wrapPara = strparameter as WrapRibbonParameter;

            // StrName must match a Freeze member name. Enum.Parse is case-sensitive here, and an
            // unknown name throws ArgumentException.
            Freeze freeze = (Freeze)Enum.Parse(typeof(Freeze), wrapPara.StrName);
            // Suspending undo keeps these count changes off the undo stack. It is turned back on
            // only after base.ExecuteCommand has run.
            this.AssociatedControl.ActiveGrid.Model.CommandStack.SuspendUndo = true;
            var curCell = this.AssociatedControl.ActiveGrid.CurrentCell;

            // Without a current cell, no mode is applied, yet the grid is still redrawn and the
            // document is flagged as changed.
            if (curCell != null && curCell.HasCurrentCell)
            {
                var rowIdx = curCell.RowIndex;
                var columnIdx = curCell.ColumnIndex;
                switch (freeze)
                {
                    // Uses the current cell's indexes directly. A current cell at row 4, column 3
                    // gives FrozenRows 4 and FrozenColumns 3.
                    case Freeze.FreezePanes:
                        this.AssociatedControl.ActiveGrid.Model.FrozenRows = rowIdx;
                        this.AssociatedControl.ActiveGrid.Model.FrozenColumns = columnIdx;

                        break;
                    case Freeze.FreezeTopRow:
                        this.AssociatedControl.ActiveGrid.Model.FrozenRows = 2;
                        this.AssociatedControl.ActiveGrid.Model.FrozenColumns = 1;

                        break;
                    case Freeze.FreezeFirstColumn:
                        this.AssociatedControl.ActiveGrid.Model.FrozenRows = 1;
                        this.AssociatedControl.ActiveGrid.Model.FrozenColumns = 2;



                        break;
                    case Freeze.CancelFreeze:
                        this.AssociatedControl.ActiveGrid.Model.FrozenRows = 1;
                        this.AssociatedControl.ActiveGrid.Model.FrozenColumns = 1;
                        break;
                }
            }
            this.AssociatedControl.ActiveGrid.Model.InvalidateVisual(true);
			base.ExecuteCommand(strparameter);

			this.AssociatedControl.ActiveGrid.Model.CommandStack.SuspendUndo = false;
            this.AssociatedControl.IsChange = true;
        }
	}
}
