/*
 * Converts NPOI sheets into PDF grids that are drawn and saved to a file. Each sheet row becomes a
 * grid row, with column widths and row heights carried over. Cell formats become either shared
 * grid styles looked up by style index or per-cell settings. Merged regions become row and column
 * spans, and sheet pictures become background images on the cell at their top-left anchor. The
 * single-sheet exports build one grid and let the paginating layout split it. GridCellsToPdf
 * stacks title, data chunk and footer rows into one grid per page, and the footer's last row
 * carries the page number.
 */
using LantaDex.HMI.Core.Common;
using LantaDex.IOC.BB.Helper;
using LantaDex.ReportComponent.ExcelExtension;
using LantaDex.ReportComponent.Graphics;
using LantaDex.ReportComponent.XlsIo;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LantaDex.ReportComponent.PdfCvs
{
    /// <summary>
    /// Extension and helper methods; the palette and font lookups cast the workbook to
    /// HSSFWorkbook, so the style-copying paths expect .xls workbooks.
    /// </summary>
    public static class SheetPdfExportExtension
    {
        #region 正职使用的方法
        /// <summary>
        /// Builds one grid over columns 0 to ccount−1 and rows 0 to LastRowNum, using the shared
        /// styles registered by CopyStyle, then draws it on the first page and saves to fileName.
        /// Exceptions are caught and only their message is logged, so a caller gets no exception
        /// and cannot tell from the call alone whether the file was written.
        /// </summary>
        public static void GridCellToPdfWithoutTemplate(this IWorkbook book, ISheet sheet, float pagewidth, float pageheight, float margin, int ccount,
            string fileName )
        {
            // Only cells whose text matches this pattern get a per-cell font from CopyFontStyle;
            // all other cells keep the font of their shared style.
            Regex regex = new Regex("[\u4e00-\u9fa5]+");//跟Excel一样，pdf单文本元素中文与英文字体要分别独立；这里先判断，这样提高速度
            PdfDocument pdf = new PdfDocument();
            try
            {
                pdf.PageSettings = new PdfPageSettings(new System.Drawing.SizeF(pagewidth, pageheight), margin);
                PdfPage page = pdf.Pages.Add();
                PdfGrid grid = new PdfGrid(); 
                PdfUnitConvertor unitCvtr = new PdfUnitConvertor();
                grid.Style.AllowHorizontalOverflow = true;
                // Columns wider than the page continue on a following page rather than being cut
                // off at the right edge.
                grid.Style.HorizontalOverflowType = PdfHorizontalOverflowType.NextPage;
                // No header row is repeated on the pages the layout adds.
                grid.RepeatHeader = false;
                // The column count comes from ccount, not from the sheet, so sheet cells at column
                // ccount or beyond are never copied.
                grid.Columns.Add(ccount);
                // LastRowNum is zero-based, so a sheet whose last row is 9 gives 10 grid rows.
                int rcount = sheet.LastRowNum + 1;
                // Every workbook cell style is registered under its own index before any cell
                // looks one up through GetStyleAt; passing false keeps sides without a sheet
                // border invisible.
                CopyStyle(grid, book, false);
                int index = 0;
                for (int i = 0; i < ccount; i++)
                {
                    int widthTemp = sheet.GetColumnWidth(i);
                    // index always equals i here, so column i of the grid takes the width of sheet
                    // column i.
                    grid.Columns[index].Width = MSExcelUtil.widthUnits2Pixel((short)widthTemp);//经过试验，单位的值转换为英寸后，再按72ppi，可以转为像素（pdf画布上）
                    index++;
                }

                // A grid row is added even when the sheet row is null, which keeps grid row index
                // equal to sheet row index; the merge and picture lookups below rely on that by
                // comparing RowIndex with sheet row numbers.
                for (int r = 0; r < rcount; r++)
                {
                    PdfGridRow gridRow = grid.Rows.Add();
                    IRow rows = sheet.GetRow(r);
                    if (rows != null)
                    {
                        // HeightInPoints is converted to the pixel unit the grid uses for row
                        // heights.
                        gridRow.Height = unitCvtr.ConvertToPixels((float)rows.HeightInPoints, PdfGraphicsUnit.Point);
                        for (int c = 0; c < ccount; c++)
                        {
                            ICell cell = rows.GetCell(c);
                            if (cell != null)
                            {
                                PdfGridCell gridCell = gridRow.Cells[c];
                                // This flag is set on the cell's current style object; the next
                                // line swaps in the shared style, so what draws is that style's
                                // own border settings.
                                gridCell.Style.Borders.IsShow = true;
                                // The style comes from the one CopyStyle registered under this
                                // cell style index, and the same object is handed to every cell
                                // with that index, which is why the picture code clones it before
                                // changing it.
                                gridCell.Style = grid.GetStyleAt(cell.CellStyle.Index) as PdfGridCellStyle;
                                gridCell.Value = GetCellValue(cell);
                                // For a formula cell the call above has already replaced the
                                // formula with its result through EvaluateInCell, so this second
                                // call reads the stored value.
                                if (regex.IsMatch(GetCellValue(cell).ToString()))
                                {
                                    CopyFontStyle(gridCell, book, cell);
                                }
                            }
                            else
                            {
                                gridRow.Cells[c].Style.Borders.IsShow = false;
                            }
                        }
                    }
                }
                // Pictures are placed before merges here, so a merge whose first cell is a
                // picture's anchor cell overrides the spans the picture code set.
                CopyGraphicImageWithoutTemplate(sheet, grid);
                CopyCoveredCells(sheet, grid);

                PdfGridLayoutFormat layout = new PdfGridLayoutFormat();
                // Paginate lets rows that do not fit on the first page continue on new pages added
                // to the document.
                layout.Layout = PdfLayoutType.Paginate;
                layout.Break = PdfLayoutBreakType.FitElement;
                // Drawing starts at the top-left of the page's drawable area, inside the margin
                // set in the page settings.
                grid.Draw(page, new System.Drawing.PointF(0, 0), layout);//设置表格的位置
                pdf.Save(fileName);
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
            }
            finally
            {
                // Runs on both success and failure, so the document is closed even when building
                // or saving throws.
                pdf.Close();
            }
        }
        /// <summary>
        /// Same flow as GridCellToPdfWithoutTemplate, with four differences. Borders can be forced
        /// on through isShowBorder, and formulas are evaluated against book. Merges are applied
        /// before pictures. Picture spans are clipped at the first page's column break.
        /// </summary>
        public static void ExportExcelToPdf(this IWorkbook book, ISheet sheet, float pagewidth, float pageheight, float margin, int ccount,
            string fileName, bool isShowBorder = false)
        {
            // Matches any single character outside 0x00–0x7F, so any non-ASCII text, not only the
            // range used in the other export, triggers the per-cell font.
            System.Text.RegularExpressions.Regex regex = new Regex("[^\\x00-\\x7f]");
            PdfDocument pdf = new PdfDocument();
            pdf.EnableMemoryOptimization = true;
            try
            {
                pdf.PageSettings = new PdfPageSettings(new System.Drawing.SizeF(pagewidth, pageheight), margin);
                PdfPage page = pdf.Pages.Add();
                PdfGrid grid = new PdfGrid();
                PdfUnitConvertor unitCvtr = new PdfUnitConvertor();
                grid.Columns.Add(ccount);
                int rcount = sheet.LastRowNum + 1;
                // With isShowBorder true every registered style gets a black border on all four
                // sides, even where the sheet style has none.
                CopyStyle(grid, book, isShowBorder);
                grid.Style.AllowHorizontalOverflow = true;
                grid.Style.HorizontalOverflowType = PdfHorizontalOverflowType.NextPage;
                grid.RepeatHeader = false;
                int index = 0;
                for (int i = 0; i < ccount; i++)
                {
                    float t_width = 0f;
                    t_width = MSExcelUtil.widthUnits2Pixel((short)sheet.GetColumnWidth(i));
                    grid.Columns[index].Width = t_width;
                    index++;
                }

                for (int r = 0; r < rcount; r++)
                {
                    PdfGridRow gridRow = grid.Rows.Add();
                    IRow row = sheet.GetRow(r);
                    if (row != null)
                    {
                        // Null sheet rows still add a grid row, but it keeps the grid's default
                        // height because this line is skipped for them.
                        gridRow.Height = unitCvtr.ConvertToPixels((float)row.HeightInPoints, PdfGraphicsUnit.Point);
                        
                        for (int c = 0; c < ccount; c++)
                        {
                            ICell cell = row.GetCell(c);
                            if (cell != null)
                            {
                                PdfGridCell gridCell = gridRow.Cells[c];

                                gridCell.Style.Borders.IsShow = true;
                                gridCell.Style = grid.GetStyleAt(cell.CellStyle.Index) as PdfGridCellStyle;
                                // book is passed so formula cells are evaluated against the
                                // caller's workbook; the font test below reads the value again
                                // without it, after the formula has already been replaced by its
                                // result.
                                gridCell.Value = GetCellValue(cell, book);
                                if (regex.IsMatch(GetCellValue(cell).ToString()))
                                {
                                    CopyFontStyle(gridCell, book, cell);
                                }
                            }
                            else
                            {
                                gridRow.Cells[c].Style.Borders.IsShow = false;
                            }
                        }
                    }
                }

                // Merges go first here, so a picture anchored on a merge's first cell overwrites
                // that cell's ColumnSpan and RowSpan.
                CopyCoveredCells(sheet, grid);
                // Page width and margin let the picture code stop a picture's column span at the
                // first page's last column.
                CopyGraphicImage(sheet, grid, pagewidth, margin);

                PdfGridLayoutFormat layout = new PdfGridLayoutFormat();
                layout.Layout = PdfLayoutType.Paginate;
                layout.Break = PdfLayoutBreakType.FitElement;
                grid.Draw(page, new System.Drawing.PointF(0, 0), layout);//设置表格的位置
                pdf.Save(fileName);
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
            }
            finally
            {
                pdf.Close(true);
            }
        }
        /// <summary>
        /// Registers one grid style for every workbook cell style, from index 0 to NumCellStyles−1,
        /// through the overload below, which stores each style under the NPOI style index that
        /// cells later pass to GetStyleAt.
        /// </summary>
        private static void CopyStyle(PdfGrid pdfGrid, IWorkbook workbook, bool isShwoBorder = false)
        {
            for (short i = 0; i < workbook.NumCellStyles; i++)
            {
                CopyStyle(pdfGrid, workbook, workbook.GetCellStyleAt(i), isShwoBorder);
            }
        }
        
        /// <summary>
        /// Builds a PdfGridCellStyle from one NPOI cell style: solid background, horizontal and
        /// vertical alignment, four borders, font and text color, then registers it under
        /// cellStyle.Index. The workbook must be an HSSFWorkbook, because the palette is read from
        /// the cast result.
        /// </summary>
        private static void CopyStyle(PdfGrid pdfGrid, IWorkbook workbook, ICellStyle cellStyle, bool isShwoBorder = false)
        {
            PdfGridCellStyle style = new PdfGridCellStyle();

            //背景
            NPOI.HSSF.UserModel.HSSFWorkbook workbook1 = workbook as NPOI.HSSF.UserModel.HSSFWorkbook;
            // The fill color is an index into the workbook's custom palette; a null lookup leaves
            // the style without a background brush.
            short fillForegroundColor = cellStyle.FillForegroundColor;
            NPOI.HSSF.UserModel.HSSFPalette palette = workbook1.GetCustomPalette();
            HSSFColor color = palette.GetColor(fillForegroundColor);
            if (color != null)
            {
                // RGB holds the red, green and blue bytes in that order.
                byte[] bytes = color.RGB;

                //填充方式为实心填充
                if (cellStyle.FillPattern == NPOI.SS.UserModel.FillPattern.SolidForeground)
                {
                    // Alpha is forced to 255, so palette bytes {255, 255, 0} give opaque yellow;
                    // the WPF color is then rebuilt as a System.Drawing color for PdfColor.
                    var tempColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, bytes[0], bytes[1], bytes[2]));

                    System.Windows.Media.Color color1 = tempColor.Color;
                    style.BackgroundBrush = new PdfSolidBrush(new PdfColor(System.Drawing.Color.FromArgb(color1.A, color1.R, color1.G, color1.B)));
                }
            }

            //EXCEL水平对齐方式枚举值(左对齐，居中，右对齐)
            if (cellStyle.Alignment == HorizontalAlignment.Left)
            {
                style.StringFormat.Alignment = PdfTextAlignment.Left;
            }
            else if (cellStyle.Alignment == HorizontalAlignment.Center)
            {
                style.StringFormat.Alignment = PdfTextAlignment.Center;
            }
            else
            {
                style.StringFormat.Alignment = PdfTextAlignment.Right;
            }
            //EXCEL垂直对齐方式枚举值(底端对齐，靠上对齐，居中)
            if (cellStyle.VerticalAlignment == VerticalAlignment.Bottom)
            {
               
                style.StringFormat.LineAlignment = PdfVerticalAlignment.Bottom;
            }
            else if (cellStyle.VerticalAlignment == VerticalAlignment.Center)
            {
                
                style.StringFormat.LineAlignment = PdfVerticalAlignment.Middle;
            }
            else
            {
                style.StringFormat.LineAlignment = PdfVerticalAlignment.Top;
            }

            //边框
            PdfBorders borders = style.Borders;

            // A side with no border gets a zero-width transparent pen unless isShwoBorder is set.
            // Any other border style, whether thin, thick or dashed, becomes the same 1-thickness
            // solid black pen.
            if (cellStyle.BorderBottom == BorderStyle.None && !isShwoBorder)
            {
                borders.Bottom = new PdfPen(PdfBrushes.Transparent, 0f);
            }
            else
            {
                borders.Bottom = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = (SolidColorBrush)System.Windows.Media.Brushes.Black, Thickness = 1, DashStyle = DashStyles.Solid });
            }

            if (cellStyle.BorderTop == BorderStyle.None && !isShwoBorder)
            {
                borders.Top = new PdfPen(PdfBrushes.Transparent, 0f);
            }
            else
            {
                borders.Top = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = (SolidColorBrush)System.Windows.Media.Brushes.Black, Thickness = 1, DashStyle = DashStyles.Solid });
            }

            if (cellStyle.BorderLeft == BorderStyle.None && !isShwoBorder)
            {
                borders.Left =  new PdfPen(PdfBrushes.Transparent, 0f);
            }
            else
            {
                borders.Left = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = (SolidColorBrush)System.Windows.Media.Brushes.Black, Thickness = 1, DashStyle = DashStyles.Solid });
            }

            if (cellStyle.BorderRight == BorderStyle.None && !isShwoBorder)
            {
                borders.Right = new PdfPen(PdfBrushes.Transparent, 0f);
            }
            else
            {
                borders.Right = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = (SolidColorBrush)System.Windows.Media.Brushes.Black, Thickness = 1, DashStyle = DashStyles.Solid });
            }

            //字体          
            
                
            IFont font = cellStyle.GetFont(workbook1);

            // When the style has no font the method returns before CreateStyle, so no grid style
            // is registered for this index.
            if (font == null)
            {
                return;
            }
            bool isBold = font.IsBold;
            bool isItalic = false;
            bool isUnderline = false;
            // Bold, italic and strikeout are read directly. Only a single underline counts; double
            // and accounting underlines are ignored.
            bool isStrikethrough = font.IsStrikeout;

            isItalic = font.IsItalic;

            if (font.Underline == FontUnderlineType.Single)
            {
                isUnderline = true;

            }

            string strFontName = font.FontName;

            // The point size from the sheet font is used as the System.Drawing font size.
            double dSize = font.FontHeightInPoints;

            PdfTrueTypeFont fnt = null;

            
            {

                // The font is built from the sheet's family name and flags; if that family is not
                // installed, System.Drawing substitutes a default family.
                fnt = new PdfTrueTypeFont(new System.Drawing.Font(strFontName, (float)dSize, (isBold ? System.Drawing.FontStyle.Bold : 0) | (isItalic ? System.Drawing.FontStyle.Italic : 0) | (isUnderline ? System.Drawing.FontStyle.Underline : 0) | (isStrikethrough ? System.Drawing.FontStyle.Strikeout : 0)));
            }
            // This font is created without the Unicode flag that CopyFontStyle passes for
            // multi-byte text; the export loops re-font matching cells through CopyFontStyle.
            style.Font = fnt;
            // The text color goes through the same palette; a missing entry leaves the style's
            // default text brush.
            short colorIndex = font.Color;
            NPOI.HSSF.Util.HSSFColor colorf = palette.GetColor(colorIndex);
            if (colorf != null)
            {
                byte[] bytes = colorf.RGB;
                var tempColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, bytes[0], bytes[1], bytes[2]));
                System.Windows.Media.Color color1 = tempColor.Color;
                style.TextBrush = new PdfSolidBrush(new PdfColor(System.Drawing.Color.FromArgb(color1.A, color1.R, color1.G, color1.B)));
            }

            // The key is the NPOI style index, which is the key the export loops use with
            // GetStyleAt.
            pdfGrid.CreateStyle(cellStyle.Index, style);
        }

       

    /// <summary>
    /// 没有模板
    /// </summary>
    /// <param name="ISheet"></param>
    /// <param name="grid"></param>
    private static void CopyGraphicImageWithoutTemplate(ISheet ISheet, PdfGrid grid)
        {
            // For each sheet picture, finds the grid row whose RowIndex equals the picture's
            // MinRow, so grid rows must match sheet rows from row 0. It widens the anchor column
            // and sets RowSpan, but sets no ColumnSpan. The picture becomes the cell's background
            // and the cell's text is cleared. Any exception is logged and stops the remaining
            // pictures.
            try
            {
                PdfUnitConvertor unitCvtr = new PdfUnitConvertor();
                List<PictureInfo> pictureInfos = SheetExtend.GetAllPictureInfos(ISheet);

                if (pictureInfos != null && pictureInfos.Count != 0)
                {
                    foreach (var info in pictureInfos)
                    {
                        if (info != null)
                        {
                            // Only the first row index is compared, so grid row numbering must
                            // equal sheet row numbering.
                            PdfGridRow pdfGridRow = grid.Rows.Find(w => { return w.RowIndex == info.MinRow; });
                            if (pdfGridRow != null)
                            {
                                // A picture anchored at or past the last grid column makes the
                                // method return rather than continue, so pictures listed after it
                                // are not placed either.
                                if (info.MinCol >= pdfGridRow.Cells.Count)
                                {
                                    return;
                                }
                                PdfGridCell pdfGridCell = pdfGridRow.Cells[info.MinCol];
                                if (pdfGridCell != null)
                                {
                                    int width = ISheet.GetColumnWidth(info.MinCol);
                                    // The anchor column alone takes the picture's width, computed
                                    // as the column count times this column's own width; a
                                    // 100-pixel column with MinCol 2 and MaxCol 5 becomes 300
                                    // pixels.
                                    grid.Columns[info.MinCol].Width = (info.MaxCol - info.MinCol) * MSExcelUtil.widthUnits2Pixel((short)width);//经过试验，单位的值转换为英寸后，再按72ppi，可以转为像素（pdf画布上）


                                    // RowSpan is MaxRow − MinRow with no +1, unlike merges; a
                                    // picture from row 3 to row 7 spans 4 grid rows.
                                    pdfGridCell.RowSpan = info.MaxRow - info.MinRow;
                                    BitmapImage img = new BitmapImage();
                                    img.BeginInit();
                                    MemoryStream ms = new MemoryStream(info.PictureData);
                                    img.StreamSource = ms;
                                    img.EndInit();
                                    if (info.PictureData != null)
                                    {
                                        // The style is cloned because the cell may hold a style
                                        // object shared with other cells, and setting the image
                                        // directly would put it on all of them.
                                        var cellStyle = pdfGridCell.Style.Clone() as PdfGridCellStyle;
                                        cellStyle.BackgroundImage = PdfImage.FromStream(img.StreamSource);
                                        pdfGridCell.Style = cellStyle;
                                    }
                                    // The text is cleared so no cell value is drawn over the
                                    // picture.
                                    pdfGridCell.Value = string.Empty;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Places pictures like CopyGraphicImageWithoutTemplate, but sets ColumnSpan instead of
        /// widening a column. When a picture crosses the first page's column break, its span ends
        /// at that break. Any exception is logged and stops the remaining pictures.
        /// </summary>
        private static void CopyGraphicImage(ISheet ISheet, PdfGrid grid, float pdfWidth, float pdfMargin)
        {
            try
            {
                PdfUnitConvertor unitCvtr = new PdfUnitConvertor();
                List<PictureInfo> pictureInfos = SheetExtend.GetAllPictureInfos(ISheet);

                if (pictureInfos != null && pictureInfos.Count != 0)
                {
                    foreach (var info in pictureInfos)
                    {
                        if (info != null)
                        {
                            PdfGridRow pdfGridRow = grid.Rows.Find(w => { return w.RowIndex == info.MinRow; });
                            if (pdfGridRow != null)
                            {
                                PdfGridCell pdfGridCell = pdfGridRow.Cells[info.MinCol];
                                if (pdfGridCell != null)
                                {
                                    // The break column depends only on the sheet and page size,
                                    // yet it is recomputed for each picture.
                                    int firstpagecolumn = GetPdfFirstPageColumn(ISheet, pdfWidth, pdfMargin);

                                    // A picture starting before the break and ending after it is
                                    // clipped: with a break at column 6 and a picture from column
                                    // 4 to column 9, the span is 2 instead of 5. A picture lying
                                    // fully on one side keeps its full span.
                                    if (info.MinCol < firstpagecolumn && info.MaxCol > firstpagecolumn)
                                    {
                                        pdfGridCell.ColumnSpan = firstpagecolumn - info.MinCol;
                                    }
                                    else
                                    {
                                        pdfGridCell.ColumnSpan = info.MaxCol - info.MinCol;
                                    }
                                    
                                    // As in the other picture methods, the row span has no +1.
                                    pdfGridCell.RowSpan = info.MaxRow - info.MinRow;
                                    BitmapImage img = new BitmapImage();
                                    img.BeginInit();
                                    MemoryStream ms = new MemoryStream(info.PictureData);
                                    img.StreamSource = ms;
                                    img.EndInit();
                                
                                
                                    if (info.PictureData != null)
                                    {
                                        var cellStyle = pdfGridCell.Style.Clone() as PdfGridCellStyle;
                                        cellStyle.BackgroundImage = PdfImage.FromStream(img.StreamSource);
                                        pdfGridCell.Style = cellStyle;
                                    }
                                    pdfGridCell.Value = string.Empty;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
            }
        }


        /// <summary>
        /// Returns the last column index that still fits on the first page. It adds converted
        /// column widths from column 1 onward, up to the first row's cell count, and stops at the
        /// first total above the printable width. Column 0's width is not added to the total, and
        /// the sheet must have a row 0.
        /// </summary>
        private static int GetPdfFirstPageColumn(ISheet sheet, float pdfWidth, float pdfMargin)
        {
            // The margin is subtracted on both sides; a width of 595 with a margin of 40 leaves
            // 515.
            float contentWidth = pdfWidth - 2 * pdfMargin;

            // LastCellNum is one past the last cell index, so it equals the number of columns in
            // row 0.
            short count = sheet.GetRow(0).LastCellNum;
            float width = 0;
            int index = 1;
            for (; index < count; index++)
            {
                int tempWidth = sheet.GetColumnWidth(index);
                width += MSExcelUtil.widthUnits2Pixel((short)tempWidth);
                // With a printable width of 500 and columns 1 to 4 each 200 wide, the totals run
                // 200, 400, 600, breaking at index 3 and returning 2. If the total never exceeds
                // the width, index ends at count and count−1 is returned.
                if (width > contentWidth)
                {
                    break;
                }
            }

            return index-1;
        }
        /// <summary>
        /// Copies merged regions as spans on each region's first cell. Merges whose first row is
        /// not a grid row, or whose first column lies past the grid, are skipped. Sheet row
        /// startIndex sits at grid row firstGridRow; rows above startIndex are not in the grid.
        /// </summary>
        private static void CopyCoveredCells(ISheet sheet, PdfGrid grid, int firstGridRow = 0, int startIndex = 0)
        {
            int num = sheet.NumMergedRegions;
            for (int index = 0; index < num; index++)
            {
                var mergedCell = sheet.GetMergedRegion(index);
                int fstRow = mergedCell.FirstRow;
                int fstCol = mergedCell.FirstColumn;
                int lastRow = mergedCell.LastRow;
                int lastCol = mergedCell.LastColumn;
                // Worked mapping: with firstGridRow 5 and startIndex 30, a merge starting at sheet
                // row 32 lands on grid row 7. A merge starting before startIndex matches no row,
                // and so does one whose mapped row has not been added yet.
                PdfGridRow pdfGridRow = grid.Rows.Find(w => { return fstRow >= startIndex && w.RowIndex == firstGridRow + fstRow - startIndex; });
                if (pdfGridRow != null)
                {
                    // Merges starting at or beyond the grid's column count are skipped rather than
                    // indexing past the row's cells.
                    if (pdfGridRow.Cells.Count <= fstCol)
                    {
                        continue;
                    }
                    PdfGridCell pdfGridCell = pdfGridRow.Cells[fstCol];
                    if (pdfGridCell != null)
                    {
                        if (lastCol >= fstCol)
                        {
                            // Sheet ranges are inclusive, so a merge over columns 2 to 4 spans 3
                            // grid columns.
                            pdfGridCell.ColumnSpan = lastCol - fstCol + 1;
                        }

                        if (lastRow >= fstRow)
                        {
                            // Rows are inclusive the same way, so rows 10 to 11 give a RowSpan of
                            // 2.
                            pdfGridCell.RowSpan = lastRow - fstRow + 1;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes four borders into the grid cell's own style. A side with no sheet border gets a
        /// pen built with a null brush, and every other border style becomes the same 1-thickness
        /// solid black pen.
        /// </summary>
        private static void CopyBorders(ICell cell, PdfGridCell pdfGridCell,IRow topRow,ICell leftCell)
        {
            ICellStyle style = cell.CellStyle;

            PdfBorders borders = pdfGridCell.Style.Borders;

            if (style.BorderBottom == BorderStyle.None)
            {
                borders.Bottom = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = null, Thickness = 1, DashStyle = DashStyles.Solid });
            }
            else
            {
                borders.Bottom = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = (SolidColorBrush)System.Windows.Media.Brushes.Black, Thickness = 1, DashStyle = DashStyles.Solid });
            }

            if (style.BorderTop == BorderStyle.None)
            {
                borders.Top = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = null, Thickness = 1, DashStyle = DashStyles.Solid });
            }
            else
            {
                borders.Top = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = (SolidColorBrush)System.Windows.Media.Brushes.Black, Thickness = 1, DashStyle = DashStyles.Solid });
            }

            if (style.BorderLeft == BorderStyle.None)
            {
                borders.Left = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = null, Thickness = 1, DashStyle = DashStyles.Solid });
            }
            else
            {
                borders.Left = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = (SolidColorBrush)System.Windows.Media.Brushes.Black, Thickness = 1, DashStyle = DashStyles.Solid });
            }

            if (style.BorderRight == BorderStyle.None)
            {
                borders.Right = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = null, Thickness = 1, DashStyle = DashStyles.Solid });
            }
            else
            {
                borders.Right = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen() { Brush = (SolidColorBrush)System.Windows.Media.Brushes.Black, Thickness = 1, DashStyle = DashStyles.Solid });
            }
        }

        /// <summary>
        /// Maps NPOI alignment onto the grid cell's own StringFormat with the same rules as
        /// CopyStyle. The parameter named style is the cell itself, and its CellStyle is read.
        /// </summary>
        private static void CopyAlignment(PdfGridCell pdfGridCell, ICell style)
        {
            ICellStyle cellStyle = style.CellStyle;
            //EXCEL水平对齐方式枚举值(左对齐，居中，右对齐)
            if (cellStyle.Alignment == HorizontalAlignment.Left)
            {
                pdfGridCell.StringFormat.Alignment = PdfTextAlignment.Left;
            }
            else if (cellStyle.Alignment == HorizontalAlignment.Center)
            {
                pdfGridCell.StringFormat.Alignment = PdfTextAlignment.Center;
            }
            else
            {
                pdfGridCell.StringFormat.Alignment = PdfTextAlignment.Right;
            }
            //EXCEL垂直对齐方式枚举值(底端对齐，靠上对齐，居中)
            if (cellStyle.VerticalAlignment == VerticalAlignment.Bottom)
            {
                pdfGridCell.StringFormat.LineAlignment = PdfVerticalAlignment.Bottom;
            }
            else if (cellStyle.VerticalAlignment == VerticalAlignment.Center)
            {
                pdfGridCell.StringFormat.LineAlignment = PdfVerticalAlignment.Middle;
            }
            else
            {
                pdfGridCell.StringFormat.LineAlignment = PdfVerticalAlignment.Top;
            }
        }

        /// <summary>
        /// Copies a solid fill's palette color onto the grid cell's own style. It casts book to
        /// HSSFWorkbook, and it leaves the background unchanged for patterned fills or a missing
        /// palette entry.
        /// </summary>
        private static void CopyBackground(ICell cell,IWorkbook book, PdfGridCell pdfGridCell)
        {
            ICellStyle cellStyle = cell.CellStyle;
            NPOI.HSSF.UserModel.HSSFWorkbook workbook1 = book as NPOI.HSSF.UserModel.HSSFWorkbook;
            short fillForegroundColor = cellStyle.FillForegroundColor;
            NPOI.HSSF.UserModel.HSSFPalette palette = workbook1.GetCustomPalette();
            HSSFColor color = palette.GetColor(fillForegroundColor);
            if (color != null)
            {
                byte[] bytes = color.RGB;

                //填充方式为实心填充
                if (cellStyle.FillPattern == NPOI.SS.UserModel.FillPattern.SolidForeground)
                {
                    var tempColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, bytes[0], bytes[1], bytes[2]));

                    System.Windows.Media.Color color1 = tempColor.Color;
                    pdfGridCell.Style.BackgroundBrush = new PdfSolidBrush(new PdfColor(System.Drawing.Color.FromArgb(color1.A, color1.R, color1.G, color1.B)));
                }
            }
        }

        /// <summary>
        /// Builds a per-cell font from the cell's NPOI font and writes it to the grid cell's style.
        /// It sets bold from the weight, italic, single underline, the family and size, and the
        /// Unicode flag from the cell's text, then sets the text color from the palette. Strikeout
        /// is never set here.
        /// </summary>
        private static void CopyFontStyle(PdfGridCell pdfGridCell, IWorkbook book, ICell cell)
        {
            ICellStyle cellStyle = cell.CellStyle;

            NPOI.HSSF.UserModel.HSSFWorkbook workbook1 = book as NPOI.HSSF.UserModel.HSSFWorkbook;

            IFont font = cellStyle.GetFont(workbook1);

            if (font == null)
            {
                return;
            }
            bool isBold = false;
            bool isItalic = false;
            bool isUnderline = false;
            bool isStrikethrough = false;

            // The NPOI weight is read as an OpenType weight. For example, 700 equals
            // FontWeights.Bold and counts as bold, while 400 is Normal and does not.
            System.Windows.FontWeight weight = System.Windows.FontWeight.FromOpenTypeWeight(font.Boldweight);
            //是否粗体
            if (weight == System.Windows.FontWeights.Bold ||
                weight == System.Windows.FontWeights.DemiBold ||
                weight == System.Windows.FontWeights.ExtraBold ||
                weight == System.Windows.FontWeights.SemiBold ||
                weight == System.Windows.FontWeights.UltraBold)
            {
                isBold = true;

            }



            //是否斜体
            isItalic = font.IsItalic;

            //是否下画线
            if (font.Underline == FontUnderlineType.Single)
            {
                isUnderline = true;
            }

            //字体名，如宋体


            string cellValue = GetCellValue(cell);
            // The sheet font's family is the default; the next lines replace it when the cell text
            // matches the pattern.
            string strFontName = font.FontName;
            System.Text.RegularExpressions.Regex regex = new Regex("[\u4e00-\u9fa5]+");
            if (regex.IsMatch(cellValue))
            {
                // For matching text the family becomes this fixed name, whatever font the sheet
                // uses.
                strFontName = "宋体";
            }

            //字体的大小
            double dSize = font.FontHeightInPoints;

            PdfTrueTypeFont fnt = null;

            System.Drawing.Font f = new System.Drawing.Font(strFontName, (float)dSize,
                    (isBold ? System.Drawing.FontStyle.Bold : 0) |
                    (isItalic ? System.Drawing.FontStyle.Italic : 0) |
                    (isUnderline ? System.Drawing.FontStyle.Underline : 0) |
                    (isStrikethrough ? System.Drawing.FontStyle.Strikeout : 0));
                                                                                  //是否包含双字节
            bool isUnicode = (Encoding.UTF8.GetByteCount(cellValue) == cellValue.Length ? false : true);
            // The Unicode flag is true when UTF-8 needs more bytes than the text has characters.
            // "Total" is 5 characters and 5 bytes, so it stays false; "café" is 4 characters and 5
            // bytes, so it becomes true.
            fnt = new PdfTrueTypeFont(f, isUnicode);
            pdfGridCell.Style.Font = fnt;

            // As in CopyStyle, a color index missing from the palette leaves the text brush
            // unchanged.
            short colorIndex = font.Color;
            NPOI.HSSF.UserModel.HSSFPalette palette = workbook1.GetCustomPalette();
            NPOI.HSSF.Util.HSSFColor colorf = palette.GetColor(colorIndex);
            if (colorf != null)
            {
                byte[] bytes = colorf.RGB;
                var tempColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, bytes[0], bytes[1], bytes[2]));
                System.Windows.Media.Color color1 = tempColor.Color;
                pdfGridCell.Style.TextBrush = new PdfSolidBrush(new PdfColor(System.Drawing.Color.FromArgb(color1.A, color1.R, color1.G, color1.B)));
            }

        }
        /// <summary>
        /// Converts a cell to display text. book is used only for formula cells, which are
        /// evaluated against it, or against the cell's own workbook when it is null.
        /// </summary>
        public static string GetCellValue(ICell cell, IWorkbook book = null)
        {
            string cellValue = "";

            // A null cell is not handled and must be filtered out by the callers, which each test
            // for null before calling.
            switch (cell.CellType)
            {
                case CellType.Blank:
                case CellType.Unknown:
                    {
                        cellValue = string.Empty;
                        break;
                    }
                case CellType.Numeric:
                    {
                        //先对日期格式进行判断处理
                        if (DateUtil.IsCellDateFormatted(cell))
                        {
                            // Date cells are formatted with the cell's Excel format string.
                            // Without one, the current culture's default date text is used.
                            string datafmt = cell.CellStyle.GetDataFormatString();
                            if (!string.IsNullOrEmpty(datafmt))
                            {
                                cellValue = new DataFormatter().FormatCellValue(cell);
                            }
                            else
                            {
                                cellValue = cell.DateCellValue.ToString();
                            }
                        }
                        else
                        {
                            // A non-date number with an explicit format other than "General" is
                            // formatted with that pattern.
                            string datafmt = cell.CellStyle.GetDataFormatString();//如["###,##0.000000"],["#,##0.00%"]等
                            if (!string.IsNullOrEmpty(datafmt) && !datafmt.Equals("General"))
                            {
                                cellValue = new NPOI.SS.Util.DecimalFormat(datafmt).Format(cell.NumericCellValue);
                            }
                            else
                            {
                                // Without a format the double's ToString follows the current
                                // culture, so 1234.5 may come out as "1234,5" where a comma is the
                                // decimal separator.
                                cellValue = cell.NumericCellValue.ToString();
                            }
                        }
                        break;
                    }
                case CellType.String:
                    {
                        cellValue = cell.StringCellValue;
                        break;
                    }
                case CellType.Formula:
                    {
                        // EvaluateInCell writes the result into the cell and replaces the formula,
                        // so the workbook itself changes and later reads see a plain value. The
                        // HSSF evaluator is used, so the workbook must be an .xls workbook.
                        cell = new NPOI.HSSF.UserModel.HSSFFormulaEvaluator(book ?? cell.Sheet.Workbook).EvaluateInCell(cell);
                        // A numeric result uses ToString, an error result becomes the text "0",
                        // and any other result uses the cell's own ToString.
                        if (cell.CellType == CellType.Numeric)
                            cellValue = cell.NumericCellValue.ToString();
                        else if (cell.CellType != CellType.Error)
                            cellValue = cell.ToString();
                        else
                            cellValue = "0";
                        break;
                    }
                case CellType.Boolean:
                    {
                        bool b = cell.BooleanCellValue;
                        // bool.ToString gives "True" or "False".
                        cellValue = b.ToString();
                        break;
                    }
                default:
                    {
                        // Any other cell type falls back to the cell's own ToString.
                        cellValue = cell.ToString();
                        break;
                    }
            }

            return cellValue;
        }
        /// <param name="books">实际页面</param>
        /// <param name="sheets">实际页面</param>
        public static void GridCellsToPdf(IWorkbook[] books, ISheet[] sheets, float pagewidth, float pageheight, float margin, int ccount, string fileName)
        {
            // The arrays are read as title, data and footer at indexes 0, 1 and 2; with fewer than
            // three entries in either array, nothing is written and the method returns. Entries
            // past index 2 are ignored.
            if (books.Length < 3 || sheets.Length < 3)
            {
                return;
            }
            PdfDocument pdf = new PdfDocument();

            // Page settings are set before InitPdfDoc so that every page it adds uses this size
            // and margin.
            pdf.PageSettings = new PdfPageSettings(new System.Drawing.SizeF(pagewidth, pageheight), margin);
            InitPdfDoc(ref pdf, books, sheets, ccount, margin, pageheight);

            pdf.Save(fileName);
        }

        
        /// <summary>
        /// Splits the sheet's rows into consecutive chunks by height. Heights of non-null rows are
        /// added up, and the row that reaches maxDataHeight − 15 closes the chunk, as does the
        /// sheet's last row. With a budget of 300 and 20-unit rows, row 14 brings the total to 300,
        /// which is at least 285, so the first chunk is rows 0–14. Null rows add no height but are
        /// counted in a chunk.
        /// </summary>
        private static List<DataItem> GetDataItems(float maxDataHeight, ISheet sheets, PdfUnitConvertor univconv)
        {
            List<DataItem> dataItems = new List<DataItem>();

            int rowCount = sheets.LastRowNum + 1;
            float height = 0;
            // The first chunk starts at row 0; its RowCount is filled in only when the chunk
            // closes.
            DataItem dataItem = new DataItem() { StartRowIndex = 0 };
            for (int r = 0; r < rowCount; r++)
            {
                IRow row = sheets.GetRow(r);
                if (row != null)
                {
                    height += univconv.ConvertToPixels((float)row.HeightInPoints, PdfGraphicsUnit.Point);
                    if (height >= maxDataHeight - 15 || r == rowCount - 1)
                    {
                        // The running height resets, so each chunk is measured on its own.
                        height = 0;
                        if (dataItems.Count == 0)
                        {
                            dataItem.RowCount = r + 1;
                            dataItems.Add(dataItem);
                        }
                        else
                        {
                            // Each later chunk starts right after the previous one ends and runs
                            // through the current row.
                            int index = dataItems[dataItems.Count - 1].StartRowIndex + dataItems[dataItems.Count - 1].RowCount;
                            dataItems.Add(new DataItem() { StartRowIndex = index, RowCount = r - index + 1 });
                        }
                    }
                }
            }
            return dataItems;
        }
        
        /// <summary>
        /// Reserves the combined height of the title and footer rows and gives the rest of the page
        /// to data rows. The data rows are then cut into chunks, and each chunk gets a new page
        /// with its own grid of title rows, chunk rows and footer rows. For example, a page height
        /// of 842, a margin of 36, a 100-unit title and a 50-unit footer leave 620 for data.
        /// </summary>
        private static void InitPdfDoc(ref PdfDocument pdfDocument, IWorkbook[] books, ISheet[] sheets, int columnCount, float margin, float pageheight)
        {
            if (pdfDocument == null || books == null || sheets == null || books.Length < 3 || sheets.Length < 3)
            {
                return;
            }

            PdfUnitConvertor univconv = new PdfUnitConvertor();
            IWorkbook title = books[0];
            IWorkbook data = books[1];
            IWorkbook foot = books[2];

            ISheet titleSheet = sheets[0];
            ISheet dataSheet = sheets[1];
            ISheet footSheet = sheets[2];

            // Despite its name, this total also includes the footer rows added in the second loop.
            float headsheiht = 0;
            for (int r = 0; r < titleSheet.LastRowNum + 1; r++)
            {
                IRow row = titleSheet.GetRow(r);
                if (row != null)
                {
                    headsheiht += univconv.ConvertToPixels((float)row.HeightInPoints, PdfGraphicsUnit.Point);
                }
            }
            for (int r = 0; r < footSheet.LastRowNum + 1; r++)
            {
                IRow row = footSheet.GetRow(r);
                if (row != null)
                {
                    headsheiht += univconv.ConvertToPixels((float)row.HeightInPoints, PdfGraphicsUnit.Point);
                }
            }
            List<DataItem> dataItems = GetDataItems(pageheight - 2 * margin - headsheiht, dataSheet, univconv);
            // When the data sheet yields no chunks, no page is added.
            if (dataItems.Count == 0)
            {
                return;
            }
            // Starting with the first chunk's own count means page one is never padded.
            int lastPageRowCount = dataItems[0].RowCount;
            for (int i = 0; i < dataItems.Count; i++)
            {
                PdfPage page = pdfDocument.Pages.Add();
                PdfGrid grid = new PdfGrid();
                grid.Style.AllowHorizontalOverflow = true;
                grid.Style.HorizontalOverflowType = PdfHorizontalOverflowType.NextPage;
                grid.RepeatHeader = false;
                grid.Columns.Add(columnCount);

                // Title rows go in first with no page numbers, because page and pageCount keep
                // their zero defaults.
                AddSheetData2PdfGrid(ref grid, title, titleSheet, columnCount, 0, titleSheet.LastRowNum + 1);
                // A page whose chunk is two or more rows shorter than the previous chunk is drawn
                // with the previous count instead. On a short final page this pads the grid.
                // For example, chunks of 30, 30 and 8 rows draw 30 data rows on page three, and
                // the 22 rows past the sheet end come out blank at the last real row's height.
                AddSheetData2PdfGrid(ref grid, data, dataSheet, columnCount, dataItems[i].StartRowIndex,
                    lastPageRowCount - dataItems[i].RowCount >= 2 ? lastPageRowCount : dataItems[i].RowCount,
                    0, 0);
                // The footer gets the page number i + 1 and the chunk count as the total. The
                // total counts chunks, not any extra pages the layout adds when a grid overflows.
                AddSheetData2PdfGrid(ref grid, foot, footSheet, columnCount, 0, footSheet.LastRowNum + 1, i + 1, dataItems.Count);

                PdfGridLayoutFormat layout = new PdfGridLayoutFormat();
                layout.Layout = PdfLayoutType.Paginate;
                layout.Break = PdfLayoutBreakType.FitElement;
                // Each grid is drawn at the top of its own page.
                grid.Draw(page, new System.Drawing.PointF(0, 0), layout);
                // This count is kept as the comparison value for the next page's padding check.
                lastPageRowCount = dataItems[i].RowCount;
            }
        }
        
        /// <summary>
        /// Unlike the page-aware variant, the picture spans MaxCol − MinCol columns without
        /// clipping. Sheet row startIndex sits at grid row firstGridRow, as in CopyCoveredCells.
        /// </summary>
        private static void CopyGraphicImage(ISheet ISheet, PdfGrid grid, int firstGridRow = 0, int startIndex = 0)
        {
            try
            {
                PdfUnitConvertor unitCvtr = new PdfUnitConvertor();
                List<PictureInfo> pictureInfos = SheetExtend.GetAllPictureInfos(ISheet);

                if (pictureInfos != null && pictureInfos.Count != 0)
                {
                    foreach (var info in pictureInfos)
                    {
                        if (info != null)
                        {
                            // A picture anchored before startIndex matches no row, and so does one
                            // whose mapped grid row has not been added yet.
                            PdfGridRow pdfGridRow = grid.Rows.Find(w => { return info.MinRow >= startIndex && w.RowIndex == firstGridRow + info.MinRow - startIndex; });
                            if (pdfGridRow != null)
                            {
                                // A picture whose MaxCol reaches or passes the row's cell count
                                // makes the method return, so pictures listed after it are not
                                // placed either.
                                if (info.MaxCol >= pdfGridRow.Cells.Count)
                                {
                                    return;
                                }
                                PdfGridCell pdfGridCell = pdfGridRow.Cells[info.MinCol];
                                if (pdfGridCell != null)
                                {
                                    pdfGridCell.ColumnSpan = info.MaxCol - info.MinCol;
                                    pdfGridCell.RowSpan = info.MaxRow - info.MinRow;
                                    BitmapImage img = new BitmapImage();
                                    img.BeginInit();
                                    MemoryStream ms = new MemoryStream(info.PictureData);
                                    img.StreamSource = ms;
                                    img.EndInit();
                                    if (info.PictureData != null)
                                    {
                                        // The style is cloned before the image is set, so the
                                        // picture does not appear on other cells that share the
                                        // style object.
                                        var cellStyle = pdfGridCell.Style.Clone() as PdfGridCellStyle;
                                        cellStyle.BackgroundImage = PdfImage.FromStream(img.StreamSource);
                                        pdfGridCell.Style = cellStyle;
                                    }
                                    pdfGridCell.Value = string.Empty;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
            }
        }
        
        /// <summary>
        /// Appends rowCount sheet rows, starting at startIndex, to the grid and fills each cell
        /// with its own background, font, alignment, borders and text. It then applies this sheet's
        /// pictures and merges, mapped through the grid row where this block starts. When pageCount
        /// &gt; 0, the last row's last two cells show the page label and number.
        /// </summary>
        private static void AddSheetData2PdfGrid(ref PdfGrid pdfGrid, IWorkbook book, ISheet sheet, int columnCount, int startIndex, int rowCount, int page = 0, int pageCount = 0)
        {
            // Widths are rewritten on every call, so in InitPdfDoc the footer sheet, added last,
            // sets the column widths of each page's grid.
            for (int c = 0; c < columnCount; c++)
            {
                float t_width = 0f;
                t_width = MSExcelUtil.widthUnits2Pixel((short)sheet.GetColumnWidth(c));
                pdfGrid.Columns[c].Width = t_width;
            }
            // Null rows take the height of the last non-null row; before any such row they stay 1
            // unit tall.
            float rowHeight = 1;
            IRow topRow = null;
            // Sheet row startIndex goes to the grid row after those already added (a title's).
            int firstGridRow = pdfGrid.Rows.Count;
            // Rows past the sheet's end, which come from the padding in InitPdfDoc, come back null
            // from GetRow and are added as blank rows.
            for (int r = startIndex; r < startIndex + rowCount; r++)
            {
                PdfGridRow gridRow = pdfGrid.Rows.Add();
                IRow rows = sheet.GetRow(r);
                if (rows != null)
                {
                    PdfUnitConvertor unitCvtr = new PdfUnitConvertor();
                    gridRow.Height = unitCvtr.ConvertToPixels((float)rows.HeightInPoints, PdfGraphicsUnit.Point);
                    rowHeight = gridRow.Height;
                    ICell leftCell = null;
                    for (int c = 0; c < columnCount; c++)
                    {
                        ICell cell = rows.GetCell(c);
                        if (cell != null)
                        {
                            PdfGridCell gridCell = gridRow.Cells[c];
                            gridCell.Style.Borders.IsShow = true;
                            // All four helpers write into this cell's own style, and here every
                            // cell gets a per-cell font, not only cells matching a pattern.
                            CopyBackground(cell, book, gridCell);
                            CopyFontStyle(gridCell, book, cell);//用于单行单列-文本单元格
                            CopyAlignment(gridCell, cell);
                            CopyBorders(cell, gridCell, topRow, leftCell);
                            string cellValue = string.Empty;

                            // On the last row of a footer block, columns columnCount−2 and
                            // columnCount−1 get the label and the page text, and other cells on
                            // that row get empty text. With 8 columns on page 2 of 5, column 6
                            // shows "Page No." and column 7 shows "2 of 5".
                            if (pageCount > 0 && r == startIndex + rowCount - 1)
                            {
                                if (c == columnCount - 2)
                                {
                                    cellValue = "Page No.";
                                }
                                if (c == columnCount - 1)
                                {
                                    cellValue = page.ToString() + " of " + pageCount.ToString();
                                }
                            }
                            else
                            {
                                cellValue = GetCellValue(cell);
                            }
                            gridCell.Value = cellValue;
                        }
                        // leftCell holds the previous column's cell, which is null where that cell
                        // is missing.
                        leftCell = cell;
                    }
                    topRow = rows;
                }
                else
                {
                    
                        // For a missing row, every cell is emptied and its borders are hidden.
                        for (int c = 0; c < columnCount; c++)
                        {
                            PdfGridCell gridCell = gridRow.Cells[c];
                            gridCell.Style.Borders.IsShow = false;
                            gridCell.Value = "";
                        }
                    gridRow.Height = rowHeight;
                }
               
            }
            // Pictures and merges are applied right after this block's rows exist and before later
            // blocks are added. Anything mapped past the block's last row therefore finds no grid
            // row. Because merges come second, a merge whose first cell is a picture's anchor cell
            // overrides the picture's spans.
            CopyGraphicImage(sheet, pdfGrid, firstGridRow, startIndex);
            CopyCoveredCells(sheet, pdfGrid, firstGridRow, startIndex);
        }


        /// <summary>
        /// Single-sheet export that styles each cell on its own with the same helpers as
        /// AddSheetData2PdfGrid, instead of using shared registered styles. Pictures and merges use
        /// grid row equal to sheet row. There is no exception handling, so a failure propagates to
        /// the caller before Close is reached.
        /// </summary>
        public static void GridCellToPdf(this IWorkbook book, ISheet sheet, float pagewidth, float pageheight, float margin, int ccount,
            string fileName)
        {
            PdfDocument pdf = new PdfDocument();

            pdf.PageSettings = new PdfPageSettings(new System.Drawing.SizeF(pagewidth, pageheight), margin);
            PdfPage page = pdf.Pages.Add();
            PdfGrid grid = new PdfGrid();

            PdfUnitConvertor unitCvtr = new PdfUnitConvertor();
            grid.Style.AllowHorizontalOverflow = true;
            grid.Style.HorizontalOverflowType = PdfHorizontalOverflowType.NextPage;
            grid.RepeatHeader = false;
            // As in the other exports, sheet cells at column ccount or beyond are not copied.
            grid.Columns.Add(ccount);
            int rcount = sheet.LastRowNum + 1;
            int index = 0;
            for (int i = 0; i < ccount; i++)
            {
                float t_width = 0f;
                t_width = MSExcelUtil.widthUnits2Pixel((short)sheet.GetColumnWidth(i));
                grid.Columns[index].Width = t_width;
                index++;
            }

            // topRow and leftCell track the cell above and to the left as the loops advance, and
            // are passed into CopyBorders.
            IRow topRow = null;
            for (int r = 0; r < rcount; r++)
            {
                // A grid row is added for every sheet row, even a null one, so picture and merge
                // lookups by sheet row number line up.
                PdfGridRow gridRow = grid.Rows.Add();
                IRow rows = sheet.GetRow(r);
                if (rows != null)
                {
                    gridRow.Height = unitCvtr.ConvertToPixels((float)rows.HeightInPoints, PdfGraphicsUnit.Point);
                    ICell leftCell = null;
                    for (int c = 0; c < ccount; c++)
                    {
                        ICell cell = rows.GetCell(c);
                        if (cell != null)
                        {
                            PdfGridCell gridCell = gridRow.Cells[c];
                            gridCell.Style.Borders.IsShow = true;
                            CopyBackground(cell, book, gridCell);
                            CopyFontStyle(gridCell, book, cell);//用于单行单列-文本单元格
                            CopyAlignment(gridCell, cell);
                            CopyBorders(cell, gridCell, topRow, leftCell);

                            gridCell.Value = GetCellValue(cell);

                        }
                        else
                        {
                            // Missing cells get their borders hidden so empty areas draw without
                            // lines.
                            gridRow.Cells[c].Style.Borders.IsShow = false;
                        }
                        leftCell = cell;
                    }
                    topRow = rows;
                }
            }
            // With the default offsets of zero, each picture's MinRow is used directly as the grid
            // row index.
            CopyGraphicImage(sheet, grid);
            CopyCoveredCells(sheet, grid);

            PdfGridLayoutFormat layout = new PdfGridLayoutFormat();
            layout.Layout = PdfLayoutType.Paginate;
            layout.Break = PdfLayoutBreakType.FitElement;
            grid.Draw(page, new System.Drawing.PointF(0, 0), layout);//设置表格的位置

            pdf.Save(fileName);
            // The document is closed only after a successful save.
            pdf.Close();
        }
        #endregion
    }
}
