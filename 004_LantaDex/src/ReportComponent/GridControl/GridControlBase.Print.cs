using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using LantaDex.ReportComponent.GridPrint;

namespace LantaDex.ReportComponent.GridControl
{
    /// <summary>
    /// Printing: the print range (the whole sheet when none is set) is cut into pages, down the
    /// rows first, then across the columns.
    /// </summary>
    public partial class GridControlBase : IGridPrintPaginator
    {
        private readonly List<GridRangeInfo> printPages = new List<GridRangeInfo>();

        /// <summary>
        /// Cuts the print range into pages of the given size and returns their number.
        /// </summary>
        public int GetPrintTotalPageCount(Size printSize)
        {
            printPages.Clear();
            GridRangeInfo range = PrintRange ?? GridRangeInfo.Cells(1, 1, Model.RowCount - 1, Model.ColumnCount - 1);
            double height = printSize.Height - PrintHeaderHeight - PrintFooterHeight;
            List<int[]> rowBands = CutLines(Model.RowHeights, range.Top, range.Bottom, height);
            List<int[]> columnBands = CutLines(Model.ColumnWidths, range.Left, range.Right, printSize.Width);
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
            return new GridPrintPage(this, printPages[pageNumber], PrintHeaderHeight) { Width = PageSize.Width, Height = PageSize.Height };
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
        /// One printed page: the cells of a range drawn from the page's top-left corner.
        /// </summary>
        private class GridPrintPage : FrameworkElement
        {
            private readonly GridControlBase grid;
            private readonly GridRangeInfo range;
            private readonly double top;

            public GridPrintPage(GridControlBase grid, GridRangeInfo range, double top)
            {
                this.grid = grid;
                this.range = range;
                this.top = top;
            }

            protected override void OnRender(DrawingContext dc)
            {
                GridModel model = grid.Model;
                double y = top;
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
                        }
                        x += w;
                    }
                    y += h;
                }
            }
        }
    }
}
