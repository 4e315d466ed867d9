using System;

namespace DIAView.Common.Excel.Configuration
{
    /// <summary>
    /// Where the table of a row type stands in its sheet, and whether imported cells are checked.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ExcelSheetFormatAttribute : Attribute
    {
        /// <summary>
        /// When true, a row with a cell that can't be converted to its property is skipped on import.
        /// </summary>
        public bool SupportDataCheck { get; set; }

        /// <summary>
        /// The row of the headers; the data follows it.
        /// </summary>
        public int DataStartRow { get; set; }

        /// <summary>
        /// The column of the first header.
        /// </summary>
        public int DataStartColumun { get; set; }
    }
}
