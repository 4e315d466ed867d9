using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Delta.Windows.ControlCommon;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridPrint;

namespace LantaDex.ReportComponent
{
    /// <summary>
    /// The print preview: page size, orientation, margins, scaling and headers of a print, the
    /// paginator cutting the grid (or sheet) into pages, and printing.
    /// </summary>
    public class PrintPreviewViewModel : NotificationObject
    {
        private readonly IGridPrintPaginator printPaginator;
        private readonly DataSourceTypeDefine sourceType;
        private DocumentPaginator paginator;
        private PageMediaSize pageSize;
        private PageOrientation pageOrientation = PageOrientation.Portrait;
        private int shownPage;

        public PrintPreviewViewModel(IGridPrintPaginator printPaginator, DataSourceTypeDefine sourceType)
            : this(printPaginator, sourceType, PageMediaSizeName.ISOA4)
        {
        }

        public PrintPreviewViewModel(IGridPrintPaginator printPaginator, DataSourceTypeDefine sourceType, PageMediaSizeName? pageSizeName)
        {
            this.printPaginator = printPaginator;
            this.sourceType = sourceType;
            PageMediaSizes = new ObservableCollection<PageMediaSize>
            {
                new PageMediaSize(PageMediaSizeName.ISOA3, 1122.5, 1587.4),
                new PageMediaSize(PageMediaSizeName.ISOA4, 793.7, 1122.5),
                new PageMediaSize(PageMediaSizeName.ISOA5, 559.4, 793.7),
                new PageMediaSize(PageMediaSizeName.ISOB4, 944.9, 1334.2),
                new PageMediaSize(PageMediaSizeName.ISOB5Envelope, 665.1, 944.9),
                new PageMediaSize(PageMediaSizeName.NorthAmericaLetter, 816, 1056),
                new PageMediaSize(PageMediaSizeName.NorthAmericaLegal, 816, 1344)
            };
            pageSize = PageMediaSizes.FirstOrDefault(s => s.PageMediaSizeName == pageSizeName) ?? PageMediaSizes[1];
            Header = new HeaderFooter();
            Footer = new HeaderFooter();
            FirstHeader = new HeaderFooter();
            FirstFooter = new HeaderFooter();
            LeftMargin = RightMargin = TopMargin = BottomMargin = 20.0;
            CurrentZoom = 100;
            IsShowResetRangeBtn = true;
            IsShowSaveTemplateBtn = true;
            // The runtime's callers give the paginator the sheet's centring; the preview keeps it.
            NpoiPaginator npoi = printPaginator as NpoiPaginator;
            if (npoi != null)
            {
                IsHorizontalCenter = npoi.IsHorizontalCenter;
                IsVerticalCenter = npoi.IsVerticalCenter;
            }
        }

        /// <summary>Raised when the paginator is being built.</summary>
        public event EventHandler PageLoading;

        /// <summary>Raised with the page to show.</summary>
        internal event EventHandler<PageChangedEventArgs> PageChanged;

        /// <summary>Closes the preview window.</summary>
        public Action Close { get; set; }

        /// <summary>The page sizes offered.</summary>
        public ObservableCollection<PageMediaSize> PageMediaSizes { get; private set; }

        /// <summary>The page size chosen.</summary>
        public PageMediaSize PageSize
        {
            get { return pageSize; }
            set
            {
                pageSize = value;
                RaisePropertyChanged("PageSize");
            }
        }

        public PageOrientation PageOrientation
        {
            get { return pageOrientation; }
            set
            {
                pageOrientation = value;
                RaisePropertyChanged("PageOrientation");
            }
        }

        /// <summary>Margins in pixels.</summary>
        public double LeftMargin { get; set; }

        public double RightMargin { get; set; }

        public double TopMargin { get; set; }

        public double BottomMargin { get; set; }

        public HeaderFooter Header { get; set; }

        public HeaderFooter Footer { get; set; }

        public HeaderFooter FirstHeader { get; set; }

        public HeaderFooter FirstFooter { get; set; }

        /// <summary>True gives the first page its own header and footer.</summary>
        public bool FirstIsDifferent { get; set; }

        /// <summary>True prints the grid lines.</summary>
        public bool IsShowBorder { get; set; }

        /// <summary>True fits the print into PageWidth by PageHeight pages.</summary>
        public bool ScaleCheck { get; set; }

        /// <summary>Pages across when fitting.</summary>
        public short PageWidth { get; set; }

        /// <summary>Pages down when fitting.</summary>
        public short PageHeight { get; set; }

        /// <summary>The scale in percent.</summary>
        public short CurrentZoom { get; set; }

        public bool IsHorizontalCenter { get; set; }

        public bool IsVerticalCenter { get; set; }

        /// <summary>True offers resetting the print range.</summary>
        public bool IsShowResetRangeBtn { get; set; }

        /// <summary>True offers saving the settings into the template.</summary>
        public bool IsShowSaveTemplateBtn { get; set; }

        /// <summary>The size of a page in pixels, turned for landscape.</summary>
        public Size PrintSize
        {
            get
            {
                double width = pageSize != null && pageSize.Width.HasValue ? pageSize.Width.Value : 793.7;
                double height = pageSize != null && pageSize.Height.HasValue ? pageSize.Height.Value : 1122.5;
                return pageOrientation == PageOrientation.Landscape ? new Size(height, width) : new Size(width, height);
            }
        }

        /// <summary>
        /// Builds the paginator with the settings and shows the first page.
        /// </summary>
        public void LoadPaginator()
        {
            EventHandler loading = PageLoading;
            if (loading != null)
            {
                loading(this, EventArgs.Empty);
            }
            ApplySettings();
            paginator = PaginatorFactory.GetDocumentPaginator(printPaginator, sourceType);
            paginator.PageSize = PrintSize;
            if (paginator.PageCount > 0)
            {
                ShowPage(0);
            }
        }

        /// <summary>
        /// Shows a page of the preview.
        /// </summary>
        public void ShowPage(int pageNumber)
        {
            if (paginator == null)
            {
                return;
            }
            shownPage = pageNumber;
            DocumentPage page = paginator.GetPage(pageNumber);
            EventHandler<PageChangedEventArgs> handler = PageChanged;
            if (page != DocumentPage.Missing && handler != null)
            {
                handler(this, new PageChangedEventArgs(page));
            }
        }

        /// <summary>
        /// Prints every page on the default printer.
        /// </summary>
        public void Print()
        {
            if (paginator == null)
            {
                ApplySettings();
                paginator = PaginatorFactory.GetDocumentPaginator(printPaginator, sourceType);
                paginator.PageSize = PrintSize;
            }
            PrintDialog dialog = new PrintDialog();
            dialog.PrintTicket.PageOrientation = pageOrientation;
            if (pageSize != null)
            {
                dialog.PrintTicket.PageMediaSize = pageSize;
            }
            dialog.PrintDocument(paginator, "Report");
        }

        /// <summary>
        /// Prints after asking for the printer: every page, or the pages fromPage to toPage
        /// (1-based, toPage at most the last page) when fromPage is given. The pages are made again
        /// with the settings as they are now, and the printer gets their orientation and paper.
        /// </summary>
        public void PrintAll(int fromPage = 0, int toPage = 0)
        {
            PrintDialogWithPageRange dialog = new PrintDialogWithPageRange();
            if (dialog.ShowDialog() == true)
            {
                LoadPaginator();
                dialog.PrintTicket.PageOrientation = pageOrientation;
                if (pageSize != null)
                {
                    dialog.PrintTicket.PageMediaSize = pageSize;
                }
                if (fromPage > 0)
                {
                    dialog.PageRangeSelection = PageRangeSelection.UserPages;
                    dialog.PageRange = new PageRange(fromPage, Math.Min(toPage, paginator.PageCount));
                }
                dialog.PrintDocument(paginator, "Report");
            }
        }

        /// <summary>
        /// Prints the page shown after asking for the printer.
        /// </summary>
        public void PrintCurrent()
        {
            PrintAll(shownPage + 1, shownPage + 1);
        }

        /// <summary>
        /// Hands the settings to the paginator before it makes the pages: the NPOI paginator takes
        /// the paper size and centring (the rest it reads from its sheet), the grid takes them all.
        /// </summary>
        private void ApplySettings()
        {
            NpoiPaginator npoi = printPaginator as NpoiPaginator;
            if (npoi != null)
            {
                npoi.SetPrintPageSize(PrintSize);
                npoi.IsHorizontalCenter = IsHorizontalCenter;
                npoi.IsVerticalCenter = IsVerticalCenter;
                npoi.FirstPageIsDifferent = FirstIsDifferent;
            }
            GridControlBase grid = printPaginator as GridControlBase;
            if (grid != null)
            {
                grid.PrintPageMargin = new Thickness(LeftMargin, TopMargin, RightMargin, BottomMargin);
                grid.Header = new HeaderWrapper { HeaderLeft = Header.Left, HeaderCenter = Header.Center, HeaderRight = Header.Right };
                grid.Footer = new FooterWrapper { FooterLeft = Footer.Left, FooterCenter = Footer.Center, FooterRight = Footer.Right };
                grid.FirstHeader = new HeaderWrapper { HeaderLeft = FirstHeader.Left, HeaderCenter = FirstHeader.Center, HeaderRight = FirstHeader.Right };
                grid.FirstFooter = new FooterWrapper { FooterLeft = FirstFooter.Left, FooterCenter = FirstFooter.Center, FooterRight = FirstFooter.Right };
                grid.FirstPageIsDifferent = FirstIsDifferent;
                grid.IsShowBorder = IsShowBorder;
                grid.ScaleFactor = CurrentZoom;
                grid.FitWidth = ScaleCheck ? PageWidth : 0;
                grid.FitHeight = ScaleCheck ? PageHeight : 0;
                grid.IsHorizontalCenter = IsHorizontalCenter;
                grid.IsVerticalCenter = IsVerticalCenter;
            }
        }
    }
}
