/*
 * Adapts an IGridPrintPaginator to WPF's DocumentPaginator so a grid can be printed: page count
 * and per-page visuals are requested from it using the stored page size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace LantaDex.ReportComponent.GridPrint
{
    public class GridPrintTablePaginator : DocumentPaginator
    {
        #region 变量
        PrintDialog printDialog;
        Size pageSize;
        #endregion

        #region 构造
        public GridPrintTablePaginator(IGridPrintPaginator printPaginator)
        {
            PrintPaginator = printPaginator;
        }

        public GridPrintTablePaginator(Size pageSize, IGridPrintPaginator printPaginator, PrintDialog printDialog)
        {
            PrintPaginator = printPaginator;
            this.pageSize = pageSize;
            this.printDialog = printDialog;
        }
        #endregion

        #region
        public override DocumentPage GetPage(int pageNumber)
        {
            FrameworkElement element = PrintPaginator.GetPrintVisualAt(pageNumber,PageSize);

            if (element != null)
            {
                // Refreshes DesiredSize, which sets the content box placed at the page origin; the
                // bleed box is left empty.
                element.UpdateLayout();
                return new DocumentPage(element, PageSize, Rect.Empty, new Rect(0, 0, element.DesiredSize.Width, element.DesiredSize.Height));
            }
            else
            {
                // DocumentPage.Missing means the grid returned no visual for this page number.
                return DocumentPage.Missing;
            }            
        }

        public override bool IsPageCountValid
        {
            // Reads PageCount, so each check asks the grid paginator again.
            get { return PrintPaginator != null && PageCount > 0; }
        }

        public override int PageCount
        {
            get 
            {
                // Size.IsEmpty is true only for Size.Empty, not for a 0 by 0 size, so a paginator
                // built with the one-argument constructor still asks the grid for a page count at
                // size 0 by 0.
                if(this.pageSize.IsEmpty)
                {
                    return 0;
                }

                return PrintPaginator.GetPrintTotalPageCount(pageSize); 
            }
        }

        public override Size PageSize
        {
            get
            {
                return this.pageSize;
            }
            set
            {
                this.pageSize = value;
            }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return null; }
        }

        public IGridPrintPaginator PrintPaginator { get; private set; }
        #endregion
    }
}
