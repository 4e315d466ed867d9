/*
 * Lays out an NPOI worksheet's print range as WPF pages and draws each page as a visual.
 * GetPrintTotalPageCount runs the layout pass. That pass walks the rows and columns of PrintRange,
 * cuts them into pages by row height and column width against the printable area, and keeps each
 * page as a map from rows to the columns shown. GetPrintVisualAt then draws one stored page with
 * cell text, gridlines, merged regions and pictures, scaled and centred. Both share pageSizes and
 * the two total sizes, so a page count must be taken before any page is drawn. Scale, fit width,
 * margins and gridlines come from the sheet's own print settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using LantaDex.ReportComponent.GridControl;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using System.Globalization;
using LantaDex.ReportComponent.ExcelExtension;
using system = System;
using NPOI.XSSF.UserModel;
using NPOI.SS.Formula;

namespace LantaDex.ReportComponent.GridPrint
{
    public class NpoiPaginator : IGridPrintPaginator
    {
        #region Constructor
        /// <summary>
        /// rowCount and columnCount are read only through RowCount and ColumnCount, which the
        /// PrintRange setter passes to ExpandRange; book supplies fonts, palette colours and
        /// formula evaluation, and sheet is both the data source and the holder of the print
        /// settings.
        /// </summary>
        public NpoiPaginator(int rowCount, int columnCount, IWorkbook book, ISheet sheet)
        {
            this._rowCount = rowCount;
            this._columnCount = columnCount;
            this._book = book;
            this._sheet = sheet;
        }

        #endregion Constructor

        #region IPrintPaginator Implementation

        bool fdIsDifferent;
        bool oddEvenPageIsDifferent;
        string userName;
        int _rowCount;
        int _columnCount;
        IWorkbook _book;
        ISheet _sheet;
        GridRangeInfo printRange;
        /// <summary>
        /// Both start at 1 and are overwritten by every layout pass; the fit-to-page scales in
        /// GetPrintVisualAt divide by them.
        /// </summary>
        float totalColumnWidth = 1;
        float totalRowHeight = 1;
        /// <summary>
        /// Converts point row heights and inch margins into pixels, the unit GetColumnWidthInPixels
        /// already uses, so all layout sizes share one unit.
        /// </summary>
        LantaDex.ReportComponent.XlsIo.PdfUnitConvertor pdfUnit = new LantaDex.ReportComponent.XlsIo.PdfUnitConvertor();
        /// <summary>
        /// Layout from the last page count: the key is the zero-based page index, the value maps
        /// each row's line info (height and running offset) to the column line infos placed on that
        /// page. It is replaced on every count and is null until the first.
        /// </summary>
        Dictionary<int, Dictionary<VisibleLineInfo, List<VisibleLineInfo>>> pageSizes;
        /// <summary>
        /// Stays Size.Empty until SetPrintPageSize is called; GetPrintVisualAt uses this, not its
        /// own page size argument, for centring and for arranging the returned Grid.
        /// </summary>
        Size printSize = Size.Empty;

        /// <summary>
        /// Gets or sets a value indicating whether [first page is different].
        /// </summary>
        public bool FirstPageIsDifferent
        {
            get
            {
                return fdIsDifferent;
            }
            set
            {
                fdIsDifferent = value;
            }
        }

        /// <summary>
        /// Gets or sets the First header.
        /// </summary>
        public HeaderWrapper FirstHeader { set; get; }

        /// <summary>
        /// Gets or sets the First footer.
        /// </summary>
        public FooterWrapper FirstFooter { set; get; }

        /// <summary>
        /// Gets or sets a value indicating whether [odd even page is different].
        /// </summary>
        public bool OddEvenPageIsDifferent
        {
            get
            {
                return oddEvenPageIsDifferent;
            }
            set
            {
                oddEvenPageIsDifferent = value;
            }
        }

        public string UserName
        {
            get
            {
                return userName;
            }
            set
            {
                userName = value;
            }
        }

        /// <summary>
        /// Gets or sets the print range.
        /// </summary>
        public GridRangeInfo PrintRange
        {
            get
            {
                return printRange;
            }
            set
            {
                // The stored range is whatever ExpandRange returns for the value against the
                // constructor's counts; the layout pass and both totals read it, so it has to be
                // set before a page count is taken.
                GridRangeInfo range = value.ExpandRange(0, 0, this.RowCount, this.ColumnCount);

                printRange = range;
            }
        }

        /// <summary>
        /// Sets the print page size.
        /// </summary>
        /// <param name="printSize">Size of the print.</param>
        public void SetPrintPageSize(Size printSize)
        {
            this.printSize = printSize;
        }

        /// <summary>
        /// Sums GetColumnWidthInPixels over every column from the print range's Left to Right, both
        /// ends included.
        /// </summary>
        private float GetTotalColumnWidths(ISheet sheet)
        {
            float totaloftype = 0;

            GridRangeInfo info = this.PrintRange;
            int sCol = info.Left;
            int eCol = info.Right;
            for (int columnIndex = sCol; columnIndex <= eCol; columnIndex++)
            {
                totaloftype += sheet.GetColumnWidthInPixels(columnIndex);
            }

            return totaloftype;
        }

        /// <summary>
        /// Sums row heights from Top to Bottom inclusive, converted from points to pixels; rows
        /// with no IRow in the sheet add nothing, as they also get no place in the layout pass.
        /// </summary>
        private float GetTotalRowHeights(ISheet sheet)
        {
            float totaloftype = 0;

            GridRangeInfo info = this.PrintRange;
            int sRow = info.Top;
            int eRow = info.Bottom;
            for (int rowIndex = sRow; rowIndex <= eRow; rowIndex++)
            {
                IRow row = sheet.GetRow(rowIndex);
                if (row != null)
                {
                    totaloftype += pdfUnit.ConvertToPixels(row.HeightInPoints, LantaDex.ReportComponent.XlsIo.PdfGraphicsUnit.Point);
                }
            }

            return totaloftype;
        }

        /// <summary>
        /// Builds pageSizes and returns the page count. Rows are taken top to bottom; within each
        /// row, columns from sCol are added until their running width passes the page width, and
        /// the column where that happens starts the next horizontal band. When the running height
        /// passes the page height, or the last row is reached with columns still to the right, the
        /// page is closed. The next page then either repeats the same rows with the next column
        /// band or moves down to new rows from the left column.
        /// </summary>
        private int ComputePageCount(ISheet sheet, Size printPageSize)
        {
            int pageCount = 0;

            GridRangeInfo printRange = this.PrintRange;

            // Discards the previous layout, so later drawing always reflects this call's page size
            // and settings.
            pageSizes = new Dictionary<int, Dictionary<VisibleLineInfo, List<VisibleLineInfo>>>();

            double pageWidth = Math.Ceiling(printPageSize.Width);
            // Printable width in pixels: the page width rounded up, less the sheet's left and
            // right margins.
            pageWidth = pageWidth - this.PrintPageMargin.Left - this.PrintPageMargin.Right;

            double pageHeight = Math.Ceiling(printPageSize.Height);
            pageHeight = pageHeight - this.PrintPageMargin.Top - this.PrintPageMargin.Bottom;

            totalColumnWidth = GetTotalColumnWidths(sheet);
            totalRowHeight = GetTotalRowHeights(sheet);
            // True whenever ScaleFactor is not 100. The printable area is divided by the scale so
            // it is measured in unscaled sheet pixels: a 600-pixel width at ScaleFactor 50 becomes
            // 1200, so twice as many columns fit before a break.
            if (Math.Abs((ScaleFactor * .01) - 1) > 0)
            {
                pageHeight /= (ScaleFactor * 0.01);
                pageWidth /= (ScaleFactor * 0.01);
            }


            Dictionary<VisibleLineInfo, List<VisibleLineInfo>> rowsInfo = new Dictionary<VisibleLineInfo, List<VisibleLineInfo>>();
            // Running vertical offset of the next row on the current page; reset to 0 for each new
            // page.
            double cornorOfRow = 0;
            // containsFlag means the page being built is full and is stored at the top of the next
            // pass; containsFlagH means the last row laid out stopped at a column break;
            // containsFlagColBr is set once the last row of the range has forced a new column
            // band.
            bool containsFlag = false;

            bool containsFlagH = false;
            bool containsFlagColBr = false;

            // Column where the current horizontal band starts; it moves right at each column break
            // and back to Left when the layout moves down.
            int sCol = printRange.Left;

            // sRow starts at Top but, after a column break, holds the column index where the break
            // happened; sRow2 holds the first row of the current row band, which stays fixed while
            // its column bands are laid out; eRow2 holds the row the current page started from.
            int sRow = printRange.Top;
            int sRow2 = printRange.Top;
            int eRow2 = printRange.Top;
            int eRow = printRange.Bottom;

            for (int rowIndex = sRow; rowIndex <= eRow; rowIndex++)
            {
                // The page found full on the previous pass is stored before this row is laid out.
                if (containsFlag)
                {
                    containsFlag = false;
                    pageSizes.Add(pageCount, rowsInfo);

                    // After a column break the next page covers the same rows with the columns to
                    // the right: sCol moves to the break column and, unless the end-of-range path
                    // set containsFlagColBr, rowIndex rewinds to the row this page started from.
                    if (containsFlagH)
                    {
                        containsFlagH = false;

                        if (sRow <= (printRange.Right))
                        {
                            sCol = sRow;

                            if (!containsFlagColBr)
                            {
                                rowIndex = eRow2;
                            }
                        }
                        else
                        {
                            sCol = printRange.Left;
                            rowIndex = sRow2;
                        }
                    }
                    else
                    {
                        // Without a column break the layout simply moves down: the next page
                        // starts at this row from the range's left column, and this row becomes
                        // the start of a new row band.
                        sCol = printRange.Left;
                        sRow2 = rowIndex;
                    }


                    cornorOfRow = (double)0;
                    // Page indexes are zero-based; the page just stored had index pageCount before
                    // this increment.
                    pageCount++;
                    eRow2 = rowIndex;
                    rowsInfo = new Dictionary<VisibleLineInfo, List<VisibleLineInfo>>();
                }

                // Rows absent from the sheet get no entry on any page and take no height.
                if (sheet.GetRow(rowIndex) != null)
                {
                    float rowHeight = pdfUnit.ConvertToPixels((float)sheet.GetRow(rowIndex).HeightInPoints, LantaDex.ReportComponent.XlsIo.PdfGraphicsUnit.Point);
                    // The fourth argument is the row's running offset on the page, later used as
                    // its drawing origin.
                    VisibleLineInfo rowInfo = new VisibleLineInfo(rowIndex, rowIndex, rowHeight, cornorOfRow, 0, false, false);
                    float cornorOfColumn = 0;
                    List<VisibleLineInfo> cellsInfo = new List<VisibleLineInfo>();

                    for (int columnIndex = sCol; columnIndex <= printRange.Right; columnIndex++)
                    {
                        float columnWidth = sheet.GetColumnWidthInPixels(columnIndex);

                        // Breaks apply only when FitWidth is 0. A column wider than the whole
                        // printable width is never a break point while it starts in the left half
                        // of the page; it is placed on the current page even though it overflows.
                        // With a 700-pixel width, an 800-pixel column at offset 0 or 300 stays,
                        // while at offset 400 it starts a new band.
                        if (this.FitWidth == 0
                        && !(
                            ((columnWidth > pageWidth) && (cornorOfColumn == 0))
                            ||
                            ((columnWidth > pageWidth) && (cornorOfColumn < (pageWidth / 2)))
                        )
                        )
                        {
                            // The column that would overflow is not placed; its index is kept in
                            // sRow so the next band starts with it.
                            if ((cornorOfColumn + columnWidth) > pageWidth)
                            {
                                containsFlagH = true;
                                sRow = columnIndex;
                                break;
                            }
                        }

                        VisibleLineInfo info = new VisibleLineInfo(columnIndex, columnIndex, columnWidth, cornorOfColumn, 0, false, false);
                        cellsInfo.Add(info);
                        cornorOfColumn += columnWidth;
                    }

                    // Height breaks apply only when FitHeight is 0. The overflowing row is not
                    // added: rowIndex steps back so the loop's increment lands on it again, and it
                    // opens the next page.
                    if (this.FitHeight == 0 && (cornorOfRow + rowHeight) > pageHeight)
                    {
                        containsFlag = true;
                        sRow2 = rowIndex;
                        rowIndex--;
                    }
                    else
                    {
                        // On the last row of the range the page is finished here instead of at the
                        // top of the loop.
                        if (rowIndex == printRange.Bottom)
                        {
                            // Columns remain to the right, so the row is kept, the page is marked
                            // full, and rowIndex is set so the increment returns to sRow2, the
                            // first row of this row band, for the next column band;
                            // containsFlagColBr stops the rewind to eRow2 at the top of the loop.
                            if (containsFlagH)
                            {
                                rowsInfo.Add(rowInfo, cellsInfo);
                                rowIndex = sRow2 - 1;
                                containsFlag = true;
                                containsFlagColBr = true;

                                continue;
                            }
                            else
                            {
                                // No columns remain, so the final page is stored and the layout
                                // ends.
                                rowsInfo.Add(rowInfo, cellsInfo);
                                pageSizes.Add(pageCount, rowsInfo);
                                break;
                            }
                        }

                        rowsInfo.Add(rowInfo, cellsInfo);
                        cornorOfRow += rowHeight;
                    }
                }
            }

            // The last zero-based page index plus one gives the count returned.
            pageCount += 1;

            return pageCount;
        }

        /// <summary>
        /// Scans every merged region of the sheet and returns the one whose top-left cell is (row,
        /// column), or null; a cell inside a region but not at its top-left corner also gets null.
        /// </summary>
        private NPOI.SS.Util.CellRangeAddress IsMergeCell(ISheet sheet, int row, int column)
        {
            int sheetmergerCount = sheet.NumMergedRegions;
            for (int i = 0; i < sheetmergerCount; i++)
            {
                NPOI.SS.Util.CellRangeAddress range = sheet.GetMergedRegion(i);
                if (range != null && (range.FirstRow == row && range.FirstColumn == column))
                {
                    return range;
                }
            }

            return null;
        }

        private void RenderBorder(DrawingContext dc, Rect cellRect, LantaDex.ReportComponent.Interfaces.CellBorderSide borderSide, Pen pen)
        {
            // A zero-width cell gets no border lines at all.
            if (cellRect.Width == 0)
                return;

            switch (borderSide)
            {
                case LantaDex.ReportComponent.Interfaces.CellBorderSide.Top:
                    dc.DrawLine(pen, cellRect.TopLeft, cellRect.TopRight);
                    break;
                case LantaDex.ReportComponent.Interfaces.CellBorderSide.Bottom:
                    dc.DrawLine(pen, cellRect.BottomLeft, cellRect.BottomRight);
                    break;
                case LantaDex.ReportComponent.Interfaces.CellBorderSide.Left:
                    dc.DrawLine(pen, cellRect.TopLeft, cellRect.BottomLeft);
                    break;
                case LantaDex.ReportComponent.Interfaces.CellBorderSide.Right:
                    dc.DrawLine(pen, cellRect.TopRight, cellRect.BottomRight);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Gets the print visual at pageNumber.
        /// </summary>
        /// <param name="pageNumber">The page number.</param>
        /// <returns></returns>
        public FrameworkElement GetPrintVisualAt(int pageNumber, Size PageSize)
        {
            // Draws the stored page pageNumber into a GridPrintVisual and returns it inside an
            // arranged Grid, or null when that page was not laid out or any step throws. Called
            // before a page count, pageSizes is still null; the exception that follows is caught,
            // so null comes back then as well.
            try
            {
                if (pageSizes.Count == 0 || !pageSizes.ContainsKey(pageNumber))
                {
                    return null;
                }

                double pageWidth = Math.Ceiling(PageSize.Width);
                // Printable area from this call's page size minus the sheet margins; unlike the
                // layout pass it is not divided by ScaleFactor, because here it feeds the fit
                // scales.
                pageWidth = pageWidth - this.PrintPageMargin.Left - this.PrintPageMargin.Right;
                double pageHeight = Math.Ceiling(PageSize.Height);
                pageHeight = pageHeight - this.PrintPageMargin.Top - this.PrintPageMargin.Bottom;
                GridPrintVisual visual = new GridPrintVisual();
                DrawingContext dc = visual.ContentVisual.RenderOpen();
                Size contentSize = PageSize;

                if (0 == FitHeight && 1 == FitWidth)
                {
                    double width = pageWidth / totalColumnWidth;
                    contentSize.Height = pageHeight / width;
                }
                else if (1 == FitHeight && 0 == FitWidth)
                {
                    double height = pageHeight / totalRowHeight;
                    contentSize.Width = pageWidth / height;
                }

                if (1 == FitHeight && 1 == FitWidth)
                {
                    double height = pageHeight / totalRowHeight;
                    double width = pageWidth / totalColumnWidth;
                    contentSize.Height = pageHeight / height;
                    contentSize.Width = pageWidth / width;
                }

                if (((ScaleFactor * 0.01) != 1))
                {
                    contentSize.Height = pageHeight / (ScaleFactor * 0.01);
                    contentSize.Width = pageWidth / (ScaleFactor * 0.01);
                }


                // White background over the full page size, margins included.
                dc.DrawRectangle(Brushes.White, null, new Rect(PageSize));

                Dictionary<VisibleLineInfo, List<VisibleLineInfo>> rowsInfo = pageSizes[pageNumber];
                // Records every merged region already drawn on this page so the other cells it
                // covers are skipped.
                GridRangeInfoList rangeList = new GridRangeInfoList();

                double realWidth = (double)0;
                // Corner of the last row entry, used below as the content height when centring
                // vertically.
                double realHeight = rowsInfo.ToList()[rowsInfo.Count - 1].Key.Corner;

                foreach (var item in rowsInfo)
                {
                    VisibleLineInfo rowInfo = item.Key;
                    // Overwritten for each row, so it ends as the Corner of the last row's last
                    // column, the content width used when centring.
                    realWidth = item.Value[item.Value.Count - 1].Corner;

                    foreach (var colInfo in item.Value)
                    {
                        GridRangeInfo info = GridRangeInfo.Cell(rowInfo.LineIndex, colInfo.LineIndex);

                        // Cells covered by a merged region drawn earlier on this page are not
                        // drawn again.
                        if (!rangeList.AnyRangeIntersects(info))
                        {
                            NPOI.SS.Util.CellRangeAddress cellRange = IsMergeCell(_sheet, rowInfo.LineIndex, colInfo.LineIndex);
                            int right = 0;
                            int left = 0;
                            int up = 0;
                            int down = 0;
                            if (cellRange != null)
                            {
                                right = cellRange.LastColumn;
                                left = cellRange.FirstColumn;
                                up = cellRange.FirstRow;
                                down = cellRange.LastRow;

                                if (left < item.Value[0].LineIndex && colInfo.LineIndex >= item.Value[0].LineIndex)
                                {
                                    left = item.Value[0].LineIndex;
                                }

                                // A region cut by a column break is drawn only up to this page's
                                // last column, while its rows are not clipped: a region over
                                // columns 3 to 8 on a page showing columns 0 to 5 covers 3 to 5
                                // here.
                                if (right > item.Value[item.Value.Count - 1].LineIndex)
                                {
                                    right = item.Value[item.Value.Count - 1].LineIndex;

                                }

                                //解决 行号相同、列不同的 元素合并单元格时，得到的范围区域相同的BUG，导致第一个元素没有打印出来
                                info = GridRangeInfo.Cells(cellRange.FirstRow, left, cellRange.LastRow, right);
                                rangeList.Add(info);
                            }

                            // GetRow is not null here, because pages hold only rows that exist. A
                            // missing cell is created so it has a style to read, and creating it
                            // adds it to the sheet.
                            ICell cell = _sheet.GetRow(rowInfo.LineIndex).GetCell(colInfo.LineIndex);
                            if (cell == null)
                            {
                                cell = _sheet.GetRow(rowInfo.LineIndex).CreateCell(colInfo.LineIndex);
                            }
                            ICellStyle style = cell.CellStyle;
                            double height = rowInfo.Size;
                            double width = colInfo.Size;
                            // A merged cell takes the summed width of its clipped columns and the
                            // summed height of all its rows, with missing rows adding nothing,
                            // instead of the single cell's size.
                            if (cellRange != null)
                            {
                                double totalWidth = 0;
                                double totalHeight = 0;
                                for (int i = left; i <= right; i++)
                                {
                                    totalWidth += _sheet.GetColumnWidthInPixels(i);
                                }

                                for (int i = up; i <= down; i++)
                                {
                                    IRow mergedRow = _sheet.GetRow(i);
                                    if (mergedRow != null)
                                    {
                                        totalHeight += pdfUnit.ConvertToPixels((float)mergedRow.HeightInPoints, LantaDex.ReportComponent.XlsIo.PdfGraphicsUnit.Point);
                                    }
                                }
                                width = totalWidth;
                                height = totalHeight;
                            }

                            // Origins are the offsets stored by the layout pass, so positions are
                            // in unscaled sheet pixels; the scale is applied to the whole visual
                            // afterwards.
                            Rect cellRect = new Rect(colInfo.Origin, rowInfo.Origin, width, height);
                            Pen mainPen = new Pen
                            {
                                Brush = new SolidColorBrush(Colors.Black),
                                Thickness = 0.5,
                                DashStyle = DashStyles.Solid
                            };

                            // Border
                            if (IsShowBorder)
                            {
                                // Gridlines follow the sheet's print-gridlines setting; each cell
                                // draws all four sides, so edges shared with a neighbour are drawn
                                // twice.
                                RenderBorder(dc, cellRect, LantaDex.ReportComponent.Interfaces.CellBorderSide.Top, mainPen);
                                RenderBorder(dc, cellRect, LantaDex.ReportComponent.Interfaces.CellBorderSide.Left, mainPen);
                                RenderBorder(dc, cellRect, LantaDex.ReportComponent.Interfaces.CellBorderSide.Right, mainPen);
                                RenderBorder(dc, cellRect, LantaDex.ReportComponent.Interfaces.CellBorderSide.Bottom, mainPen);
                            }

                            // Text
                            IFont font = style.GetFont(_book);
                            // Text is the formatted cell value in the cell font's name, with its
                            // point height as the em size, drawn black unless a colour is found
                            // below.
                            FormattedText formatedText = new FormattedText(this.GetCellValue(cell, _book),
                                                                 CultureInfo.GetCultureInfo("en-us"),
                                                                 FlowDirection.LeftToRight,
                                                                 new Typeface(font.FontName),
                                                                 font.FontHeightInPoints,
                                                                 Brushes.Black);
                            // One line no wider than the cell: longer text is shortened to fit
                            // rather than wrapped or spilled into neighbouring cells.
                            formatedText.MaxTextWidth = width;
                            formatedText.MaxLineCount = 1;
                            // The origin stays at the cell's left edge for every horizontal
                            // alignment; TextAlignment positions the text inside the MaxTextWidth
                            // box, which equals the cell width.
                            Point formatedTextOrigin = cellRect.Location;
                            if (style.Alignment == NPOI.SS.UserModel.HorizontalAlignment.Left)
                            {
                                formatedText.TextAlignment = TextAlignment.Left;

                            }
                            else if (style.Alignment == NPOI.SS.UserModel.HorizontalAlignment.Right)
                            {
                                formatedText.TextAlignment = TextAlignment.Right;
                                formatedTextOrigin.X = cellRect.Location.X;
                            }
                            else if (style.Alignment == NPOI.SS.UserModel.HorizontalAlignment.Center)
                            {
                                formatedText.TextAlignment = TextAlignment.Center;
                                formatedTextOrigin.X = cellRect.Location.X;
                            }

                            // Vertical placement defaults to the top of the cell. For a 20-pixel
                            // cell and 14-pixel text, Bottom puts the origin 6 pixels down and
                            // Center 3.
                            if (style.VerticalAlignment == NPOI.SS.UserModel.VerticalAlignment.Bottom)
                            {
                                formatedTextOrigin.Y = cellRect.Location.Y + cellRect.Height - formatedText.Height;
                            }
                            else if (style.VerticalAlignment == NPOI.SS.UserModel.VerticalAlignment.Center)
                            {
                                formatedTextOrigin.Y = cellRect.Location.Y + ((cellRect.Height - formatedText.Height) / 2);
                            }

                            // Italic
                            if (font.IsItalic)
                            {
                                formatedText.SetFontStyle(FontStyles.Italic);
                            }

                            // Underlined
                            if (font.Underline == NPOI.SS.UserModel.FontUnderlineType.Single)
                            {
                                formatedText.SetTextDecorations(System.Windows.TextDecorations.Underline);
                            }
                            // 控件默认内容文字使用用户指定的颜色
                            if (_book is HSSFWorkbook)
                            {
                                // Legacy .xls fonts hold a palette index, resolved through the
                                // workbook's custom palette; an index with no palette colour keeps
                                // the default black.
                                HSSFPalette palette = (_book as HSSFWorkbook).GetCustomPalette();
                                short colorIndex = font.Color;
                                var color = palette.GetColor(colorIndex);
                                if (color != null)
                                {
                                    var rgb = color.RGB;

                                    formatedText.SetForegroundBrush(new SolidColorBrush(Color.FromArgb(255, rgb[0], rgb[1], rgb[2])));
                                }
                            }
                            else
                            {
                                // Any other workbook is treated as .xlsx: the font is cast to
                                // XSSFFont and its RGB bytes are used when at least three are
                                // present.
                                var color = (font as XSSFFont).GetXSSFColor();
                                if (color != null)
                                {
                                    var rgb = color.RGB;
                                    if (rgb != null && rgb.Length > 2)
                                    {
                                        formatedText.SetForegroundBrush(new SolidColorBrush(Color.FromArgb(255, rgb[0], rgb[1], rgb[2])));
                                    }
                                }
                            }

                            dc.DrawText(formatedText, formatedTextOrigin);
                        }
                    }
                }

                // s_Col holds the highest and e_Col the lowest row index on this page.
                int s_Col = rowsInfo.Keys.Max(w => w.LineIndex);
                int e_Col = rowsInfo.Keys.Min(w => w.LineIndex);
                List<PictureInfo> pictures = _sheet.GetAllPictureInfos();
                // 绘制图片
                if (null != pictures && pictures.Count > 0)
                {
                    for (int i = 0; i < pictures.Count; i++)
                    {
                        PictureInfo info = pictures[i];
                        // A picture is drawn only when its rows from MinRow to MaxRow lie within
                        // this page's row span and its top-left anchor cell is on this page;
                        // pictures crossing a page break are skipped.
                        if (null == info || info.MinRow < e_Col || info.MaxRow > s_Col)
                        {
                            continue;
                        }
                        VisibleLineInfo row = rowsInfo.Keys.FirstOrDefault(w => w.LineIndex == info.MinRow);
                        if (null == row || !rowsInfo.ContainsKey(row))
                        {
                            continue;
                        }
                        VisibleLineInfo col = rowsInfo[row].Find(w => w.LineIndex == info.MinCol);
                        if (null == col)
                        {
                            continue;
                        }
                        // The image is decoded from the stored picture bytes through an in-memory
                        // stream.
                        var image = new BitmapImage();
                        image.BeginInit();
                        var ms = new System.IO.MemoryStream(info.PictureData);
                        image.StreamSource = ms;
                        image.EndInit();

                        double width = 0;
                        double height = 0;
                        // Size covers rows MinRow to MaxRow - 1 and columns MinCol to MaxCol - 1,
                        // so the anchor's last row and column are excluded; a picture with MinRow
                        // equal to MaxRow gets zero height.
                        for (int index = info.MinRow; index < info.MaxRow; index++)
                        {
                            IRow row1 = _sheet.GetRow(index);
                            if (null != row1)
                            {
                                height += pdfUnit.ConvertToPixels((float)row1.HeightInPoints, LantaDex.ReportComponent.XlsIo.PdfGraphicsUnit.Point);
                            }
                        }
                        for (int index = info.MinCol; index < info.MaxCol; index++)
                        {
                            float column = _sheet.GetColumnWidthInPixels(index);
                            width += column;
                        }

                        dc.DrawImage(image, new Rect(col.Origin, row.Origin, width, height));
                    }
                }
                // Closing the context commits the drawing to the visual; nothing drawn appears on
                // the page before this.
                dc.Close();

                // Default scale is the sheet's percentage, so 75 gives 0.75. Fit modes replace it:
                // fitting width with a 600-pixel printable width and 1200 pixels of columns gives
                // 0.5, and fitting both takes the smaller ratio so the whole range fits.
                double scale = ScaleFactor * .01;

                if ((FitHeight == 0) && (FitWidth == 1))
                {
                    scale = pageWidth / totalColumnWidth;
                }
                else if ((FitHeight == 1) && (FitWidth == 0))
                {
                    scale = pageHeight / totalRowHeight;
                }
                else if ((FitHeight == 1) && (FitWidth == 1))
                {
                    double scaleH = pageHeight / totalRowHeight;
                    double scaleW = pageWidth / totalColumnWidth;
                    scale = scaleH > scaleW ? scaleW : scaleH;
                }

                // The transform is set only when the scale, the sheet's or the fit one, differs
                // from 1.
                if (scale != 1)
                {
                    visual.RenderTransform = new ScaleTransform(scale, scale);
                }

                // The sheet margins are used unless centring finds more room.
                double leftMargin = this.PrintPageMargin.Left;
                double rightMargin = this.PrintPageMargin.Right;
                if (IsHorizontalCenter)
                {
                    // Free space on each side after scaling, from the size given to
                    // SetPrintPageSize: an 800-pixel page with 1000 pixels of content at 0.5 gives
                    // 150 on each side. When the scaled content is wider, the sheet margins are
                    // kept.
                    double horizontalSpace = (printSize.Width - realWidth * scale) / 2;
                    if (horizontalSpace > 0)
                    {
                        leftMargin = rightMargin = horizontalSpace;
                    }
                }

                double top = this.PrintPageMargin.Top;
                double bottom = this.PrintPageMargin.Bottom;
                if (IsVerticalCenter)
                {
                    // Same rule vertically, using the content height from the last row's Corner.
                    double verticalSpace = (printSize.Height - realHeight * scale) / 2;

                    if (verticalSpace > 0)
                    {
                        top = bottom = verticalSpace;
                    }
                }

                visual.Margin = new Thickness(leftMargin, top, rightMargin, bottom);
                // The visual is hosted in a Grid that is measured without limits and arranged to
                // the print size, so the caller can read its DesiredSize.
                Grid grid = new Grid()
                {
                    Children =
                            {
                                visual
                            }
                };
                grid.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                grid.Arrange(new Rect(new Point(0, 0), printSize));
                grid.FlowDirection = FlowDirection.LeftToRight;
                return grid;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Turns a cell into display text by type. Dates use the cell's format string as a .NET
        /// date format, numbers with a format other than General go through NPOI's DecimalFormat,
        /// and plain numbers and booleans use ToString. book must be given for formula cells.
        /// </summary>
        private string GetCellValue(ICell cell, IWorkbook book = null)
        {
            string value = "";
            CellType cellType = cell.CellType;
            switch (cellType)
            {
                case CellType.Blank:
                case CellType.Unknown:
                    value = String.Empty;
                    break;
                case CellType.Numeric:
                    if (DateUtil.IsCellDateFormatted(cell))
                    {
                        string formatString = cell.CellStyle.GetDataFormatString();
                        if (!string.IsNullOrEmpty(formatString))
                        {
                            value = cell.DateCellValue.ToString(formatString);
                        }
                        else
                        {
                            value = cell.DateCellValue.ToString();
                        }
                    }
                    else
                    {
                        string formatString = cell.CellStyle.GetDataFormatString();
                        // No format string, or General, falls back to the plain double ToString.
                        if (!string.IsNullOrEmpty(formatString) && !formatString.Equals("General"))
                        {
                            value = new NPOI.SS.Util.DecimalFormat(formatString).Format(cell.NumericCellValue);
                        }
                        else
                        {
                            var dataValue = cell.NumericCellValue;
                            value = dataValue.ToString();
                        }
                    }
                    break;
                case CellType.String:
                    value = cell.StringCellValue;
                    break;
                case CellType.Formula:
                    // EvaluateInCell writes the result into the cell in place of its formula, so
                    // printing changes the workbook. A string or boolean result is formatted by
                    // the recursive call, an error shows as 0, and any other result is read as a
                    // number without the cell's number format.
                    cell = book.GetCreationHelper().CreateFormulaEvaluator().EvaluateInCell(cell);
                    if (cell.CellType == CellType.String || cell.CellType == CellType.Boolean)
                    {
                        value = GetCellValue(cell, book);
                    }
                    else if (cell.CellType != CellType.Error)
                    {
                        var dataValue = cell.NumericCellValue;
                        value = dataValue.ToString();
                    }
                    else
                    {
                        value = "0";
                    }
                    break;
                case CellType.Boolean:
                    var result = cell.BooleanCellValue;
                    value = result.ToString();
                    break;
                default:
                    value = cell.ToString();
                    break;
            }
            return value;
        }

        /// <summary>
        /// Gets the print total page count.
        /// </summary>
        /// <param name="printSize">Size of the printable area.</param>
        /// <returns></returns>
        public int GetPrintTotalPageCount(Size printSize)
        {
            // Runs the full layout pass on every call, replacing the stored pages and totals.
            return ComputePageCount(_sheet, printSize);
        }

        public int RowCount
        {
            get
            {
                return this._rowCount;
            }
        }

        public int ColumnCount
        {
            get
            {
                return this._columnCount;
            }
        }

        public double PrintHeaderHeight
        {
            get;
            set;
        }

        public double PrintFooterHeight
        {
            get;
            set;
        }

        public Thickness PrintPageMargin
        {
            get
            {
                // The sheet stores margins in inches; they are converted to pixels on every read,
                // and the setter ignores its value.
                return new Thickness(pdfUnit.ConvertToPixels((float)_sheet.GetMargin(MarginType.LeftMargin), LantaDex.ReportComponent.XlsIo.PdfGraphicsUnit.Inch),
                                     pdfUnit.ConvertToPixels((float)_sheet.GetMargin(MarginType.TopMargin), LantaDex.ReportComponent.XlsIo.PdfGraphicsUnit.Inch),
                                     pdfUnit.ConvertToPixels((float)_sheet.GetMargin(MarginType.RightMargin), LantaDex.ReportComponent.XlsIo.PdfGraphicsUnit.Inch),
                                     pdfUnit.ConvertToPixels((float)_sheet.GetMargin(MarginType.BottomMargin), LantaDex.ReportComponent.XlsIo.PdfGraphicsUnit.Inch));
            }
            set
            {
            }
        }

        public DataTemplate PrintHeaderTemplate
        {
            get;
            set;
        }

        public DataTemplate PrintFooterTemplate
        {
            get;
            set;
        }

        public string PrintDescription
        {
            get;
            set;
        }

        public bool IsShowBorder
        {
            get
            {
                // Mirrors the sheet's print-gridlines flag; the setter ignores its value.
                return _sheet.IsPrintGridlines;
            }
            set
            {
            }
        }

        public float ScaleFactor
        {
            get
            {
                // Percentage from the sheet's print setup; the setter writes back to the sheet,
                // truncating to short.
                return _sheet.PrintSetup.Scale;
            }
            set
            {
                _sheet.PrintSetup.Scale = (short)value;
            }
        }

        public int FitWidth
        {
            get
            {
                // Read from the sheet's print setup, while FitHeight below is a plain property.
                // For both, layout breaks pages only when the value is 0, and the fit scale in
                // drawing applies only when it is exactly 1.
                return _sheet.PrintSetup.FitWidth;
            }
            set
            {
                _sheet.PrintSetup.FitWidth = (short)value;
            }
        }

        public int FitHeight
        {
            get;
            set;
        }

        public bool IsHorizontalCenter { get; set; }

        public bool IsVerticalCenter { get; set; }

        public double TotalWidth
        {
            get;
            set;
        }

        public HeaderWrapper Header
        {
            set;
            get;
        }

        public FooterWrapper Footer
        {
            set;
            get;
        }

        #endregion IPrintPaginator Implementation
    }
}
