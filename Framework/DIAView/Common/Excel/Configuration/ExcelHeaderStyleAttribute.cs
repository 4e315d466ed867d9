using System;

namespace DIAView.Common.Excel.Configuration
{
    /// <summary>
    /// The look of a property's column in the exported sheet.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExcelHeaderStyleAttribute : Attribute
    {
        /// <summary>
        /// The column is written but hidden.
        /// </summary>
        public bool IsHidden { get; set; }

        /// <summary>
        /// The column width in characters (0: the default width).
        /// </summary>
        public int ColumnWidth { get; set; }
    }
}
