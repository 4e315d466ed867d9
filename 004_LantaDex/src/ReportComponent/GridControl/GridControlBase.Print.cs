using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridPrint;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// Printing: the print range (the whole sheet when none is set) is cut into pages, down the
    /// rows first, then across the columns, inside the page margins and at the print scale.
    /// </summary>
    public partial class GridControlBase : IGridPrintPaginator
    {
        private readonly List<GridRangeInfo> printPages = new List<GridRangeInfo>();
        private double printScale = 1;

        /// <summary>
        /// Cuts the print range into pages of the given paper size and returns their number. The
        /// header and footer take the top and bottom margins; the cells are scaled by ScaleFactor,
        /// or to fit FitWidth pages across and FitHeight pages down when either is set.
        /// </summary>
        public int GetPrintTotalPageCount(Size printSize)
        {
            printPages.Clear();
            GridRangeInfo range = PrintRange ?? GridRangeInfo.Cells(1, 1, Model.RowCount - 1, Model.ColumnCount - 1);
            PrintHeaderHeight = PrintPageMargin.Top;
            PrintFooterHeight = PrintPageMargin.Bottom;
            double width = Math.Max(1, printSize.Width - PrintPageMargin.Left - PrintPageMargin.Right);
            double height = Math.Max(1, printSize.Height - PrintHeaderHeight - PrintFooterHeight);
            printScale = ScaleFactor > 0 ? ScaleFactor * 0.01 : 1;
            if (FitWidth > 0 || FitHeight > 0)
            {
                // Fitting both ways takes the smaller scale, so the range fits both.
                double scaleW = FitWidth > 0 ? width * FitWidth / Math.Max(1, Model.ColumnWidths.GetTotal(range.Left, range.Right)) : double.MaxValue;
                double scaleH = FitHeight > 0 ? height * FitHeight / Math.Max(1, Model.RowHeights.GetTotal(range.Top, range.Bottom)) : double.MaxValue;
                printScale = Math.Min(scaleW, scaleH);
            }
            List<int[]> rowBands = CutLines(Model.RowHeights, range.Top, range.Bottom, height / printScale);
            List<int[]> columnBands = CutLines(Model.ColumnWidths, range.Left, range.Right, width / printScale);
            foreach (int[] columns in columnBands)
            {
                foreach (int[] rows in rowBands)
                {
                    printPages.Add(GridRangeInfo.Cells(rows[0], columns[0], rows[1], columns[1]));
                }
            }
            return printPages.Count;
        }

        /// <summary>
        /// The visual of a page (0-based) counted by GetPrintTotalPageCount.
        /// </summary>
        public FrameworkElement GetPrintVisualAt(int pageNumber, Size PageSize)
        {
            if (pageNumber < 0 || pageNumber >= printPages.Count)
            {
                return new FrameworkElement();
            }
            GridPrintPage page = new GridPrintPage(this, printPages[pageNumber], pageNumber) { Width = PageSize.Width, Height = PageSize.Height };
            // Laid out here, as it is printed without a parent.
            page.Measure(PageSize);
            page.Arrange(new Rect(PageSize));
            return page;
        }

        /// <summary>
        /// Bands of lines from first to last that each fit in extent (at least one line a band).
        /// </summary>
        private static List<int[]> CutLines(GridLineSizeCollection lines, int first, int last, double extent)
        {
            List<int[]> bands = new List<int[]>();
            int start = first;
            double used = 0;
            for (int i = first; i <= last; i++)
            {
                double size = lines.GetVisibleSize(i);
                if (i > start && used + size > extent)
                {
                    bands.Add(new[] { start, i - 1 });
                    start = i;
                    used = 0;
                }
                used += size;
            }
            if (last >= first)
            {
                bands.Add(new[] { start, last });
            }
            return bands;
        }

        /// <summary>
        /// One printed page: the header and footer in the top and bottom margins, and the cells of
        /// a range inside the margins (or centred), scaled by the print scale.
        /// </summary>
        private class GridPrintPage : FrameworkElement
        {
            private readonly GridControlBase grid;
            private readonly GridRangeInfo range;
            private readonly int pageNumber;

            public GridPrintPage(GridControlBase grid, GridRangeInfo range, int pageNumber)
            {
                this.grid = grid;
                this.range = range;
                this.pageNumber = pageNumber;
            }

            protected override void OnRender(DrawingContext dc)
            {
                GridModel model = grid.Model;
                double scale = grid.printScale;
                Thickness margin = grid.PrintPageMargin;
                double left = margin.Left;
                double top = grid.PrintHeaderHeight;
                // Centring puts half the paper the cells leave on each side.
                double width = model.ColumnWidths.GetTotal(range.Left, range.Right) * scale;
                double height = model.RowHeights.GetTotal(range.Top, range.Bottom) * scale;
                if (grid.IsHorizontalCenter && RenderSize.Width > width)
                {
                    left = (RenderSize.Width - width) / 2;
                }
                if (grid.IsVerticalCenter && RenderSize.Height > height)
                {
                    top = (RenderSize.Height - height) / 2;
                }

                bool first = pageNumber == 0 && grid.FirstPageIsDifferent;
                HeaderWrapper header = first ? grid.FirstHeader : grid.Header;
                FooterWrapper footer = first ? grid.FirstFooter : grid.Footer;
                double bandWidth = Math.Max(0, RenderSize.Width - margin.Left - margin.Right);
                if (header != null)
                {
                    DrawBand(dc, new Rect(margin.Left, 0, bandWidth, grid.PrintHeaderHeight), header.HeaderLeft, header.HeaderCenter, header.HeaderRight);
                }
                if (footer != null)
                {
                    DrawBand(dc, new Rect(margin.Left, Math.Max(0, RenderSize.Height - grid.PrintFooterHeight), bandWidth, grid.PrintFooterHeight), footer.FooterLeft, footer.FooterCenter, footer.FooterRight);
                }

                Pen gridPen = new Pen(Brushes.Black, 0.5);
                dc.PushTransform(new TranslateTransform(left, top));
                dc.PushTransform(new ScaleTransform(scale, scale));
                double y = 0;
                for (int r = range.Top; r <= range.Bottom; r++)
                {
                    double x = 0;
                    double h = model.RowHeights.GetVisibleSize(r);
                    for (int c = range.Left; c <= range.Right; c++)
                    {
                        double w = model.ColumnWidths.GetVisibleSize(c);
                        CoveredCellInfo covered = model.CoveredCells.GetCoveredCell(r, c);
                        Rect rect = new Rect(x, y, w, h);
                        bool draw = true;
                        if (covered != null)
                        {
                            // A merged block is drawn once, from its first cell on this page.
                            int firstRow = System.Math.Max(covered.Top, range.Top);
                            int firstColumn = System.Math.Max(covered.Left, range.Left);
                            draw = r == firstRow && c == firstColumn;
                            rect = new Rect(x, y,
                                model.ColumnWidths.GetTotal(c, System.Math.Min(covered.Right, range.Right)),
                                model.RowHeights.GetTotal(r, System.Math.Min(covered.Bottom, range.Bottom)));
                        }
                        if (draw && w > 0 && h > 0)
                        {
                            GridRenderStyleInfo style = grid.GetRenderStyleInfo(covered != null ? covered.Top : r, covered != null ? covered.Left : c);
                            GridCellPainter.DrawCell(dc, rect, style, style.GetText(style.CellValue));
                            if (grid.IsShowBorder)
                            {
                                dc.DrawRectangle(null, gridPen, rect);
                            }
                        }
                        x += w;
                    }
                    y += h;
                }
                dc.Pop();
                dc.Pop();
            }

            /// <summary>
            /// Draws a header or footer band: its left, centre and right texts on one line, with
            /// $[PageNum], $[PageCount], $[Date], $[Time] and $[UserName] filled in.
            /// </summary>
            private void DrawBand(DrawingContext dc, Rect band, params string[] texts)
            {
                TextAlignment[] alignments = { TextAlignment.Left, TextAlignment.Center, TextAlignment.Right };
                for (int i = 0; i < texts.Length; i++)
                {
                    if (string.IsNullOrEmpty(texts[i]) || band.Width <= 0)
                    {
                        continue;
                    }
                    string text = texts[i].Replace("$[PageNum]", (pageNumber + 1).ToString())
                        .Replace("$[PageCount]", grid.printPages.Count.ToString())
                        .Replace("$[Date]", DateTime.Now.ToShortDateString())
                        .Replace("$[Time]", DateTime.Now.ToLongTimeString())
                        .Replace("$[UserName]", grid.UserName ?? string.Empty);
                    FormattedText ft = new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                        new Typeface("Arial"), 12, Brushes.Black)
                    {
                        MaxTextWidth = band.Width,
                        MaxLineCount = 1,
                        TextAlignment = alignments[i]
                    };
                    dc.DrawText(ft, new Point(band.X, band.Y + (band.Height - ft.Height) / 2));
                }
            }
        }
    }
}
