/*
 * Nested formatter that acts as an embedded formatter for an outer item. It holds a delegate that
 * yields inner items from that outer item, plus formatters for those inner items.
 */
using LantaDex.ReportComponent.ExcelExtension;
using System;
using System.Collections.Generic;

namespace LantaDex.ReportComponent.ExcelFormat
{
    public abstract class ComplexFormatter<TThisSource, TSource> : EmbeddedFormatter<TSource>
    {

        protected IList<EmbeddedFormatter<TThisSource>> FormatterList { get; set; }

        protected Func<TSource, IEnumerable<TThisSource>> DgSetThisDataSource { get; set; }
        protected ComplexFormatter(Func<TSource, IEnumerable<TThisSource>> dgSetThisDataSource, IEnumerable<EmbeddedFormatter<TThisSource>> formatters)
        {
            // The delegate is only stored here; derived classes decide when to call it.
            DgSetThisDataSource = dgSetThisDataSource;
            FormatterList = new List<EmbeddedFormatter<TThisSource>>(formatters);
        }
    }
}
