using System;

namespace DIAView.Common.Excel.Configuration
{
    /// <summary>
    /// Puts a property in a column of the exported sheet: its header text and its column order.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExcelCellFormatAttribute : Attribute
    {
        /// <summary>
        /// The header text of the column.
        /// </summary>
        public string HeadName { get; set; }

        /// <summary>
        /// The column index (0 is the first data column).
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// On import, properties with a lower read order are set first (unset: 0), then by column order.
        /// </summary>
        public int ReadOrder { get; set; }
    }
}
