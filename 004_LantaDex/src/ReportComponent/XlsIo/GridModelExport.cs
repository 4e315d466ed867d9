/*
 * Exports a grid control's model into an NPOI workbook, either binary HSSF (.xls) or XSSF (.xlsx),
 * and writes a workbook to disk. ExportToExcel first widens the selected range, then creates the
 * sheet rows with converted heights, sets column widths and places images, and only then builds
 * each cell through SetSheetCell. SetSheetCell turns the grid cell's font, alignment, fill and
 * border thickness into clone descriptions, which the shared CellStyleInstancecs turns into
 * workbook fonts and styles. It also handles covered (merged) cells and writes numbers, booleans,
 * text or formulas. Grid indices are 1-based and sheet indices are 0-based, so every sheet access
 * subtracts one.
 */
using System;
using System.Windows;
using System.Windows.Media;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using System.Windows.Media.Imaging;
using System.IO;
using System.Linq;
using NPOI.XSSF.Util;
using NPOI.HSSF.Util;
using DIAView.Common.Helpers;
using System.Windows.Controls;
using NPOI.SS.Formula.Functions;
using LantaDex.ReportComponent.GridFormulas;


namespace LantaDex.ReportComponent.XlsIo
{
    /// <summary>
    /// Holds the target workbook, the style factory bound to it and a pixel converter; the
    /// parameterless constructor leaves all three null, and with that SaveExcel does nothing.
    /// </summary>
    class GridModelExport
    {
        /// <summary>
        /// Builds fonts and cell styles from clone descriptions for the workbook it was created
        /// with, so sheets passed in should come from that same workbook.
        /// </summary>
        private CellStyleInstancecs cellStyleInstance;
        private IWorkbook Workbook;
        /// <summary>
        /// Converts grid pixel heights to points for sheet row heights.
        /// </summary>
        public PdfUnitConvertor univconv;

        public GridModelExport()
        {
        }

        /// <summary>
        /// Wraps an existing workbook; styles and pictures created later are added to this book.
        /// </summary>
        public GridModelExport(IWorkbook book)
        {
            cellStyleInstance = new CellStyleInstancecs(book);
            Workbook = book;
            univconv = new PdfUnitConvertor();
        }

        /// <summary>
        /// Excel97to2003 gets a binary HSSF workbook; every other version gets XSSF.
        /// </summary>
        public GridModelExport(ExcelVersion excelVersion)
        {
            if (excelVersion == ExcelVersion.Excel97to2003)
                Workbook = new HSSFWorkbook();
            else
                Workbook = new XSSFWorkbook();
            cellStyleInstance = new CellStyleInstancecs(Workbook);
            univconv = new PdfUnitConvertor();
        }

        /// <summary>
        /// Writes view.Workbook, not this instance's Workbook; the cellStyleInstance check only
        /// rejects an instance built with the parameterless constructor.
        /// </summary>
        public void SaveExcel(DiaViewMainControl view, string path, Boolean isAddMD5=false)
        {
            if (view.Workbook == null || cellStyleInstance == null)
                return;

            // FileMode.Create overwrites any existing file at path.
            FileStream fileStream = new FileStream(path, FileMode.Create);
            if (isAddMD5)
            {
                // Runs before Write so that whatever it adds to the workbook is part of the saved
                // file.
                ImportExportExcelNew.AddMD5Code(view.Workbook);
            }
            view.Workbook.Write(fileStream);
            fileStream.Close();
        }

        /// <summary>
        /// Rows must exist before the cell loop, because each cell is created on workSheet.GetRow(r
        /// - 1), and CopyRowHeightToSheet is what creates them. Example: grid cell (3, 2) becomes
        /// sheet row 2, cell index 1.
        /// </summary>
        public void ExportToExcel(GridControl.GridModel gridModel, GridControl.GridRangeInfo gridRange, ISheet workSheet, int i)
        {
            // Turns whole-column, whole-row or whole-table selections into concrete cell bounds so
            // the loops below have finite limits.
            gridRange = GetExpandedRange(gridRange, gridModel);
            CopyRowHeightToSheet(gridModel, workSheet);
            CopyColumnWidthToSheet(gridModel, workSheet);
            CopyImageToSheet(gridModel, workSheet);
            for (int r = gridRange.Top; r <= gridRange.Bottom; r++)
            {
                for (int c = gridRange.Left; c <= gridRange.Right; c++)
                {
                    // CreateCell on an existing row replaces any cell already at that index.
                    ICell cell = workSheet.GetRow(r - 1).CreateCell(c - 1);
                    // Passes isMerge as true, so covered grid cells become merged sheet regions
                    // here.
                    SetSheetCell(gridModel[r, c], cell, workSheet, gridModel, true);
                }
            }
        }
        
        /// <summary>
        /// Styles one sheet cell from a grid cell and, when isSetValue is true, also writes its
        /// value. When isSetValue is false, only the style is built, and the grid's number format
        /// is applied. isMerge turns on the covered-cell handling; without it, every cell gets its
        /// own style and value.
        /// </summary>
        public void SetSheetCell(GridControl.GridStyleInfo gridCell, ICell cell, ISheet workSheet, GridControl.GridModel gridModel, bool isMerge, bool isSetValue = true)
        {
            var str = gridCell.FormattedText;
            var isBold =
                gridCell.Font.FontWeight == System.Windows.FontWeights.Bold;
            var isItalic =
                gridCell.Font.FontStyle == System.Windows.FontStyles.Italic;
            // Only the exact Underline decoration collection maps to a single underline; null and
            // every other decoration map to None.
            byte isUnderLine =
                gridCell.Font.TextDecorations == System.Windows.TextDecorations.Underline
                        ? (byte)FontUnderlineType.Single
                        : gridCell.Font.TextDecorations == null
                        ? (byte)FontUnderlineType.None
                        : (byte)FontUnderlineType.None;

            var fontsize = gridCell.Font.FontSize;
            var fntName = gridCell.Font.FontFamily.Source;


            // Foreground must be a SolidColorBrush, because sfc.Color is read without a null
            // check.
            var sfc = gridCell.Foreground as System.Windows.Media.SolidColorBrush;
            short strcolor = GetXLColour(sfc.Color, workSheet);


            FontClone clone = new FontClone
            {
                IsBold = isBold,
                IsItalic = isItalic,
                Underline = (FontUnderlineType)isUnderLine,
                FontHeightInPoints = fontsize,
                Color = strcolor,
                FontName = fntName
            };
            // The font is built from the clone through the shared style factory rather than
            // created directly on the workbook.
            IFont font = cellStyleInstance.CreateFont(clone);
            CellStyleClone cl = new CellStyleClone();
            // Center and Left map directly; Right, Stretch and any other value all become Right.
            if (gridCell.HorizontalAlignment == System.Windows.HorizontalAlignment.Center)
                cl.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            else if (gridCell.HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
                cl.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            else
                cl.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;

            //垂直
            if (gridCell.VerticalAlignment == System.Windows.VerticalAlignment.Center)
                cl.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            else if (gridCell.VerticalAlignment == System.Windows.VerticalAlignment.Top)
                cl.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Top;
            else
                cl.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Bottom;

            // 背景
            // Cell backcolour
            System.Windows.Media.SolidColorBrush sf =
                gridCell.Background as System.Windows.Media.SolidColorBrush;

            // Fill is set only for a solid brush whose RGB differs from white; alpha is ignored.
            // Example: a yellow brush gets a palette index and a solid fill, while white or a
            // gradient leaves the cell unfilled.
            if (sf != null)
            {
                if (!System.Windows.Media.Brushes.White.Color.R.Equals(sf.Color.R) ||
                    !System.Windows.Media.Brushes.White.Color.G.Equals(sf.Color.G) ||
                    !System.Windows.Media.Brushes.White.Color.B.Equals(sf.Color.B))
                {
                    cl.FillForegroundColor = GetXLColour(sf.Color, workSheet);
                    cl.FillPattern = FillPattern.SolidForeground;
                }
            }

            //Border
            if (gridCell.Borders != null)
            {
                // Each empty thickness string counts as 0; double.Parse uses the current culture,
                // and any other non-numeric text throws FormatException.
                double bottom = double.Parse(string.IsNullOrEmpty(gridCell.Borders.BottomThickness) ? "0" : gridCell.Borders.BottomThickness);
                double top = double.Parse(string.IsNullOrEmpty(gridCell.Borders.TopThickness) ? "0" : gridCell.Borders.TopThickness);
                double left = double.Parse(string.IsNullOrEmpty(gridCell.Borders.LeftThickness) ? "0" : gridCell.Borders.LeftThickness);
                double right = double.Parse(string.IsNullOrEmpty(gridCell.Borders.RightThickness) ? "0" : gridCell.Borders.RightThickness);

                // Thickness at or below 0.15 gives no border, up to 1.5 gives Thin, and above that
                // gives Medium. Example: 0.1 gives none, 1 gives Thin, 2 gives Medium. The same
                // rule repeats for each side.
                if (bottom > 0.15)
                {
                    if (bottom - 1.5 < Double.Epsilon)
                        cl.BorderBottom = BorderStyle.Thin;
                    else
                        cl.BorderBottom = BorderStyle.Medium;
                }

                if (left > 0.15)
                {
                    if (left - 1.5 < Double.Epsilon)
                        cl.BorderLeft = BorderStyle.Thin;
                    else
                        cl.BorderLeft = BorderStyle.Medium;
                }

                if (right > 0.15)
                {

                    if (right - 1.5 < Double.Epsilon)
                        cl.BorderRight = BorderStyle.Thin;
                    else
                        cl.BorderRight = BorderStyle.Medium;
                }

                if (top > 0.15)
                {

                    if (top - 1.5 < Double.Epsilon)
                        cl.BorderTop = BorderStyle.Thin;
                    else
                        cl.BorderTop = BorderStyle.Medium;
                }
            }



            // The font is attached to the clone last, just before the clone is turned into a real
            // style.
            cl.Font = font;

            // The number format is applied only on the style-only path; an empty format string
            // becomes "General".
            if (!isSetValue && gridCell.Format != null)
            {
                IDataFormat format = workSheet.Workbook.CreateDataFormat();
                cl.DataFormat = format.GetFormat((gridCell.Format == string.Empty) ? "General" : gridCell.Format);
            }
            ICellStyle cellstyle = cellStyleInstance.CreateCellStyle(cl);

            // Looks up the covered (merged) range that contains this grid cell, if there is one.
            var coverCell = gridModel.CoveredCells.GetCoveredCell(gridCell.RowIndex, gridCell.ColumnIndex);
            // Only the top-left anchor of a covered range creates the merge; other cells in the
            // range are handled after this block.
            if (coverCell != null && coverCell.Top == gridCell.RowIndex && coverCell.Left == gridCell.ColumnIndex && isMerge)
            {
                var range = GridControl.GridRangeInfo.Cells(coverCell.Top, coverCell.Left, coverCell.Bottom, coverCell.Right);
                // A covered range of a single cell is not merged, and its cell is left without the
                // new style.
                if (range.Height > 1 || range.Width > 1)
                {
                    // CellRangeAddress takes first row, last row, first column, last column, all
                    // 0-based. Example: grid rows 2–3 and columns 4–6 become (1, 2, 3, 5).
                    var cra = new CellRangeAddress(range.Top - 1, range.Bottom - 1, range.Left - 1, range.Right - 1);
                    // Merged regions lying wholly inside the new range are removed first, so the
                    // new region does not overlap an old one.
                    UnMergeCell(workSheet, range);
                    workSheet.AddMergedRegion(cra);
                    cell.CellStyle = cellstyle;
                    // Excel draws a merged region's border from the styles of its edge cells, so
                    // the anchor style is copied onto every cell of each bordered edge.
                    // BorderStyle.None is 0. Sheet rows that do not exist are skipped, and missing
                    // cells are created.
                    if (cl.BorderLeft != 0)
                    {

                        for (int i = range.Top; i <= range.Bottom; i++)
                        {
                            var row = workSheet.GetRow(i - 1);
                            if (row != null)
                            {
                                var c = row.GetCell(range.Left - 1);
                                if (c == null)
                                {
                                    c = row.CreateCell(range.Left - 1);
                                }
                                c.CellStyle = cellstyle;
                            }
                        }
                    }

                    if (cl.BorderRight != 0)
                    {

                        for (int i = range.Top; i <= range.Bottom; i++)
                        {
                            var row = workSheet.GetRow(i - 1);
                            if (row != null)
                            {
                                var c = row.GetCell(range.Right - 1);
                                if (c == null)
                                {
                                    c = row.CreateCell(range.Right - 1);
                                }
                                c.CellStyle = cellstyle;
                            }
                        }
                    }

                    if (cl.BorderTop != 0)
                    {

                        var row = workSheet.GetRow(range.Top - 1);
                        if (row != null)
                        {
                            for (int i = range.Left; i <= range.Right; i++)
                            {
                                var c = row.GetCell(i - 1);
                                if (c == null)
                                {
                                    c = row.CreateCell(i - 1);
                                }
                                c.CellStyle = cellstyle;
                            }
                        }
                    }
                    if (cl.BorderBottom != 0)
                    {

                        var row = workSheet.GetRow(range.Bottom - 1);
                        if (row != null)
                        {
                            for (int i = range.Left; i <= range.Right; i++)
                            {
                                var c = row.GetCell(i - 1);
                                if (c == null)
                                {
                                    c = row.CreateCell(i - 1);
                                }
                                c.CellStyle = cellstyle;
                            }
                        }
                    }

                    // With no border at all, the style goes onto every cell of the region, so fill
                    // and font cover the whole merged area.
                    if (cl.BorderBottom == 0 && cl.BorderTop == 0 && cl.BorderLeft == 0 && cl.BorderRight == 0)
                    {

                        for (int i = range.Top; i <= range.Bottom; i++)
                        {
                            var row = workSheet.GetRow(i - 1);
                            if (row != null)
                            {
                                for (int ii = range.Left; ii <= range.Right; ii++)
                                {
                                    var c = row.GetCell(ii - 1);
                                    if (c == null)
                                    {
                                        c = row.CreateCell(ii - 1);
                                    }
                                    c.CellStyle = cellstyle;
                                }
                            }
                        }
                    }
                }
            }
            else
                cell.CellStyle = cellstyle;
            // A non-anchor covered cell copies the anchor's style and gets no value. This depends
            // on the anchor's row and cell already existing in the sheet, which the top-left-first
            // loop in ExportToExcel ensures when the anchor lies inside the exported range.
            if (coverCell != null && (coverCell.Left != gridCell.ColumnIndex || coverCell.Top != gridCell.RowIndex) && isMerge)
            {
                var ceslstyle = workSheet.GetRow(coverCell.Top - 1).GetCell(coverCell.Left - 1).CellStyle;
                cell.CellStyle = ceslstyle;
                return;
            }

            //添加换行符
            if (gridCell.TextWrapping == System.Windows.TextWrapping.Wrap && gridCell.TextTrimming == System.Windows.TextTrimming.None)
                cell.CellStyle.WrapText = true;
            else
                cell.CellStyle.WrapText = false;


            // The value is tried as an int, then as a double, then as a bool, and otherwise is
            // stored as text, all with current-culture parsing. Example: "12" becomes numeric 12,
            // "1.5" becomes 1.5, "True" becomes a boolean, and "abc" becomes a string.
            if (isSetValue)
            {
                var strValue = str.ToString();
                int intVal;
                double doubVal;
                bool boolVal;
                if (int.TryParse(strValue, out intVal))
                    cell.SetCellValue(intVal);
                else if (double.TryParse(strValue, out doubVal))
                    cell.SetCellValue(doubVal);
                else if (bool.TryParse(strValue, out boolVal))
                    cell.SetCellValue(boolVal);
                else
                {
                    cell.SetCellType(CellType.String);
                    cell.SetCellValue(strValue);
                }

                //新增 保存公式，判断是否为公式
                var str1 = gridCell.CellValue.ToString();
                // A raw cell value starting with "=" is written as a real formula with the "="
                // removed. If the text contains a history or RTV function, which only the grid's
                // own engines know, the cell keeps the formatted text written above instead.
                if (str1.StartsWith("="))
                {
                    if (!(HistoryFunctionEngine.GetInstance().IsContainFunc(str1.Substring(1)) || RTVFunctionEngine.GetInstance().IsContainFuncs(str1.Substring(1))))
                    {
                        // Setting the cell to Blank first clears the value written above before
                        // its type is switched to Formula.
                        cell.SetCellType(CellType.Blank);
                        cell.SetCellType(CellType.Formula);
                        cell.SetCellFormula(str1.Substring(1));
                    }
                }
            }
        }

        /// <summary>
        /// Find the closest matching colour available in the HSSF pallette
        /// </summary>
        /// <param name="SystemColour"></param>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public short GetXLColour(System.Windows.Media.Color SystemColour, ISheet sheet)
        {
            // For HSSF it looks for an exact palette match first. If there is none, it adds the
            // colour, and if adding throws, it takes the nearest palette colour. If that also
            // yields nothing, it returns 0.
            if ((sheet.Workbook != null) && sheet.Workbook is HSSFWorkbook)
            {
                HSSFWorkbook hssf = sheet.Workbook as HSSFWorkbook;

                short s = 0;
                var HSSFColour = hssf.GetCustomPalette().FindColor(SystemColour.R, SystemColour.G, SystemColour.B);
                if (HSSFColour == null)
                {
                    try
                    {
                        HSSFColour = hssf.GetCustomPalette().AddColorExt(
                            SystemColour.R,
                            SystemColour.G,
                            SystemColour.B);
                    }
                    catch
                    {
                        HSSFColour =
                            hssf.GetCustomPalette().FindSimilarColor(SystemColour.R, SystemColour.G,
                                                                     SystemColour.B);
                    }

                    if (HSSFColour != null)
                        s = HSSFColour.Indexed;
                }
                else
                {
                    s = HSSFColour.Indexed;
                }
                return s;
            }
            // For XSSF, font colour and fill colour both get index 0 from here.
            return 0; //NPOI 2.0 supports RGB Colors for xlsx sheet
        }

        /// <summary>
        /// Grid row 0 is skipped; grid row i becomes sheet row i - 1, so a grid with RowCount 10
        /// gets sheet rows 0–8. CreateRow replaces any existing row, which drops cells already on
        /// it. This is why ExportToExcel calls it before creating cells.
        /// </summary>
        private void CopyRowHeightToSheet(GridControl.GridModel gridModel, ISheet workSheet)
        {
            if (gridModel == null)
                throw new ArgumentNullException("grid");
            if (workSheet == null)
                throw new ArgumentNullException("sheet");

            //Copy row height
            for (int i = 1; i < gridModel.RowCount; i++)
            {
                var irow = workSheet.CreateRow(i - 1);
                irow.HeightInPoints = univconv.ConvertFromPixels((float)gridModel.RowHeights[i], PdfGraphicsUnit.Point);
            }
        }
        /// <summary>
        /// The width in characters is (pixels - 5) / 7, rounded to two decimals and capped at 255.
        /// It is then truncated to whole characters and multiplied by 256, the sheet's width unit.
        /// Example: 75 px gives 10.00, so 2560; 64 px gives 8.43, so 8 characters and 2048.
        /// </summary>
        private void CopyColumnWidthToSheet(GridControl.GridModel gridModel, ISheet workSheet)
        {
            if (gridModel == null)
                throw new ArgumentNullException("grid");
            if (workSheet == null)
                throw new ArgumentNullException("sheet");
            //Copy colunm width
            for (int i = 1; i < gridModel.ColumnCount; i++)
            {
                var calWidth = Math.Truncate(
                  (gridModel.ColumnWidths[i] - 5) / 7.0
                  * 100 + 0.5) / 100;
                if (calWidth > 255)
                    calWidth = 255;
                workSheet.SetColumnWidth(i - 1, (int)(calWidth) * 256);
            }

        }

        /// <summary>
        /// Reads the image's source stream from its start. It returns null when the image has no
        /// StreamSource, when the stream is empty, or when reading throws.
        /// </summary>
        private byte[] BitmapImageToByteArray(BitmapImage bmp)
        {
            byte[] imageBuffer = null;
            try
            {
                System.IO.Stream stream = bmp.StreamSource;
                if (stream != null && stream.Length > 0)
                {
                    stream.Position = 0;
                    imageBuffer = new BinaryReader(stream).ReadBytes((int)stream.Length);
                }
            }
            catch { }
            return imageBuffer;
        }

        /// <summary>
        /// For each graphic span, it finds the last row and last column the image reaches. It
        /// starts with the first cell's size minus the span offset and adds whole row heights or
        /// column widths until the image size is covered. Example: a first row of 20 with offset 5
        /// and an image height of 40 gives 15, then 35, then 55, so the image spans three rows.
        /// </summary>
        private void CopyImageToSheet(GridControl.GridModel gridModel, ISheet workSheet)
        {
            if (gridModel == null)
                throw new ArgumentNullException("grid");
            if (workSheet == null)
                throw new ArgumentNullException("sheet");

            //Copy image

            if (gridModel.GraphicModel == null || gridModel.GraphicModel.GraphicCells.Count <= 0) return;

            foreach (GridControl.GraphicCell.GraphicCellSpanInfo cellSpan in gridModel.GraphicModel.GraphicCells)
            {
                int index = cellSpan.CellSpanIndex;
                GridControl.GraphicCell.GraphicStyleInfo styleInfo = gridModel.GraphicModel[index];

                int rowIndex = cellSpan.RowIndex - 1;
                int columnIndex = cellSpan.ColumnIndex - 1;
                double width = cellSpan.Width;  //use actual width &height
                double height = cellSpan.Height;

                int lastRow = rowIndex;
                int lastCol = columnIndex;

                double currentRowHeight = (float)gridModel.RowHeights[lastRow] - cellSpan.OffsetY;
                while (currentRowHeight < height)
                {
                    lastRow += 1;
                    currentRowHeight += (float)gridModel.RowHeights[lastRow];
                }

                double currentColWidth = gridModel.ColumnWidths[lastCol] - cellSpan.OffsetX;
                while (currentColWidth < width)
                {
                    lastCol += 1;
                    currentColWidth += gridModel.ColumnWidths[lastCol];
                }

                // The anchor's end row and column are set one past the last covered cell, so the
                // picture reaches to the far edge of that cell.
                lastRow += 1;
                lastCol += 1; //index +1

                // Only BitmapImage values are exported. The HSSF branch registers the bytes as
                // JPEG and the XSSF branch registers them as PNG, whatever the image's actual
                // encoding.
                if (styleInfo.CellValue is BitmapImage)
                {
                    if (workSheet is HSSFSheet)
                    {
                        HSSFPatriarch patriarch = (HSSFPatriarch)workSheet.CreateDrawingPatriarch();
                        HSSFClientAnchor Anchor = new HSSFClientAnchor
                        {
                            Row1 = rowIndex,
                            Col1 = columnIndex,
                            Row2 = lastRow,
                            Col2 = lastCol,
                            AnchorType = AnchorType.DontMoveAndResize
                        };
                        int pictureIdx = Workbook.AddPicture(BitmapImageToByteArray(styleInfo.CellValue as BitmapImage),
                                                           PictureType.JPEG);
                        ((HSSFShape)patriarch.CreatePicture(Anchor, pictureIdx)).LineStyle =
                            LineStyle.DashDotGel;
                    }
                    else
                    {
                        IDrawing patriarch = workSheet.CreateDrawingPatriarch();
                        XSSFClientAnchor Anchor = new XSSFClientAnchor
                        {
                            Row1 = rowIndex,
                            Col1 = columnIndex,
                            Row2 = lastRow,
                            Col2 = lastCol,
                            AnchorType = AnchorType.DontMoveAndResize
                        };
                        int pictureIdx = Workbook.AddPicture(BitmapImageToByteArray(styleInfo.CellValue as BitmapImage),
                                                                  PictureType.PNG);
                        ((XSSFPicture)patriarch.CreatePicture(Anchor, pictureIdx)).LineStyle =
                            LineStyle.DashDotGel;
                    }
                }
            }
        }

        /// <summary>
        /// Walks the merged regions from last to first, because removing one shifts the indices of
        /// those after it. Only regions lying wholly inside the grid range are removed; regions
        /// that partly overlap it remain.
        /// </summary>
        private void UnMergeCell(ISheet isheet, GridControl.GridRangeInfo gridRange)
        {
            if (isheet != null)
            {
                for (var i = isheet.NumMergedRegions - 1; i >= 0; i--)
                {
                    var region = isheet.GetMergedRegion(i);
                    if (region != null)
                    {
                        if ((region.FirstRow >= gridRange.Top - 1) &&
                            (region.FirstColumn >= gridRange.Left - 1) &&
                            (region.LastColumn <= (gridRange.Right - 1)) &&
                            (region.LastRow <= (gridRange.Bottom - 1)))
                        {
                            isheet.RemoveMergedRegion(i);
                        }
                    }
                }
            }
        }

        #region Range Converts
        /// <summary>
        /// A range that is none of these kinds passes through unchanged.
        /// </summary>
        private GridControl.GridRangeInfo GetExpandedRange(GridControl.GridRangeInfo range, GridControl.GridModel gridModel)
        {
            // A whole-column selection becomes rows Top+1 to RowCount-1 of that column. A
            // whole-row selection becomes columns Left+1 to ColumnCount. A whole-table selection
            // becomes everything from (Top+1, Left+1) to the last row and column.
            if (range.IsCols)
            {
                range = range.ExpandRange(range.Top + 1, range.Left, gridModel.RowCount - 1, range.Left);
            }

            if (range.IsRows)
            {
                range = range.ExpandRange(range.Top, range.Left + 1, range.Top, gridModel.ColumnCount);
            }

            if (range.IsTable)
            {
                range = range.ExpandRange(range.Top + 1, range.Left + 1, gridModel.RowCount - 1,
                                          gridModel.ColumnCount);
            }

            return range;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Private accessor over the style factory field.
        /// </summary>
        private CellStyleInstancecs CellStyleInstance
        {
            get
            {
                return cellStyleInstance;
            }

            set
            {
                cellStyleInstance = value;
            }
        }

        #endregion

        /// <summary>
        /// Copies alignment, borders and their colours, fill, data format, protection flags,
        /// indent, rotation and wrapping from one style to another; the font is not copied.
        /// </summary>
        private void CopyCellStyle(ICellStyle fromStyle, ICellStyle toStyle)
        {
            toStyle.Alignment = fromStyle.Alignment;
            //边框和边框颜色
            toStyle.BorderBottom = fromStyle.BorderBottom;
            toStyle.BorderLeft = fromStyle.BorderLeft;
            toStyle.BorderRight = fromStyle.BorderRight;
            toStyle.BorderTop = fromStyle.BorderTop;
            toStyle.TopBorderColor = fromStyle.TopBorderColor;
            toStyle.BottomBorderColor = fromStyle.BottomBorderColor;
            toStyle.RightBorderColor = fromStyle.RightBorderColor;
            toStyle.LeftBorderColor = fromStyle.LeftBorderColor;

            toStyle.FillBackgroundColor = fromStyle.FillBackgroundColor;
            toStyle.FillForegroundColor = fromStyle.FillForegroundColor;
            toStyle.DataFormat = fromStyle.DataFormat;
            toStyle.FillPattern = fromStyle.FillPattern;
            toStyle.IsHidden = fromStyle.IsHidden;
            toStyle.Indention = fromStyle.Indention;//首行缩进
            toStyle.IsLocked = fromStyle.IsLocked;
            toStyle.Rotation = fromStyle.Rotation;//旋转
            toStyle.VerticalAlignment = fromStyle.VerticalAlignment;
            toStyle.WrapText = fromStyle.WrapText;//自动换行
        }
    }
}
