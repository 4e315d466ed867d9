using LantaDex.ReportComponent.ExcelExtension;
using NPOI.SS.UserModel;

namespace LantaDex.ReportComponent.ExcelFormat
{
    /// <summary>
    /// Excel embedded formatter, used in Complex
    /// </summary>
    public abstract class EmbeddedFormatter<TSource>
    {
        /// <summary>
        /// Format Excel file
        /// </summary>
        /// <param name="sheetAdapter">Excel adapter</param>
        /// <param name="dataSource">Data Source</param>
        public abstract void Format(SheetAdapter sheetAdapter, TSource dataSource);
        /// <summary>
        /// Copied cell style in the configuration file
        /// </summary>
        public ICell CopyCell { get; set; }
    }
}
