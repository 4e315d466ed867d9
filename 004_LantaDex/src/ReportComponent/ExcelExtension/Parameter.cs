using System.Collections.Generic;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.ExcelExtension
{
    /// <summary>
    /// Where a formatter writes: a 0-based row and column of the template sheet.
    /// </summary>
    public class Parameter
    {
        /// <summary>Row of the template, 0-based.</summary>
        public int RowIndex { get; set; }

        /// <summary>Column, 0-based.</summary>
        public int ColumnIndex { get; set; }
    }

    /// <summary>
    /// Patterns a written value is tested against, each with the style a match gives the cell
    /// (the two lists run in parallel).
    /// </summary>
    public class RegexParameter
    {
        /// <summary>The patterns.</summary>
        public List<string> RegexStrs { get; set; }

        /// <summary>The style of each pattern.</summary>
        public List<ICellStyle> CellStyles { get; set; }
    }
}
