/*
 * Keeps a list of source items with its column formatters and passes both to the XlsIo exporter,
 * which writes them to a workbook file.
 */
using System.Collections.Generic;
using LantaDex.ReportComponent.Views;

namespace LantaDex.ReportComponent
{
    public class ShreadSheetMainFuncs<TSource>
    {
        public ShreadSheetMainFuncs(IList<TSource> datasource, IList<DataFormatter<TSource>> formatlist)
        {
            DataSource = datasource;
            FormatterList = formatlist;
        }

        protected IList<TSource> DataSource
        {
            get;
            set;
        }

        protected IList<DataFormatter<TSource>> FormatterList
        {
            get;
            set;
        }

        public void ExportDirectDataTableForOthers(string fileName, LantaDex.ReportComponent.XlsIo.ExcelVersion version, DateTimeFormatModel dataFormat)
        {
            // Each call builds a new exporter for the requested Excel version; the data,
            // formatters, file name and date format are passed through unchanged.
            XlsIo.ExportExcelCommon<TSource> export = new XlsIo.ExportExcelCommon<TSource>(version);
            export.ExportToXls(DataSource, FormatterList, fileName, dataFormat);
        }
    }
}
