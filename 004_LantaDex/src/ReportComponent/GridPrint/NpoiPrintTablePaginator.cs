using System.Windows;
using System.Windows.Documents;

namespace LantaDex.ReportComponent.GridPrint
{
    /// <summary>
    ///  打印分页器。
    /// </summary>
    public class NpoiPrintTablePaginator : DocumentPaginator
    {
        /// <summary>
        /// Gets the printDocument page size.
        /// </summary>
        /// <value></value>
        /// <returns>A <see cref="T:System.Windows.Size"/> indicating the size of the pages shown by this <see cref="T:System.Windows.Documents.DocumentPaginator"/>.</returns>
        private Size pageSize;
        /// <summary>
        /// Must be set before printing; while it is empty, PageCount is 0.
        /// </summary>
        public override Size PageSize
        {
            get
            {
                return pageSize;
            }
            set
            {
                pageSize = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NpoiPrintTablePaginator"/> class.
        /// </summary>
        /// <param name="printPaginator">The print paginator.</param>
        public NpoiPrintTablePaginator(IGridPrintPaginator printPaginator)
        {
            PrintPaginator = printPaginator;
        }

        /// <summary>
        /// Gets the print paginator.
        /// </summary>
        /// <value>The print paginator.</value>
        public IGridPrintPaginator PrintPaginator
        {
            get;
            private set;
        }

        /// <summary>
        /// When overridden in a derived class, returns the document page for the specified page number.
        /// </summary>
        /// <param name="pageNumber">The zero-based page number of the document page that is needed.</param>
        /// <returns>
        /// The <see cref="T:System.Windows.Documents.DocumentPage"/> for the specified <paramref name="pageNumber"/>.
        /// </returns>
        public override DocumentPage GetPage(int pageNumber)
        {
            // pageNumber is zero-based, matching the keys stored by the page count. UpdateLayout
            // makes DesiredSize current, and that size becomes the content box.
            FrameworkElement visual = PrintPaginator.GetPrintVisualAt(pageNumber, PageSize);
            if (visual != null)
            {
                visual.UpdateLayout();
                return new DocumentPage(visual,
                                        PageSize,
                                        Rect.Empty,
                                        new Rect(0, 0, visual.DesiredSize.Width, visual.DesiredSize.Height));
            }
            else
            {
                // A page with no stored layout, or one that failed to draw, comes back as DocumentPage.Missing.
                return DocumentPage.Missing;
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating the approximate number pages currently formatted.
        /// </summary>
        /// <value></value>
        /// <returns>A <see cref="T:System.Int32"/> indicating the number of pages formatted so far by the paginator.
        /// New pages will be generated until this value equals <see cref="P:System.Int32"/>.</returns>
        public override int PageCount
        {
            get
            {
                // Every read reruns the whole pagination, and IsPageCountValid reads this property
                // too.
                if (pageSize.IsEmpty)
                {
                    return 0;
                }
                return PrintPaginator.GetPrintTotalPageCount(pageSize);
            }
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether <see cref="P:System.Windows.Documents.DocumentPaginator.PageCount"/> is the total number of pages.
        /// </summary>
        /// <value></value>
        /// <returns>True if <see cref="P:System.Windows.Documents.DocumentPaginator.PageCount"/> is the total number of pages, otherwise False.</returns>
        public override bool IsPageCountValid
        {
            get
            {
                return PrintPaginator != null && this.PageCount > 0;
            }
        }

        /// <summary>
        /// Gets the source of the paginated document; always null.
        /// </summary>
        public override IDocumentPaginatorSource Source
        {
            get
            {
                return null;
            }
        }
    }
}
