using System;
using System.Collections.Generic;
using LantaDex.ReportComponent.GridFormulas;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// A formula that decides a cell's look, anchored at the cell it was written for.
    /// </summary>
    [Serializable]
    public class GridConditionalFormat
    {
        public GridConditionalFormat()
        {
            Cell = RowColumnIndex.Empty;
        }

        /// <summary>The cell the formula was written for; Empty for none.</summary>
        public RowColumnIndex Cell { get; set; }

        /// <summary>The formula as written.</summary>
        public string Formula { get; set; }

        /// <summary>The parsed formula and its last result.</summary>
        public GridFormulaTag FormulaTag { get; set; }
    }

    /// <summary>
    /// The conditional formats of a cell.
    /// </summary>
    [Serializable]
    public class GridConditionalFormatCollection : List<GridConditionalFormat>
    {
    }
}
