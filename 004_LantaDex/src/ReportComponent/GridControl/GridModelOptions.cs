using LantaDex.ReportComponent.GridFormulas;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// What the Enter key does in a grid.
    /// </summary>
    public enum EnterKeyBehaviour
    {
        /// <summary>Moves to the cell below.</summary>
        MoveDown,
        /// <summary>Ends editing and stays, as a mouse down would.</summary>
        MouseDown,
        /// <summary>Does nothing.</summary>
        None
    }

    /// <summary>
    /// Behaviour options of a grid model.
    /// </summary>
    public class GridModelOptions
    {
        public GridModelOptions()
        {
            EnterKeyBehaviour = EnterKeyBehaviour.MoveDown;
            ActivateCurrentCellBehavior = GridCellActivateAction.DblClickOnCell;
            FormulaDisplayBehavior = GridShowFormulaBehavior.WhenCurrent;
            AllowSelection = GridSelectionFlags.Any;
            ListBoxSelectionMode = GridSelectionMode.None;
        }

        /// <summary>Draws the selection with an Excel-like frame.</summary>
        public bool ExcelLikeSelectionFrame { get; set; }

        /// <summary>Selects cells as Excel does.</summary>
        public bool ExcelLikeSelection { get; set; }

        /// <summary>Draws the current cell as Excel does.</summary>
        public bool ExcelLikeCurrentCell { get; set; }

        /// <summary>Freezes panes as Excel does.</summary>
        public bool ExcelLikeFreezePane { get; set; }

        /// <summary>Resizes rows and columns by dragging the header lines.</summary>
        public bool AllowExcelLikeResizing { get; set; }

        /// <summary>What the Enter key does.</summary>
        public EnterKeyBehaviour EnterKeyBehaviour { get; set; }

        /// <summary>How a cell starts editing.</summary>
        public GridCellActivateAction ActivateCurrentCellBehavior { get; set; }

        /// <summary>When a formula cell shows its formula rather than its result.</summary>
        public GridShowFormulaBehavior FormulaDisplayBehavior { get; set; }

        /// <summary>What may be selected.</summary>
        public GridSelectionFlags AllowSelection { get; set; }

        /// <summary>List-box like selection of whole rows.</summary>
        public GridSelectionMode ListBoxSelectionMode { get; set; }

        /// <summary>How the columns are sized (None: as set).</summary>
        public GridControlLengthUnitType ColumnSizer { get; set; }
    }
}
