/*
 * Exports a grid template model to a PDF file. SaveToCellsToPdf expands the template's data row
 * once per DataTable record and moves the cells below it down. It hands the table to
 * HistoryFunctionEngine and resolves each cell's expression; the image overload instead gives
 * image-field cells the next byte array in turn. It then replaces model.RowCount and model.Cells
 * and calls GridCellToPdf. GridCellToPdf builds a paginated PdfGrid from the 1-based cells,
 * copying styles, spans, values and background images, and saves it. The model is changed in
 * place, so a later call with the same model sees the expanded cells.
 */
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.Graphics;
using LantaDex.ReportComponent.XlsIo;
using LantaDex.ReportComponent.SerializeTemplate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LantaDex.ReportComponent.PdfCvs
{
    /// <summary>
    /// Holds only static methods with no fields; state shared between calls lives in the engine
    /// instances returned by GetInstance.
    /// </summary>
    public class ModelPdfExportExtension
    {
        /// <summary>
        /// 转换PDF
        /// </summary>
        /// <param name="modelObject"></param>
        /// <param name="fileName"></param>
        public static void GridCellToPdf(ModelObject modelObject, ExportToPdfOptions exportingOptions, string fileName)
        {
            // A null model or one without cells returns at once, so no file is written in that
            // case.
            if (modelObject == null || modelObject.Cells.Count == 0)
            {
                return;
            }
            // Page size and margin come straight from the model; the grid starts on this one page,
            // and the layout format below lets it continue onto further pages.
            var pdfDocument = new PdfDocument
            {
                PageSettings = new PdfPageSettings(new SizeF(modelObject.PdfSizeWidth, modelObject.PdfSizeHeight), modelObject.PdfSizeMargin)
            };
            PdfPage page1 = pdfDocument.Pages.Add();
            PdfGrid pdfGrid = new PdfGrid();
            var pdfUnitConvertor = new PdfUnitConvertor();
            // Columns that do not fit the page width flow onto a following page rather than being
            // cut off.
            pdfGrid.Style.AllowHorizontalOverflow = true;
            pdfGrid.Style.HorizontalOverflowType = PdfHorizontalOverflowType.NextPage;
            // No row is repeated at the top of later pages.
            pdfGrid.RepeatHeader = false;
            // Model row and column counts are one more than the number exported, and cells are
            // 1-based; e.g. ColumCount 5 gives 4 PDF columns for model columns 1 to 4, with grid
            // column j holding model column j + 1.
            pdfGrid.Columns.Add(modelObject.ColumCount - 1);
            int rowCount = modelObject.RowCount - 1;
            int columnCount = modelObject.ColumCount - 1;
            // currentIndex always equals j, so ColumnWidth[j] sets grid column j.
            int currentIndex = 0;
            // With AutoColumnWidth the grid picks the widths; otherwise ColumnWidth must hold at
            // least columnCount entries, converted here from pixels to points.
            if (!exportingOptions.AutoColumnWidth)
            {
                for (int j = 0; j < columnCount; j++)
                {
                    float width = 0;
                    width = pdfUnitConvertor.ConvertFromPixels((float)modelObject.ColumnWidth[j].Width,
                    PdfGraphicsUnit.Point);
                    pdfGrid.Columns[currentIndex].Width = width;
                    currentIndex++;
                }
            }
            // Declared outside the loop so a row with no height entry (index past the list or a
            // null entry) reuses the previous row's height; e.g. heights [20, null, 30] give 20,
            // 20, 30, and a fourth row also gets 30. Before any height is found it is 0.
            double heightValue = 0;
            for (int i = 0; i < rowCount; i++)
            {
                PdfGridRow pdfGridRow = pdfGrid.Rows.Add();
                heightValue = modelObject.RowHeight.Count <= i || modelObject.RowHeight[i] == null ? heightValue
                    : modelObject.RowHeight[i].Height;
                pdfGridRow.Height = pdfUnitConvertor.ConvertFromPixels((float)heightValue, PdfGraphicsUnit.Point);
                for (int j = 0; j < columnCount; j++)
                {
                    PdfGridCell pdfGridCell = pdfGridRow.Cells[j];
                    // Linear search per grid cell, so the cost grows with rows times columns times
                    // cells; positions with no CellInfo stay empty and unstyled.
                    CellInfo cell = modelObject.Cells.Find(w => w.RowIndex == (i + 1) && w.ColumnIndex == (j + 1));
                    if (cell != null)
                    {
                        // Only fill, font, alignment and borders depend on ExportStyles; border
                        // visibility, spans and values below are set for every found cell.
                        if (exportingOptions.ExportStyles)
                        {
                            CopyBackground(cell, pdfGridCell);
                            CopyFontStyle(pdfGridCell, cell);
                            CopyAlignment(pdfGridCell, cell);
                            CopyBorders(modelObject, cell, pdfGridCell);
                        }
                        // Set after CopyBorders, so the model's flag applies whatever sides were
                        // assigned there.
                        pdfGridCell.Style.Borders.IsShow = modelObject.IsShowPdfBorder;
                        // Spans come from the merge bounds trimmed to the export's start and end
                        // columns.
                        CopyCoveredCells(cell, pdfGridCell, exportingOptions);
                        pdfGridCell.Value = cell.Value;

                        // 复制pdf图片
                        CopyGraphicImage(modelObject, i + 1, j + 1, pdfGridCell);
                    }
                }
            }

            // Paginate lets the grid run past page1 onto added pages instead of being clipped.
            var format = new PdfGridLayoutFormat()
            {
                Layout = PdfLayoutType.Paginate,
                Break = PdfLayoutBreakType.FitElement,
            };
            pdfGrid.Draw(page1, new PointF(), format);
            pdfDocument.Save(fileName);
        }
        /// <summary>
        /// Finds the image cell at the same 1-based position; only cells flagged IsImage are
        /// touched.
        /// </summary>
        private static void CopyGraphicImage(ModelObject gridModel, int rowIndex, int columnIndex, PdfGridCell pdfGridCell)
        {
            CellInfo cell =
                gridModel.Cells.Find(
                    w => w.IsImage && w.RowIndex == rowIndex && w.ColumnIndex == columnIndex);
            if (cell == null)
            {
                return;
            }
            // Spans are inclusive bounds; e.g. Top 3 and Bottom 4 give RowSpan 2, Left 2 and Right
            // 2 give ColumnSpan 1.
            pdfGridCell.RowSpan = cell.Bottom - cell.Top + 1;
            pdfGridCell.ColumnSpan = cell.Right - cell.Left + 1;
            // A flagged cell with no bytes still gets its span and its value cleared, leaving an
            // empty cell.
            if (cell.ImageBinary != null)
            {
                // The bytes are wrapped in a MemoryStream set on a BitmapImage, and PdfImage then
                // reads that same stream through StreamSource.
                var imageSource = new BitmapImage();
                imageSource.BeginInit();
                var memoryStream = new MemoryStream(cell.ImageBinary);
                imageSource.StreamSource = memoryStream;
                imageSource.EndInit();
                pdfGridCell.Style.BackgroundImage = PdfImage.FromStream(imageSource.StreamSource);
            }
            // Cleared so the expression text kept on image cells is not drawn over the picture.
            pdfGridCell.Value = string.Empty;
        }
        /// <summary>
        /// Turns a merged range into PDF spans within the exported column range, leaving out
        /// excluded columns.
        /// </summary>
        private static void CopyCoveredCells(CellInfo cell, PdfGridCell pdfGridCell, ExportToPdfOptions exportingOptions)
        {
            // Clamps the merge to StartColumnIndex..EndColumnIndex; e.g. Left 2, Right 6 with a
            // range 1..4 gives leftIndex 2 and rightIndex 4.
            int rightIndex = (cell.Right > exportingOptions.EndColumnIndex)
                ? exportingOptions.EndColumnIndex : cell.Right;
            int leftIndex = (cell.Left < exportingOptions.StartColumnIndex)
                ? exportingOptions.StartColumnIndex : cell.Left;

            // Only the top-left anchor of a merge gets spans here; other cells covered by the
            // merge fall through to the check below.
            if (cell.IsMerge && (cell.Top == cell.RowIndex) && cell.Left == cell.ColumnIndex)
            {
                int excludeCount = 0;
                if (exportingOptions.ExcludeColumns.Count > 0)
                {
                    // Counts excluded columns after the first one inside the span; e.g. left 2,
                    // right 4 with column 3 excluded gives excludeCount 1 and ColumnSpan 4 - 2 - 1
                    // + 1 = 2.
                    for (int i = leftIndex + 1; i <= rightIndex; ++i)
                    {
                        if (exportingOptions.ExcludeColumnsIndexList.Contains(i))
                        {
                            ++excludeCount;
                        }
                    }
                }
                pdfGridCell.ColumnSpan = (((rightIndex - leftIndex) > 0) ? (rightIndex - leftIndex - excludeCount + 1) : 1);
                // Row span is the inclusive height, with a minimum of 1.
                pdfGridCell.RowSpan = ((cell.Bottom - cell.Top) > 0) ? (cell.Bottom - cell.Top + 1) : 1;
                return;
            }

            // A cell whose clamped left edge lies before its own column may become the visible
            // start of the merge when the columns before it are all excluded.
            if (leftIndex < cell.ColumnIndex)
            {
                if (exportingOptions.ExcludeColumnsIndexList.Contains(leftIndex))
                {
                    bool isCorner = true;
                    int offset = cell.ColumnIndex - leftIndex;
                    // Every column from leftIndex up to, but not including, this cell's column
                    // must be excluded for the cell to act as the corner.
                    for (int j = leftIndex; j < cell.ColumnIndex; ++j)
                    {
                        if (!exportingOptions.ExcludeColumnsIndexList.Contains(j))
                        {
                            isCorner = false;
                            break;
                        }
                    }
                    if (isCorner)
                    {
                        // offset cancels the columns before this cell, so the span is rightIndex -
                        // ColumnIndex + 1; e.g. Left 2, Right 5, cell column 4, columns 2 and 3
                        // excluded gives span 2, and the cell takes the merge's value. Row span is
                        // not changed here.
                        pdfGridCell.ColumnSpan = rightIndex - leftIndex - offset + 1;
                        pdfGridCell.Value = cell.Value;
                    }
                }
            }
        }
        /// <summary>
        /// Each side is set on every call: THICK gives a solid black pen of thickness 2, THIN a
        /// solid black pen of 0.15, converted by GridPdfConverterControl.ConvertToPdfBorder.
        /// </summary>
        private static void CopyBorders(ModelObject mo, CellInfo style, PdfGridCell pdfGridCell)
        {
            PdfBorders borders = pdfGridCell.Style.Borders;
            if (style.Cell.RightBorder == SCellBorderType.THICK)
            {
                borders.Right =
                    GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen()
                    {
                        Brush = new SolidColorBrush(Colors.Black),
                        Thickness = 2,
                        DashStyle = DashStyles.Solid
                    });
            }
            else if (style.Cell.RightBorder == SCellBorderType.THIN)
            {
                borders.Right =
                    GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen()
                    {
                        Brush = new SolidColorBrush(Colors.Black),
                        Thickness = 0.15,
                        DashStyle = DashStyles.Solid
                    });
            }
            else
            {
                // Any other border type gets a transparent pen of width 0, so that side draws
                // nothing visible.
                borders.Right = new PdfPen(PdfBrushes.Transparent, 0);
            }

            if (style.Cell.BottomBorder == SCellBorderType.THICK)
            {
                borders.Bottom =
                    GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen()
                    {
                        Brush = new SolidColorBrush(Colors.Black),
                        Thickness = 2,
                        DashStyle = DashStyles.Solid
                    });
            }
            else if (style.Cell.BottomBorder == SCellBorderType.THIN)
            {
                borders.Bottom = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen()
                {
                    Brush = new SolidColorBrush(Colors.Black),
                    Thickness = 0.15,
                    DashStyle = DashStyles.Solid
                });
            }
            else
            {
                // Same rule as the right side: types other than THICK and THIN draw nothing.
                borders.Bottom = new PdfPen(PdfBrushes.Transparent, 0);
            }

            if (style.Cell.TopBorder == SCellBorderType.THICK)
            {
                borders.Top = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen()
                {
                    Brush = new SolidColorBrush(Colors.Black),
                    Thickness = 2,
                    DashStyle = DashStyles.Solid
                });
            }
            else if (style.Cell.TopBorder == SCellBorderType.THIN)
            {
                borders.Top = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen()
                {
                    Brush = new SolidColorBrush(Colors.Black),
                    Thickness = 0.15,
                    DashStyle = DashStyles.Solid
                });
            }
            else
            {
                // Same rule as the right side for the top edge.
                borders.Top = new PdfPen(PdfBrushes.Transparent, 0);
            }

            if (style.Cell.LeftBorder == SCellBorderType.THICK)
            {
                borders.Left =
                    GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen()
                    {
                        Brush = new SolidColorBrush(Colors.Black),
                        Thickness = 2,
                        DashStyle = DashStyles.Solid
                    });
            }
            else if (style.Cell.LeftBorder == SCellBorderType.THIN)
            {
                borders.Left = GridPdfConverterControl.ConvertToPdfBorder(new System.Windows.Media.Pen()
                {
                    Brush = new SolidColorBrush(Colors.Black),
                    Thickness = 0.15,
                    DashStyle = DashStyles.Solid
                });
            }
            else
            {
                // Same rule as the right side for the left edge.
                borders.Left = new PdfPen(PdfBrushes.Transparent, 0);
            }
        }
        /// <summary>
        /// Alignment is read from the cell's font settings; with no font the grid's default string
        /// format is kept.
        /// </summary>
        private static void CopyAlignment(PdfGridCell pdfGridCell, CellInfo style)
        {
            if (style.Cell.Font == null)
            {
                return;
            }
            switch (style.Cell.Font.HorizontalAlignment)
            {
                case HorizontalAlignment.Center:
                    pdfGridCell.StringFormat.Alignment = PdfTextAlignment.Center;
                    break;
                case HorizontalAlignment.Left:
                    pdfGridCell.StringFormat.Alignment = PdfTextAlignment.Left;
                    break;
                case HorizontalAlignment.Right:
                    pdfGridCell.StringFormat.Alignment = PdfTextAlignment.Right;
                    break;
                // Stretch has no direct PDF match and is mapped to justified text.
                case HorizontalAlignment.Stretch:
                    pdfGridCell.StringFormat.Alignment = PdfTextAlignment.Justify;
                    break;
                // Any other horizontal value falls back to left.
                default:
                    pdfGridCell.StringFormat.Alignment = PdfTextAlignment.Left;
                    break;
            }

            switch (style.Cell.Font.VerticalAlignment)
            {
                case VerticalAlignment.Center:
                    pdfGridCell.StringFormat.LineAlignment = PdfVerticalAlignment.Middle;
                    break;
                case VerticalAlignment.Bottom:
                    pdfGridCell.StringFormat.LineAlignment = PdfVerticalAlignment.Bottom;
                    break;
                case VerticalAlignment.Top:
                    pdfGridCell.StringFormat.LineAlignment = PdfVerticalAlignment.Top;
                    break;
                // Any other vertical value, including stretch, falls back to middle.
                default:
                    pdfGridCell.StringFormat.LineAlignment = PdfVerticalAlignment.Middle;
                    break;
            }
        }
        /// <summary>
        /// Alpha is fixed at 255, so every styled cell receives an opaque fill from its foreground
        /// RGB; there is no transparent case.
        /// </summary>
        private static void CopyBackground(CellInfo cellStyle, PdfGridCell pdfGridCell)
        {
            System.Windows.Media.Color excelColor =
                 System.Windows.Media.Color.FromArgb((byte)255, cellStyle.Cell.ForegroundColorR, cellStyle.Cell.ForegroundColorG,
                    cellStyle.Cell.ForegroundColorB);
            pdfGridCell.Style.BackgroundBrush =
                new PdfSolidBrush(new PdfColor(System.Drawing.Color.FromArgb(excelColor.A, excelColor.R, excelColor.G, excelColor.B)));
        }
        /// <summary>
        /// Builds a System.Drawing font from the cell's font settings and wraps it as a PDF
        /// TrueType font; with no font the cell keeps the grid default.
        /// </summary>
        private static void CopyFontStyle(PdfGridCell pdfGridCell, CellInfo cellStyle)
        {
            if (cellStyle.Cell.Font == null)
            {
                return;
            }
            bool isBold = false;
            bool isItalic = false;
            bool isUnderline = false;
            bool isStrikeout = false;
            // Boldweight is read as an OpenType weight; the named weights compare by value, so
            // only 600, 700 and 800 count as bold, and a weight such as 900 stays regular.
            FontWeight fw = FontWeight.FromOpenTypeWeight(cellStyle.Cell.Font.Boldweight);
            if (fw == FontWeights.Bold || fw == FontWeights.DemiBold || fw == FontWeights.ExtraBold || fw == FontWeights.SemiBold || fw == FontWeights.UltraBold)
            {
                isBold = true;
            }
            isItalic = cellStyle.Cell.Font.IsItalic;
            // Only an underline value of exactly 1 turns underline on.
            if (cellStyle.Cell.Font.Underline == 1)
            {
                isUnderline = true;
            }
            // FontHeight is passed as the font's em size, which this Font constructor takes in
            // points.
            short size = cellStyle.Cell.Font.FontHeight;
            var fontFamilyName = cellStyle.Cell.Font.FontName;
            PdfTrueTypeFont pdfTrueTypeFont = null;
            var drawingfont = new Font(fontFamilyName, size,
                (isBold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular) |
                (isItalic ? System.Drawing.FontStyle.Italic : System.Drawing.FontStyle.Regular) |
                (isUnderline ? System.Drawing.FontStyle.Underline : System.Drawing.FontStyle.Regular) |
                (isStrikeout ? System.Drawing.FontStyle.Strikeout : System.Drawing.FontStyle.Regular));
            string value = (cellStyle.Value != null) ? cellStyle.Value.ToString() : "";
            // UTF-8 byte count equals the character count only for all-ASCII text; e.g. "abc" is 3
            // bytes for 3 chars and gives false, while "é" is 2 bytes for 1 char and gives true,
            // so the Unicode choice is made per cell from its own value.
            bool isUnicode = ((System.Text.Encoding.UTF8.GetByteCount(value) == value.Length) ? false : true);
            pdfTrueTypeFont = new PdfTrueTypeFont(drawingfont, isUnicode);
            pdfGridCell.Style.Font = pdfTrueTypeFont;

            // Text colour is likewise always opaque.
            System.Windows.Media.Color color =
                System.Windows.Media.Color.FromArgb((byte)255, cellStyle.Cell.Font.FontColorR, cellStyle.Cell.Font.FontColorG,
                    cellStyle.Cell.Font.FontColorB);
            pdfGridCell.Style.TextBrush =
                new PdfSolidBrush(new PdfColor(System.Drawing.Color.FromArgb(color.A, color.R, color.G, color.B)));
        }

        /// <summary>
        /// 保存到PDF
        /// </summary>
        /// <param name="model"></param>
        /// <param name="dt">数据源</param>
        public static void SaveToCellsToPdf(string filePath, ModelObject model, DataTable dt, ExportToPdfOptions exportingOptions)
        {
            // Template cells fall into three groups by FirstDataIndex: rows above it are cloned
            // unchanged, the data row is cloned once per record, and rows below are moved down in
            // place.
            List<CellInfo> totalInfos = new List<CellInfo>();
            int rowCount = model.RowCount;//获取原始数据行数，之后会动态添加
            // With no table or no records nothing is exported and the model is left untouched.
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            int dtCount = dt.Rows.Count;//动态显示数据的数量
            int maxColumn = 0;//可动态更改数据行的单元格的最右边位置
            List<CellInfo> oldCellInfos = model.Cells.FindAll(w => w.RowIndex < model.FirstDataIndex);

            //可以动态显示数据的单元格列表
            List<CellInfo> dynamicCellInfos = model.Cells.FindAll(wde =>
            wde.RowIndex == model.FirstDataIndex && !string.IsNullOrEmpty(wde.Value));
            // Data-row cells with an empty value are left out, so they do not appear in the
            // output; a data row with no such cells exports nothing.
            if (dynamicCellInfos == null || dynamicCellInfos.Count == 0)
            {
                return;
            }
            // Takes the column of the last matching cell in list order; this is the rightmost
            // column only if the data row's cells are ordered by column.
            maxColumn = dynamicCellInfos[dynamicCellInfos.Count - 1].ColumnIndex;
            CellInfo firstCell = dynamicCellInfos[0];
            // Rows per record come from the first data cell's merge height; e.g. Top 5 and Bottom
            // 6 give 2 rows per record.
            int addRowCount = firstCell.Bottom - firstCell.Top + 1;//一行数据对应的rowCount
            // E.g. RowCount 10, 3 records and 2 rows per record give 16.
            rowCount = rowCount + (dt.Rows.Count * addRowCount);//重置总的行数
            //数据可以改变后面的数据
            List<CellInfo> showCounterCellInfos = model.Cells.FindAll(w => w.RowIndex > model.FirstDataIndex);
            //1.添加添加显示动态数据单元格前面的静态单元格
            oldCellInfos.ForEach(w =>
            {
                CellInfo cellInfo = (CellInfo)w.Clone();
                // Index 0 makes expressions in the cells above the data row resolve against the
                // first record.
                cellInfo.DtIndex = 0;
                totalInfos.Add(cellInfo);
            });
            //2.添加动态数据显示的单元格
            for (int i = 0; i < dtCount; ++i)
            {
                dynamicCellInfos.ForEach(w =>
                {
                    CellInfo cellInfo = (CellInfo)w.Clone();
                    // Record i starts at FirstDataIndex + i * addRowCount; e.g. FirstDataIndex 5
                    // with 2 rows per record gives rows 5, 7 and 9.
                    cellInfo.DtIndex = i;
                    cellInfo.RowIndex = model.FirstDataIndex + i * addRowCount;
                    if (cellInfo.IsMerge)
                    {
                        // A merged clone keeps its height and is re-anchored at its new row.
                        cellInfo.Top = cellInfo.RowIndex;
                        cellInfo.Bottom = cellInfo.Top + (w.Bottom - w.Top);
                    }
                    totalInfos.Add(cellInfo);
                });
            }
            if (showCounterCellInfos != null && showCounterCellInfos.Count > 0)
            {
                // These are the model's own cell objects, not clones, so moving them changes the
                // model's cells directly.
                showCounterCellInfos.ForEach(w =>
                {
                    if (w.ColumnIndex <= maxColumn)
                    {
                        // The template data row occupies addRowCount rows and n records occupy n
                        // times that, so later rows move down by (n - 1) * addRowCount. For
                        // example, FirstDataIndex = 5, a cell at row 7 and 3 one-row records give
                        // row 9. Cells right of maxColumn keep their row.
                        w.RowIndex = w.RowIndex + (dtCount - 1) * addRowCount;
                        if (w.IsMerge)
                        {
                            // The merge keeps its height and is re-anchored at the moved row.
                            int addCount = (w.Bottom - w.Top);
                            w.Top = w.RowIndex;
                            w.Bottom = w.Top + addCount;
                        }
                    }
                    // Cells right of maxColumn are still added, at their old rows.
                    totalInfos.Add(w);
                });
            }
            // Set before SetCellInfo so the engine has this table when the expressions are parsed.
            HistoryFunctionEngine.GetInstance().DtSource = dt;
            SetCellInfo(totalInfos);//将单层结构表达式替换为实际值 "=H20"->"98.56"

            // The model is overwritten with the expanded layout, which GridCellToPdf then reads
            // (using RowCount - 1 rows).
            model.RowCount = rowCount;
            model.Cells = totalInfos;

            GridCellToPdf(model, exportingOptions, filePath);
        }

        /// <summary>
        /// Expands the template the same way as the overload above; only the expression step
        /// differs, taking image bytes for image-field cells.
        /// </summary>
        public static void SaveToCellsToPdf(string filePath, ModelObject model, DataTable dt,
            ExportToPdfOptions exportingOptions, byte[][] imageBytes)
        {
            List<CellInfo> totalInfos = new List<CellInfo>();
            int rowCount = model.RowCount;//获取原始数据行数，之后会动态添加
            if (dt == null || dt.Rows.Count == 0)
            {
                return;
            }
            int dtCount = dt.Rows.Count;//动态显示数据的数量
            int maxColumn = 0;//可动态更改数据行的单元格的最右边位置
            List<CellInfo> oldCellInfos = model.Cells.FindAll(w => w.RowIndex < model.FirstDataIndex);

            //可以动态显示数据的单元格列表
            List<CellInfo> dynamicCellInfos = model.Cells.FindAll(wde =>
            wde.RowIndex == model.FirstDataIndex && !string.IsNullOrEmpty(wde.Value));
            if (dynamicCellInfos == null || dynamicCellInfos.Count == 0)
            {
                return;
            }
            maxColumn = dynamicCellInfos[dynamicCellInfos.Count - 1].ColumnIndex;
            CellInfo firstCell = dynamicCellInfos[0];
            int addRowCount = firstCell.Bottom - firstCell.Top + 1;//一行数据对应的rowCount
            rowCount = rowCount + (dt.Rows.Count * addRowCount);//重置总的行数
            //数据可以改变后面的数据
            List<CellInfo> showCounterCellInfos = model.Cells.FindAll(w => w.RowIndex > model.FirstDataIndex);
            //1.添加添加显示动态数据单元格前面的静态单元格
            oldCellInfos.ForEach(w =>
            {
                CellInfo cellInfo = (CellInfo)w.Clone();
                cellInfo.DtIndex = 0;
                totalInfos.Add(cellInfo);
            });
            //2.添加动态数据显示的单元格
            for (int i = 0; i < dtCount; ++i)
            {
                dynamicCellInfos.ForEach(w =>
                {
                    CellInfo cellInfo = (CellInfo)w.Clone();
                    cellInfo.DtIndex = i;
                    cellInfo.RowIndex = model.FirstDataIndex + i * addRowCount;
                    if (cellInfo.IsMerge)
                    {
                        cellInfo.Top = cellInfo.RowIndex;
                        cellInfo.Bottom = cellInfo.Top + (w.Bottom - w.Top);
                    }
                    totalInfos.Add(cellInfo);
                });
            }
            if (showCounterCellInfos != null && showCounterCellInfos.Count > 0)
            {
                showCounterCellInfos.ForEach(w =>
                {
                    if (w.ColumnIndex <= maxColumn)
                    {
                        // The shift works the same way as in the overload without images: later
                        // rows move down by the number of records minus one, times the rows per
                        // record.
                        w.RowIndex = w.RowIndex + (dtCount - 1) * addRowCount;
                        if (w.IsMerge)
                        {
                            int addCount = (w.Bottom - w.Top);
                            w.Top = w.RowIndex;
                            w.Bottom = w.Top + addCount;
                        }
                    }
                    totalInfos.Add(w);
                });
            }
            HistoryFunctionEngine.GetInstance().DtSource = dt;
            // Image arrays are handed out in totalInfos order (cells above the data row, then each
            // record's data cells, then cells below), so imageBytes must follow that order and
            // hold an entry for every image-field cell.
            SetCellInfo(totalInfos, imageBytes);//将单层结构表达式替换为实际值 "=H20"->"98.56"


            model.RowCount = rowCount;
            model.Cells = totalInfos;
            GridCellToPdf(model, exportingOptions, filePath);
        }

        /// <summary>
        /// Resolves each cell's expression against its record; an empty or null list does nothing.
        /// </summary>
        private static void SetCellInfo(List<CellInfo> cells)
        {
            if (cells == null || cells.Count == 0)
            {
                return;
            }
            foreach (CellInfo cellInfo in cells)
            {
                SetReplaceSingleCell(cellInfo);
            }
        }

        private static void SetCellInfo(List<CellInfo> cells, byte[][] imageBytes)
        {
            if (cells == null || cells.Count == 0)
            {
                return;
            }
            // Passed by reference across all cells so each image-field cell takes the next array.
            var count = 0;
            foreach (var cellInfo in cells)
            {
                SetReplaceSingleCell(cellInfo, imageBytes, ref count);
            }
        }

        /// <summary>
        /// The first character of the value is dropped before parsing, e.g. "=H20" becomes "H20",
        /// and the expression is evaluated for the cell's DtIndex record.
        /// </summary>
        private static void SetReplaceSingleCell(CellInfo cellInfo)
        {
            string value = cellInfo.Value;
            string result = null;
            if (!string.IsNullOrEmpty(value) && value.Length > 0)
            {
                result = HistoryFunctionEngine.GetInstance().ParseDtFunction(0, cellInfo.DtIndex, value.Substring(1));
                // A null result keeps the expression text; otherwise the value is replaced with
                // the result.
                if (result == null)
                {
                    result = cellInfo.Value;
                }
                else
                {
                    cellInfo.Value = result;
                }
            }
        }

        private static void SetReplaceSingleCell(CellInfo cellInfo, byte[][] imageBinary, ref int count)
        {
            string value = cellInfo.Value;
            string result = null;
            if (!string.IsNullOrEmpty(value) && value.Length > 0)
            {
                var pararmeter = value.Substring(1);
                // An "Image" field is not parsed: the cell is flagged as an image and keeps its
                // expression text, which CopyGraphicImage later clears.
                var objectType = RTVFunctionEngine.GetInstance().GetObjectField(pararmeter);
                if (objectType == "Image")
                {
                    cellInfo.IsImage = true;
                    cellInfo.ImageBinary = imageBinary[count];
                    ++count;
                }
                else
                {
                    result = HistoryFunctionEngine.GetInstance().ParseDtFunction(0, cellInfo.DtIndex, value.Substring(1));
                }

                // In the image branch result stays null, so the value is never replaced there.
                if (result == null)
                {
                    result = cellInfo.Value;
                }
                else
                {
                    cellInfo.Value = result;
                }
            }
        }
    }

    /// <summary>
    /// Holds a start row and a row count, both zero when constructed.
    /// </summary>
    class DataItem
    {
        public DataItem()
        {
            StartRowIndex = 0;
            RowCount = 0;
        }

        public int StartRowIndex { get; set; }

        public int RowCount { get; set; }
    }
}
