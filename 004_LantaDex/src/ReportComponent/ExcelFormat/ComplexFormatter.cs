/*
 * Abstract base for formatters that apply a list of embedded formatters over a sequence of source
 * items; Format itself is left to derived classes.
 */
using LantaDex.ReportComponent.ExcelExtension;
using System.Collections.Generic;

namespace LantaDex.ReportComponent.ExcelFormat
{
    public abstract class ComplexFormatter<TSource> : ElementFormatter
    {
        internal IList<EmbeddedFormatter<TSource>> FormatterList { get; set; }
        internal IList<TSource> DataSource { get; set; }

        protected ComplexFormatter(IEnumerable<TSource> dataSource, IEnumerable<EmbeddedFormatter<TSource>> formatters)
        {
            // Both sequences are copied into new lists, so each is enumerated once and later
            // changes to the passed collections are not seen.
            DataSource = new List<TSource>(dataSource);
            FormatterList = new List<EmbeddedFormatter<TSource>>(formatters);
        }
    }
}
