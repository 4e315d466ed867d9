using LantaDex.ReportComponent.ExcelExtension;

namespace LantaDex.ReportComponent.ExcelFormat
{
    /// <summary>
    /// Base for top-level formatters; ones that need a data record derive from EmbeddedFormatter
    /// instead.
    /// </summary>
    public abstract class ElementFormatter
    {
        /// <summary>
        /// Format excel file
        /// </summary>
        /// <param name="sheetAdapter"><see cref="SheetAdapter"/>sheet adapter from excel file</param>
        public abstract void Format(SheetAdapter sheetAdapter);
    }
}
