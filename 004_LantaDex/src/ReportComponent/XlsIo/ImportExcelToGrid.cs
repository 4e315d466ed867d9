/*
 * Loads an Excel workbook through NPOI and copies its sheets into GridModel instances.
 * ReadFileStream opens the file, stores the workbook on the view and returns its sheets.
 * ImportBaseToGrid or the private ImportFromExcelToVirtualGrid overload then fills a grid with
 * sizes, merges and pictures, and the private overload also adds cell styles, text and charts.
 * Sheet indices are zero-based and grid index 0 is left out, so sheet cell (r, c) lands in grid
 * cell (r + 1, c + 1). The static univconv is used for row heights and pictures, and is created by
 * ReadFileStream or lazily by ImportBaseToGrid.
 */
using LantaDex.IOC.BB.CellDataFormat;
using LantaDex.IOC.BB.XlsIo.Import;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.ExcelExtension;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridControl.GraphicCell;
using LantaDex.ReportComponent.Model;
using LantaDex.ReportComponent.SerializeTemplate;
using NPOI.HSSF.UserModel;
using NPOI.OpenXmlFormats.Dml.Spreadsheet;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;


namespace LantaDex.ReportComponent.XlsIo
{
    using LantaDex.IOC.BB.Helper;

    /// <summary>
    /// Every member is static, and the one piece of shared state is univconv, so separate imports
    /// share one converter.
    /// </summary>
    internal class ImportExcelToGrid
    {

        /// <summary>
        /// Point-to-pixel converter used by CopyRowHeightToGrid and CopyImageToGrid. It stays null
        /// until ReadFileStream or ImportBaseToGrid assigns it, and the private import overload
        /// does not create it itself.
        /// </summary>
        static PdfUnitConvertor univconv;

        public static List<NPOI.SS.UserModel.ISheet> ReadFileStream(DiaViewMainControl view, string path)
        {
            List<NPOI.SS.UserModel.ISheet> sheetList = new List<NPOI.SS.UserModel.ISheet>();
            // Recreated on every file read, replacing any converter left from an earlier import.
            univconv = new PdfUnitConvertor();

            // The stream is disposed when this block ends, so the sheets returned afterwards come
            // from the workbook object built inside it.
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // WorkbookFactory picks the HSSF or XSSF implementation from the file content
                // rather than from the file extension.
                NPOI.SS.UserModel.IWorkbook book = NPOI.SS.UserModel.WorkbookFactory.Create(fs);
                if (book is NPOI.XSSF.UserModel.XSSFWorkbook)
                {
                    // An XSSF workbook is passed through CommandHelper.ConvertXlsToXlsx with
                    // ExcelVersion.Excel97to2003. The returned workbook replaces it for everything
                    // that follows, including view.Workbook.
                    book = CommandHelper.ConvertXlsToXlsx(book, ExcelVersion.Excel97to2003);
                }

                // The view's workbook and its ModelObject list are replaced rather than merged, so
                // state from a previously opened file is dropped here.
                view.Workbook = book;
                view.ModelObject = new List<ModelObject>();

                // 全てのシートを表示するように変更
                for (int i = 0; i < book.NumberOfSheets; i++)
                {
                    ISheet sheet = book.GetSheetAt(i);
                    sheetList.Add(sheet);
                    // One ModelObject per sheet, in workbook order, carrying only the sheet name.
                    // Index i in view.ModelObject matches index i in the returned list.
                    ModelObject container = new ModelObject();
                    container.SheetName = sheet.SheetName;
                    view.ModelObject.Add(container);
                }
            }

            return sheetList;
        }

        /// <summary>
        /// Applies the shared grid options: borders drawn with CommandHelper.LineStartWeight, width
        /// 35 for column 0, FormulaCell as the default cell type, Excel-like resizing, current cell
        /// and freeze panes, and centred text. Formulas are shown only in the current cell, and
        /// editing starts on double-click. Unlike InitModelInstance, it leaves line counts and
        /// default sizes untouched.
        /// </summary>
        public static void InitModel(GridControl.GridModel Model)
        {
            Model.TableStyle.Borders = new GridControl.CellBordersInfo { All = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, CommandHelper.LineStartWeight) };
            Model.ColumnWidths[0] = 35;
            Model.TableStyle.CellType = "FormulaCell";
            Model.TableStyle.Borders = new GridControl.CellBordersInfo { All = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, CommandHelper.LineStartWeight) };
            Model.Options.ExcelLikeSelectionFrame = false;
            Model.Options.AllowExcelLikeResizing = true;
            Model.Options.ExcelLikeCurrentCell = true;
            Model.Options.ExcelLikeFreezePane = true;
            Model.Options.EnterKeyBehaviour = LantaDex.ReportComponent.GridControl.EnterKeyBehaviour.MouseDown;
            Model.TableStyle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Model.Options.FormulaDisplayBehavior = LantaDex.ReportComponent.GridFormulas.GridShowFormulaBehavior.WhenCurrent;
            Model.Options.ActivateCurrentCellBehavior = GridCellActivateAction.DblClickOnCell;
        }

        /// <summary>
        /// Same settings as InitModel, plus a starting size of 50 rows by 20 columns with default
        /// row height 20 and default column width 56. The book overload of
        /// ImportFromExcelToVirtualGrid uses it to prepare a fresh grid, and imported sheets may
        /// later grow these counts.
        /// </summary>
        public static void InitModelInstance(GridControl.GridModel Model)
        {
            Model.RowHeights.LineCount = 50;
            Model.ColumnWidths.LineCount = 20;
            Model.TableStyle.Borders = new GridControl.CellBordersInfo { All = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, CommandHelper.LineStartWeight) };
            Model.ColumnWidths[0] = 35;
            Model.RowHeights.DefaultLineSize = 20;
            Model.ColumnWidths.DefaultLineSize = 56;
            Model.TableStyle.CellType = "FormulaCell";
            Model.TableStyle.Borders = new GridControl.CellBordersInfo { All = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, CommandHelper.LineStartWeight) };
            Model.Options.ExcelLikeSelectionFrame = false;
            Model.Options.AllowExcelLikeResizing = true;
            Model.Options.ExcelLikeCurrentCell = true;
            Model.Options.ExcelLikeFreezePane = true;
            Model.Options.EnterKeyBehaviour = LantaDex.ReportComponent.GridControl.EnterKeyBehaviour.MouseDown;
            Model.TableStyle.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            Model.Options.FormulaDisplayBehavior = LantaDex.ReportComponent.GridFormulas.GridShowFormulaBehavior.WhenCurrent;
            Model.Options.ActivateCurrentCellBehavior = GridCellActivateAction.DblClickOnCell;
        }

        /// <summary>
        /// Copies a sheet's layout but not its cell contents: counts first, then heights, widths,
        /// merges and pictures. The order matters because the height and width loops only visit
        /// rows and columns that already exist in the grid. Any exception, including the argument
        /// checks below, is caught and discarded, so a failure leaves the grid partly imported and
        /// the caller is not told.
        /// </summary>
        public static void ImportBaseToGrid(GridControl.GridModel grid, ISheet sheet)
        {
            try
            {
                if (sheet == null)
                {
                    throw new ArgumentNullException("sheet");
                }
                // Created here as well, so this entry point works even when ReadFileStream was
                // never called.
                if (univconv == null)
                {
                    univconv = new PdfUnitConvertor();
                }

                if (grid == null)
                {
                    throw new ArgumentNullException("grid");
                }

                // 行列数を正確に反映
                //XlsImportがgridの行列よりも小さい場合、行列を拡張し正確に反映する
                ISheetImport.RowCountAndColCountUpdate(sheet, grid);

                //画像の行列数よりgridの行列数が小さい場合、画像の行列数を反映する
                List<PictureInfo> pictureInfos = sheet.GetAllPictureInfos();
                // Grows the grid so that each picture's bottom-right anchor cell fits. Example:
                // RowCount 8 gives rowCount 7. A picture with MaxRow 9 raises rowCount to 10, and
                // since 8 <= 10, RowCount becomes 11, giving grid rows 0 to 10.
                if (pictureInfos != null && pictureInfos.Count > 0)
                {
                    int rowCount = grid.RowCount - 1;
                    int colCount = grid.ColumnCount - 1;
                    foreach (var pic in pictureInfos)
                    {
                        if (rowCount < pic.MaxRow + 1)
                        {
                            rowCount = pic.MaxRow + 1;
                        }

                        if (colCount < pic.MaxCol + 1)
                        {
                            colCount = pic.MaxCol + 1;
                        }
                    }

                    if (grid.RowCount <= rowCount)
                    {
                        grid.RowCount = rowCount + 1;
                    }
                    if (grid.ColumnCount <= colCount)
                    {
                        grid.ColumnCount = colCount + 1;
                    }
                }

                // Runs after the count updates above, so newly added rows and columns also receive
                // the sheet's sizes.
                ImportExcelToGrid.CopyRowHeightToGrid(sheet, grid);
                ImportExcelToGrid.CopyColumnWidthToGrid(sheet, grid);
                ImportExcelToGrid.CopyMergesToGrid(sheet, grid);
                ImportExcelToGrid.CopyImageToGrid(sheet, grid);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reads the sheet's defined print area and applies it to the view's active spreadsheet. If
        /// the workbook lookup throws, the error is logged, a localized message box is shown, and
        /// the active spreadsheet keeps its current print settings.
        /// </summary>
        internal static void CopyPrintArea(DiaViewMainControl view, GridControl.GridModel grid, ISheet sheet)
        {
            IWorkbook book = sheet.Workbook;
            string printArea = null;
            DiaViewSpreadsheet spreadSheet = view.ActiveGrid;
            try
            {
                int sheetIndex = book.GetSheetIndex(sheet);
                printArea = book.GetPrintArea(sheetIndex);
            }
            catch (Exception x)
            {
                LantaDex.HMI.Core.Common.CoreLogger.Error(x.Message);
                MessageBox.Show(LantaDex.IOC.BB.Resources.Resource.ResourceManager.GetString("Print_Area_Error", CultureInfo.CurrentUICulture));
                return;
            }

            // An empty result, or a print area containing $A$1:$A$1, clears PrintRange and
            // PrintRangeSetting and removes the drawn border.
            if (!string.IsNullOrEmpty(printArea))
            {
                if (printArea.Contains("$A$1:$A$1"))
                {
                    spreadSheet.PrintRange = null;
                    spreadSheet.PrintRangeSetting = null;
                    spreadSheet.RenderSpecifiedBorder(null);
                    return;
                }

                // Drops the sheet-name prefix: "Sheet1!$B$2:$F$20" becomes "$B$2:$F$20". Without a
                // '!', IndexOf returns -1, so Substring(0) keeps the whole string.
                string stringRanage = printArea.Substring(printArea.IndexOf('!') + 1);
                var selectedRange = GridExcelHelper.ConvertExcelRangeToGridRange(stringRanage);
                // The same converted range is stored as both the setting and the active print
                // range, and is then outlined.
                spreadSheet.PrintRangeSetting = selectedRange;
                spreadSheet.PrintRange = selectedRange;
                spreadSheet.RenderSpecifiedBorder(selectedRange);
            }
            else
            {
                spreadSheet.PrintRange = null;
                spreadSheet.PrintRangeSetting = null;
                spreadSheet.RenderSpecifiedBorder(null);
            }
        }

        /// <summary>
        /// Styles one grid cell from one sheet cell. Row and column are grid coordinates chosen by
        /// the caller, not sheet indices. Exceptions from the mapping are swallowed, so a cell that
        /// fails partway keeps whatever values were already assigned to its style.
        /// </summary>
        public static void ImportFromExcelToVirtualGrid(IWorkbook book, GridControl.GridModel grid, ICell cell, int row, int column)
        {
            try
            {
                CopyCellGrid(book, cell, grid, row, column);
            }
            catch
            {
                //ignore
            }
        }

        /// <summary>
        /// Sheet row y - 1 sets grid row y, for y from 1 to RowCount - 1. Rows missing from the
        /// sheet, or with height 0, keep the grid's current height. Other rows are converted from
        /// points to pixels with univconv, which must already exist.
        /// </summary>
        private static void CopyRowHeightToGrid(ISheet sheet, GridControl.GridModel grid)
        {
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }
            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }
            for (int y = 1; y < grid.RowCount; ++y)
            {
                if (sheet.GetRow(y - 1) != null)
                {
                    var rowHeight = sheet.GetRow(y - 1).HeightInPoints;
                    if (rowHeight != 0)
                    {
                            grid.RowHeights[y] = univconv.ConvertToPixels(rowHeight, PdfGraphicsUnit.Point);
                      
                    }
                }
            }
        }

        /// <summary>
        /// Grid column x takes sheet column x - 1. GetColumnWidth returns widths in the sheet's
        /// width units, which MSExcelUtil.widthUnits2Pixel converts after a cast to short. A width
        /// of 0 leaves the grid column as it is.
        /// </summary>
        private static void CopyColumnWidthToGrid(ISheet sheet, GridControl.GridModel grid)
        {
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }
            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }
            for (int x = 1; x < grid.ColumnCount; ++x)
            {
                int column = sheet.GetColumnWidth(x - 1);
                if (column != 0)
                {
                    grid.ColumnWidths[x] = MSExcelUtil.widthUnits2Pixel((short)column);
                }
            }
        }

        /// <summary>
        /// Turns each merged region into a covered-cell range. Undo is suspended around the loop
        /// and switched back on in finally, even when an exception ends the loop early and leaves
        /// later regions unmerged.
        /// </summary>
        private static void CopyMergesToGrid(ISheet sheet, GridControl.GridModel grid)
        {
            
            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }
            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }

            var coveredCells = grid.CoveredCells;
            int count = sheet.NumMergedRegions;
                try
                {
                    grid.CommandStack.SuspendUndo = true;
                    for (int i = 0; i < count; ++i)
                    {
                        CellRangeAddress merged = sheet.GetMergedRegion(i);
                        // CellRangeAddress is zero-based, so each bound shifts by one. Example:
                        // rows 2–3 and columns 1–4 become grid cells (3, 2) to (4, 5).
                        LantaDex.ReportComponent.GridControl.GridRangeInfo mergedRange = GridControl.GridRangeInfo.Cells((merged.FirstRow + 1), (merged.FirstColumn + 1), (merged.LastRow + 1), (merged.LastColumn + 1));

                        // Covered entries found on these cells are removed first, so the new range
                        // is not added on top of older ones.
                        RemoveCoveredRange(mergedRange, coveredCells);

                        coveredCells.Add(new CoveredCellInfo(mergedRange.Top, mergedRange.Left, mergedRange.Bottom, mergedRange.Right));
                    }
                }
                catch { }
                finally
                {
                    grid.CommandStack.SuspendUndo = false;
                }
            
            
        }

        /// <summary>
        /// Visits every cell of range and removes the covered-cell entry that GetCoveredCell
        /// returns for that position.
        /// </summary>
        private static void RemoveCoveredRange(GridControl.GridRangeInfo range, GridControl.GridCoveredCellInfoCollection coversRange)
        {
            for (int r = range.Top; r <= range.Bottom; r++)
            {
                for (int c = range.Left; c <= range.Right; c++)
                {
                    CoveredCellInfo coveredCell = coversRange.GetCoveredCell(r, c);
                    coversRange.Remove(coveredCell);
                }
            }
        }

        /// <summary>
        /// Places each sheet picture as an ImageCell whose top-left is grid cell (MinRow + 1,
        /// MinCol + 1). Its size is summed over the rows MinRow to MaxRow - 1 and the columns
        /// MinCol to MaxCol - 1.
        /// </summary>
        private static void CopyImageToGrid(ISheet ISheet, GridControl.GridModel grid)
        {
            List<PictureInfo> pictureInfos = ISheet.GetAllPictureInfos();
            if (pictureInfos == null || pictureInfos.Count == 0)
            {
                return;
            }
            for (int i = 0; i < pictureInfos.Count; i++)
            {
                PictureInfo xssfPictureData = pictureInfos[i];
                if (xssfPictureData != null)
                {
                    double width = 0;
                    double height = 0;
                    // Missing rows count as 20, and present rows use their point height converted
                    // by univconv. Example: MinRow 2 and MaxRow 5 with row 3 missing give height =
                    // conv(row 2) + 20 + conv(row 4).
                    for (int j = xssfPictureData.MinRow; j < xssfPictureData.MaxRow; j++)
                    {
                        IRow row = ISheet.GetRow(j);
                        if (row == null)
                        {
                            height += 20;
                        }
                        else
                        {
                            height += univconv.ConvertToPixels(row.HeightInPoints, PdfGraphicsUnit.Point);
                        }
                    }
                    // Columns with width 0 count as 65. Other columns use the same conversion as
                    // CopyColumnWidthToGrid.
                    for (int k = xssfPictureData.MinCol; k < xssfPictureData.MaxCol; k++)
                    {
                        int width1 = ISheet.GetColumnWidth(k);
                        if (width1 != 0)
                        {
                            width += MSExcelUtil.widthUnits2Pixel((short)width1);
                        }
                        else
                        {
                            width += 65;
                        }
                    }
                    GraphicCellSpanInfo graphicSpanInfo = new GraphicCellSpanInfo(xssfPictureData.MinRow + 1, xssfPictureData.MinCol + 1, width, height);


                    // A picture is skipped when a graphic cell already starts at the same row and
                    // column, so two pictures anchored in one cell, or a repeated import, keep
                    // only the first.
                    if (grid.GraphicModel.GraphicCells.FindIndex(graphicSpanInfo.RowIndex, graphicSpanInfo.ColumnIndex) < 0)
                    {
                        grid.GraphicModel.GraphicCells.Add(graphicSpanInfo);
                        // CellSpanIndex is read only after Add, and the style lookup uses that
                        // index.
                        var rowindex = graphicSpanInfo.CellSpanIndex;
                        GraphicStyleInfo graphicStyle = grid.GraphicModel[rowindex];
                        graphicStyle.CellType = "ImageCell";
                        graphicStyle.CellName = graphicSpanInfo.Name;
                        // Built between BeginInit and EndInit, so StreamSource is set before the
                        // image initialises from the raw picture bytes.
                        System.Windows.Media.Imaging.BitmapImage image = new System.Windows.Media.Imaging.BitmapImage();
                        image.BeginInit();
                        MemoryStream ms = new MemoryStream(xssfPictureData.PictureData);
                        image.StreamSource = ms;
                        image.EndInit();
                        graphicStyle.CellValue = image;
                        graphicStyle.BorderThickness = new Thickness(0.0);
                    }
                }
            }
        }

        /// <summary>
        /// Writes into the style of grid cell (row, column). All of the mapping is done by
        /// ChangeStyleCell.
        /// </summary>
        private static void CopyCellGrid(IWorkbook book, ICell cell, GridControl.GridModel grid, int row, int column)
        {
            ChangeStyleCell(grid[row, column], cell, book);
        }

        /// <summary>
        /// Overwrites one grid style from an NPOI cell: alignment, font, wrapping, underline,
        /// colours, borders, format string and displayed text. Horizontal alignments other than
        /// Left and Center map to Right, and vertical alignments other than Bottom and Center map
        /// to Top.
        /// </summary>
        private static void ChangeStyleCell(GridControl.GridStyleInfo style, ICell cell, IWorkbook book)
        {
            var cellStyle = cell.CellStyle;
            if (cellStyle.Alignment == NPOI.SS.UserModel.HorizontalAlignment.Left)
            {
                style.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
            else if (cellStyle.Alignment == NPOI.SS.UserModel.HorizontalAlignment.Center)
            {
                style.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            }
            else
            {
                style.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
            }

            if (cellStyle.VerticalAlignment == NPOI.SS.UserModel.VerticalAlignment.Bottom)
            {
                style.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            }
            else if (cellStyle.VerticalAlignment == NPOI.SS.UserModel.VerticalAlignment.Center)
            {
                style.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            }
            else
            {
                style.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            }
            // Font size is taken in points directly from FontHeightInPoints. Bold and italic are
            // only on or off.
            var font = cellStyle.GetFont(book);

            style.Font.FontFamily = new System.Windows.Media.FontFamily(font.FontName);
            style.Font.FontSize = font.FontHeightInPoints;
            style.Font.FontWeight = !font.IsBold ? FontWeights.Normal : FontWeights.Bold;
            style.Font.FontStyle = !font.IsItalic ? FontStyles.Normal : FontStyles.Italic;
            // Trimming is None in both branches; only wrapping depends on WrapText.
            if (cellStyle.WrapText == true)
            {
                style.TextWrapping = System.Windows.TextWrapping.Wrap;
                style.TextTrimming = System.Windows.TextTrimming.None;
            }
            else
            {
                style.TextTrimming = System.Windows.TextTrimming.None;
                style.TextWrapping = System.Windows.TextWrapping.NoWrap;
            }

            // Only a single underline maps to an underline decoration. Every other underline type
            // clears the decorations.
            if (font.Underline == FontUnderlineType.Single)
            {
                style.Font.TextDecorations = TextDecorations.Underline;
            }
            else
            {
                style.Font.ResetTextDecorations();
            }

            // HSSF colours are palette indices resolved through the workbook's custom palette.
            // Background is set only for a solid foreground fill with a palette hit, and is
            // otherwise reset. Foreground is likewise reset when the font colour index has no
            // palette entry.
            if (book is HSSFWorkbook)
            {
                var fill = cellStyle.FillForegroundColor;
                var palette = (book as HSSFWorkbook).GetCustomPalette();
                var fillCol = palette.GetColor(fill);
                if (fillCol != null && cellStyle.FillPattern == FillPattern.SolidForeground)
                {
                    byte[] bc = fillCol.RGB;
                    style.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(bc[0], bc[1], bc[2]));
                }
                else
                {
                    style.ResetBackground();
                }

                var italic = font.Color;
                var fontCol = palette.GetColor(italic);
                if (fontCol != null)
                {
                    byte[] bt = fontCol.RGB;
                    style.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(bt[0], bt[1], bt[2]));
                }
                else
                {
                    style.ResetForeground();
                }
            }
            else
            {
                // XSSF colours are read directly as RGB bytes, with the cell style and font cast
                // to their XSSF types. Each brush is assigned only when at least three RGB bytes
                // exist, and background also requires a solid fill. Otherwise the grid style's
                // earlier values stay.
                var fillCol = (cellStyle as NPOI.XSSF.UserModel.XSSFCellStyle).FillForegroundXSSFColor;
                if (fillCol != null)
                {
                    byte[] bc = fillCol.RGB;
                    if (cellStyle.FillPattern == FillPattern.SolidForeground && bc!=null && bc .Length >2)
                    {
                       
                        style.Background = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(bc[0], bc[1], bc[2]));
                    }
                }
                var fontCol = (font as NPOI.XSSF.UserModel.XSSFFont).GetXSSFColor();
                if (fontCol != null)
                {
                    byte[] bt = fontCol.RGB;
                    if (bt != null && bt.Length >2)
                    {
                        style.Foreground = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(bt[0], bt[1], bt[2]));
                    }
                }
            }

            // Border mapping: Thick gives a black pen of thickness 2, and any other visible style
            // a pen of thickness 1. None gives the CommandHelper.LineStartWeight pen that
            // InitModel also uses for table borders.
            System.Windows.Media.Pen blackSolidLineStartWith2
                = new System.Windows.Media.Pen()
                {
                    Brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black),
                    Thickness = 1,
                    DashStyle = System.Windows.Media.DashStyles.Solid

                };

            System.Windows.Media.Pen blackSolidLineStartWith4
                = new System.Windows.Media.Pen()
                {
                    Brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black),
                    Thickness = 2,
                    DashStyle = System.Windows.Media.DashStyles.Solid
                };


            System.Windows.Media.Pen transDarkLinestartWith4
                = new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, LantaDex.ReportComponent.Commands.CommandHelper.LineStartWeight);

            if (cellStyle.BorderBottom != BorderStyle.None)
            {
                style.Borders.Bottom = cellStyle.BorderBottom != BorderStyle.Thick ? blackSolidLineStartWith2 : blackSolidLineStartWith4;
            }
            else
            {
                style.Borders.Bottom = transDarkLinestartWith4;
            }
            if (cellStyle.BorderTop != BorderStyle.None)
            {
                style.Borders.Top = cellStyle.BorderTop != BorderStyle.Thick ? blackSolidLineStartWith2 : blackSolidLineStartWith4;
            }
            else
            {
                style.Borders.Top = transDarkLinestartWith4;
            }
            if (cellStyle.BorderLeft != BorderStyle.None)
            {
                style.Borders.Left = cellStyle.BorderLeft != BorderStyle.Thick ? blackSolidLineStartWith2 : blackSolidLineStartWith4;
            }
            else
            {
                style.Borders.Left = transDarkLinestartWith4;
            }
            if (cellStyle.BorderRight != BorderStyle.None)
            {
                style.Borders.Right = cellStyle.BorderRight != BorderStyle.Thick ? blackSolidLineStartWith2 : blackSolidLineStartWith4;
            }
            else
            {
                style.Borders.Right = transDarkLinestartWith4;
            }

            // The NPOI format string becomes the grid format unless it is empty or "General", in
            // which case Format is set to empty.
            string dataFormat = cell.CellStyle.GetDataFormatString();
            if (!string.IsNullOrEmpty(dataFormat) && !dataFormat.Equals("General"))
            {
                style.Format = dataFormat;
            }
            else
                style.Format = string.Empty;

            // A formula cell shows its source rather than a cached result, so "SUM(A1:A3)" becomes
            // "=SUM(A1:A3)".
            switch (cell.CellType)
            {
                case CellType.Unknown:
                case CellType.Blank:
                    {
                        style.Text = string.Empty;
                        break;
                    }
                case CellType.Numeric:

                    // A numeric cell counts as a date when its format index is one of those listed
                    // or DateUtil recognises the format as a date. Example: index 14 with a
                    // non-General format string is rendered by CellDataFormatter.Format from
                    // DateCellValue. With an empty format string, it falls back to
                    // DateTime.ToString.
                    var format = cell.CellStyle.DataFormat;
                    if (format == 14 || format == 31 || format == 57 || format == 58 || format == 164 || DateUtil.IsCellDateFormatted(cell))
                    {
                        if (!string.IsNullOrEmpty(dataFormat))
                        {
                            if (dataFormat == "General")
                            {
                                style.Text = cell.NumericCellValue.ToString();
                            }
                            else
                            {
                                style.Text = CellDataFormatter.Format(cell.DateCellValue, dataFormat);
                            }
                        }
                        else
                        {
                            style.Text = (cell.DateCellValue.ToString());
                        }
                    }
                    else
                    {
                        // Non-date numbers with a custom pattern are formatted by NPOI's
                        // DecimalFormat. General and "@" fall through to the branches below, where
                        // General uses double.ToString of the value.
                        if (!string.IsNullOrEmpty(dataFormat) && !dataFormat.Equals("General") && !dataFormat.Equals("@"))
                        {
                            DecimalFormat df = new DecimalFormat(dataFormat);
                            style.Text = (df.Format(cell.NumericCellValue));
                        }
                        else
                        {
                            if (dataFormat.Equals("@"))
                            {
                                
                                style.Text = (cell.DateCellValue.ToString());
                            }
                            else
                            {
                                
                                style.Text = (cell.NumericCellValue.ToString());
                            }
                        }
                    }
                    break;
                case CellType.String:
                    style.Text = cell.StringCellValue;
                    break;
                case CellType.Formula:
                    style.Text = ("=" + cell.CellFormula);
                    break;
                // Boolean text comes from bool.ToString, so it reads True or False. Any other type
                // uses the cell's own ToString.
                case CellType.Boolean:
                    style.Text = (cell.BooleanCellValue.ToString());
                    break;
                default:
                    style.Text = cell.ToString();
                    break;
            }
        }



        /// <summary>
        /// Creates a new grid prepared by InitModelInstance. The book must be non-null, but nothing
        /// is read from it here.
        /// </summary>
        private static GridControl.GridModel ImportFromExcelToVirtualGrid(IWorkbook book, int count)
        {
            if (book == null)
            {
                throw new ArgumentNullException("book");
            }

            GridControl.GridModel grid = new GridControl.GridModel();

            ImportExcelToGrid.InitModelInstance(grid);

            return grid;
        }

        /// <summary>
        /// Full import of one sheet into grid: sizes, merges, pictures, each cell's style and text,
        /// then charts. A sheet with no first row stops after the row-count update, before any
        /// column or content copy. CopyRowHeightToGrid still needs univconv to have been created by
        /// another entry point.
        /// </summary>
        private static void ImportFromExcelToVirtualGrid(GridControl.GridModel grid, ISheet sheet, IWorkbook book)
        {
            if (sheet == null)
            {
                throw new ArgumentNullException("sheet");
            }

            if (grid == null)
            {
                throw new ArgumentNullException("grid");
            }

            // Row lines cover index 0 plus every sheet row. Example: LastRowNum 9, which means ten
            // rows, gives 11 lines.
            if (sheet.LastRowNum + 2 > grid.RowHeights.LineCount)
            {
                grid.RowHeights.LineCount = sheet.LastRowNum + 2;
            }
            if (sheet.GetRow(0) == null)
            {
                return;
            }
            // The column count comes from the first row only. LastCellNum is one past the last
            // cell index, so a first row with cells A to E (LastCellNum 5) gives 7 column lines.
            int columnCount = sheet.GetRow(0).LastCellNum + 2;
            if (columnCount > grid.ColumnWidths.LineCount)
            {
                grid.ColumnWidths.LineCount = columnCount;
            }

            ImportExcelToGrid.CopyRowHeightToGrid(sheet, grid);
            ImportExcelToGrid.CopyColumnWidthToGrid(sheet, grid);
            ImportExcelToGrid.CopyMergesToGrid(sheet, grid);
            ImportExcelToGrid.CopyImageToGrid(sheet, grid);
            ImportExcelToGrid.CopyCellGrid(sheet, grid, book);
            ImportExcelToGrid.CopyChartToGrid(sheet, grid);


        }
        /// <summary>
        /// Adds a Chart graphic cell for each chart in the XSSF drawings related to the sheet, and
        /// ignores HSSF sheets. The chart object itself becomes the cell value, placed from its
        /// two-cell anchor.
        /// </summary>
        private static void CopyChartToGrid(ISheet ISheet, GridControl.GridModel grid)
        {
            if (ISheet is XSSFSheet)
            {
                List<NPOI.POIXMLDocumentPart> xssfPees = (ISheet as XSSFSheet).GetRelations();
                if (xssfPees == null)
                {
                    return;
                }

                foreach (NPOI.POIXMLDocumentPart xssfPe in xssfPees)
                {
                    if (xssfPe is XSSFDrawing)
                    {
                        XSSFDrawing xssfDrawing = (XSSFDrawing)xssfPe;
                        var charts = xssfDrawing.GetCharts();
                        // j pairs each chart with CellAnchors[j] by position, and advances only
                        // for non-null charts.
                        int j = 0;
                        foreach (var chart in charts)
                        {
                            if (chart != null)
                            {
                                XSSFChart xchart = chart;
                                var anchor = xssfDrawing.GetCTDrawing().CellAnchors[j] as CT_TwoCellAnchor;
                                int row = anchor.from.row;
                                int col = anchor.from.col;
                                int bottomRow = anchor.to.row;
                                int rightCol = anchor.to.col;

                                double width = 0;
                                double height = 0;
                                for (int i = row; i < bottomRow; i++)
                                {
                                    IRow ri = ISheet.GetRow(i);
                                    if (ri == null)
                                    {
                                        if (grid.RowCount < bottomRow + 2)
                                        {
                                            grid.RowCount = bottomRow + 2;
                                        }
                                        height += 20;
                                    }
                                    else
                                    {
                                        // Chart heights are summed in points with no pixel
                                        // conversion. A missing row counts as 20 and also raises
                                        // the row count to at least bottomRow + 2.
                                        height += ri.HeightInPoints;
                                    }
                                }
                                // A column width w in sheet units becomes (100 * w / 256 - 0.5) *
                                // 7 / 100 + 5, with the integer division done first. Example: w =
                                // 2560 gives 1000, then 999.5 * 7 / 100 + 5 = 74.965. A width of 0
                                // counts as 65.
                                for (int i = col; i < rightCol; i++)
                                {
                                    int colWidthi = ISheet.GetColumnWidth(i);
                                    if (colWidthi != 0)
                                    {
                                        width += (100 * colWidthi / 256 - 0.5) * 7 / 100.0 + 5;
                                    }

                                    else
                                    {
                                        width += 65;
                                    }
                                }

                                // The chart's top-left anchor cell shifts by one into grid
                                // coordinates.
                                GraphicCellSpanInfo graphicSpanInfo = new GraphicCellSpanInfo(row + 1, col + 1, width, height);

                                //重複
                                if (!grid.GraphicModel.GraphicCells.Contains(graphicSpanInfo))
                                {
                                    // Added only when Contains finds no equal span already
                                    // present, so an existing entry is not added twice.
                                    grid.GraphicModel.GraphicCells.Add(graphicSpanInfo);
                                    var index_s = graphicSpanInfo.CellSpanIndex;
                                    GraphicStyleInfo graphicStyle = grid.GraphicModel[index_s];
                                    graphicStyle.CellType = "Chart";
                                    graphicStyle.CellValue = xchart;
                                }
                                j++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Styles every existing cell. The loop variable columnIndex counts grid rows from 1 to
        /// LastRowNum + 1 and reads sheet row columnIndex - 1, while j walks the grid columns.
        /// Missing rows and cells come back null and are skipped.
        /// </summary>
        private static void CopyCellGrid(ISheet sheet, GridControl.GridModel grid, IWorkbook book)
        {

            for (int columnIndex = 1; columnIndex <= sheet.LastRowNum + 1; ++columnIndex)
            {
                IRow row = sheet.GetRow(columnIndex - 1);
                if (row != null)
                {
                    for (int j = 1; j <= row.LastCellNum + 1; j++)
                    {
                        ICell cell = row.GetCell(j - 1);
                        if (cell != null)
                        {
                            ImportExcelToGrid.ChangeStyleCell(grid[columnIndex, j], cell, book);
                        }
                    }
                }
            }
        }



    }
}
