using System.Windows;

namespace LantaDex.ReportComponent.GridPrint
{
    /// <summary>
    /// Cuts a grid into printed pages.
    /// </summary>
    public interface IGridPrintPaginator
    {
        /// <summary>Number of pages of the given size; must be called before the pages are read.</summary>
        int GetPrintTotalPageCount(Size printSize);

        /// <summary>The visual of a page.</summary>
        FrameworkElement GetPrintVisualAt(int pageNumber, Size PageSize);
    }
}
