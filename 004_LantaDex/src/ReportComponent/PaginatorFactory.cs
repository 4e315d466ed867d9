/*
 * Picks a DocumentPaginator by data source kind, wrapping the same IGridPrintPaginator in the
 * matching paginator class.
 */
using LantaDex.ReportComponent.GridPrint;
using System.Windows.Documents;

namespace LantaDex.ReportComponent
{
    static class PaginatorFactory
    {
        public static DocumentPaginator GetDocumentPaginator(IGridPrintPaginator grid, DataSourceTypeDefine type)
        {
            switch(type)
            {
                case DataSourceTypeDefine.Control:
                    return new GridPrintTablePaginator(grid);
                case DataSourceTypeDefine.Npoi:
                    return new NpoiPrintTablePaginator(grid);
                // Any kind other than Npoi, including unlisted enum values, falls back to the grid
                // paginator, so a paginator is always returned.
                default: 
                    return new GridPrintTablePaginator(grid);
            }
        }
    }
}
