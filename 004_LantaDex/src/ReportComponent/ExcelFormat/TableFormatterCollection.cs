using System.Collections.Generic;
using LantaDex.ReportComponent.ExcelExtension;

namespace LantaDex.ReportComponent.ExcelFormat
{
    /// <summary>
    /// The tables of one sheet, written in one pass: each in turn, through one sheet adapter, so
    /// that rows one table inserts move the template rows of the tables below it.
    /// </summary>
    public class TableFormatterCollection<TSource> : ElementFormatter
    {
        private readonly List<ComplexFormatter<TSource>> _formatters;

        public TableFormatterCollection(IEnumerable<ComplexFormatter<TSource>> formatters)
        {
            _formatters = new List<ComplexFormatter<TSource>>(formatters);
        }

        public override void Format(SheetAdapter sheetAdapter)
        {
            foreach (ComplexFormatter<TSource> formatter in _formatters)
            {
                formatter.Format(sheetAdapter);
            }
        }
    }
}
