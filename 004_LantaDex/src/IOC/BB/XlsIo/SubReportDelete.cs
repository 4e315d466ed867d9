/*
 * Removes a sub-report from a sheet's model and wipes its area on the active grid. DeleteSubReport
 * first drops the template, then builds a throwaway HSSF sheet of blank, white-filled cells. It
 * imports that sheet over the sub-report's origin so the old cell contents and styles are
 * overwritten. Graphic cells, range borders and covered (merged) cells inside the same rectangle
 * are then cleared, and the rectangle is invalidated for repaint. GetCellStyle and GetXLColor turn
 * a default GridStyleInfo into an NPOI font and cell style, mapping colours onto the workbook
 * palette.
 */
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.XlsIo;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using System.Windows;
using System.Windows.Media;

namespace LantaDex.IOC.BB.XlsIo
{
    public class SubReportDelete
    {
        /// <summary>
        /// The cleared area spans RowCount - 1 rows and ColumCount - 1 columns from the origin
        /// cell. For example, with origin (10, 2), RowCount 5 and ColumCount 4, the loops build
        /// rows 0..3 and columns 0..2, and gridRangeInfo becomes rows 10..13, columns 2..4.
        /// </summary>
        public static void DeleteSubReport(DiaViewMainControl view, ModelObject subModel, int sheetIndex)
        {
            view.ModelObject[sheetIndex].SubReportTemplates.Remove(subModel);
            IWorkbook hssfWorkbook = new HSSFWorkbook();
            CellStyleInstancecs cellStyleInstance = new CellStyleInstancecs(hssfWorkbook);
            ISheet iSheet = hssfWorkbook.CreateSheet();
            // One style object is created here and assigned to every blank cell, so the border
            // setters below change that shared instance.
            ICellStyle cellStyle = GetCellStyle(new GridStyleInfo(), iSheet, cellStyleInstance);
            PdfUnitConvertor pdfUnitConvertor = new PdfUnitConvertor();
            for (int i = 0; i < subModel.RowCount - 1; i++)
            {
                IRow iRow = iSheet.CreateRow(i);
                // Each row is given the height of 20 pixels converted to points, as NPOI row
                // heights are set in points.
                iRow.HeightInPoints = (float)pdfUnitConvertor.ConvertFromPixels(20f, PdfGraphicsUnit.Point);
                for (int j = 0; j < subModel.ColumCount - 1; j++)
                {
                    ICell iCell = iRow.CreateCell(j);
                    if (i == 0)
                    {
                        cellStyle.BorderTop = BorderStyle.Thick;
                    }
                    if (i == subModel.RowCount - 2)
                    {
                        cellStyle.BorderBottom = BorderStyle.Thick;
                    }
                    if (j == 0)
                    {
                        cellStyle.BorderLeft = BorderStyle.Thick;
                    }
                    if (j == subModel.ColumCount - 2)
                    {
                        cellStyle.BorderRight = BorderStyle.Thick;
                    }
                    iCell.CellStyle = cellStyle;
                    iCell.SetCellType(NPOI.SS.UserModel.CellType.Blank);
                    iCell.SetCellValue(string.Empty);
                }
            }
            // Formulas are not imported, so the blank sheet only replaces values and styles in the
            // grid.
            SubReportImport.ImportFromExcelToVirtualGrid(view.ActiveGrid.Model, iSheet, hssfWorkbook, subModel.OriginCellRow, subModel.OriginCellColumn, importFormula: false);
            DeleteImages(view.ActiveGrid.Model, subModel);
            GridRangeInfo gridRangeInfo = new GridRangeInfo(subModel.OriginCellRow, subModel.OriginCellColumn, subModel.OriginCellRow + subModel.RowCount - 2, subModel.OriginCellColumn + subModel.ColumCount - 2);
            view.ActiveGrid.RemoveRangeBorder(gridRangeInfo);
            RemoveMergedRegion(view.ActiveGrid.Model, gridRangeInfo, view.ActiveGrid.Model.CoveredCells);
            view.ActiveGrid.Model.InvalidateCell(gridRangeInfo);
        }

        /// <summary>
        /// Walks every cell of the range and removes the covered-cell entry found there. It then
        /// invalidates the covered cell's own bounds, which may reach past the range.
        /// </summary>
        private static void RemoveMergedRegion(GridModel grid, GridRangeInfo range, GridCoveredCellInfoCollection coversRange)
        {
            for (int i = range.Top; i <= range.Bottom; i++)
            {
                for (int j = range.Left; j <= range.Right; j++)
                {
                    CoveredCellInfo coveredCell = coversRange.GetCoveredCell(i, j);
                    coversRange.Remove(coveredCell);
                    if (coveredCell != null)
                    {
                        grid.InvalidateNotify(new GridRangeInfo(coveredCell.Top, coveredCell.Left, coveredCell.Bottom, coveredCell.Right));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the palette index for a colour, or 0 when the sheet has no HSSF workbook or no
        /// colour could be resolved.
        /// </summary>
        public static short GetXLColor(System.Windows.Media.Color SystemColour, ISheet sheet)
        {
            if (sheet.Workbook == null || !(sheet.Workbook is HSSFWorkbook))
            {
                return 0;
            }
            HSSFWorkbook hSSFWorkbook = sheet.Workbook as HSSFWorkbook;
            short num = 0;
            HSSFPalette customPalette = hSSFWorkbook.GetCustomPalette();
            // An exact RGB match in the custom palette is reused as is.
            HSSFColor hSSFColor = customPalette.FindColor(SystemColour.R, SystemColour.G, SystemColour.B);
            if (hSSFColor == null)
            {
                try
                {
                    // When adding the colour throws, the nearest existing palette colour is used
                    // instead.
                    hSSFColor = customPalette.AddColor(SystemColour.R, SystemColour.G, SystemColour.B);
                }
                catch
                {
                    hSSFColor = customPalette.FindSimilarColor(SystemColour.R, SystemColour.G, SystemColour.B);
                }
                if (hSSFColor != null)
                {
                    num = hSSFColor.Indexed;
                }
            }
            else
            {
                num = hSSFColor.Indexed;
            }
            return num;
        }

        /// <summary>
        /// Builds a font and cell style from a GridStyleInfo through cellStyleInstance, so both are
        /// created in the given workbook.
        /// </summary>
        private static ICellStyle GetCellStyle(GridStyleInfo gridCell, ISheet workSheet, CellStyleInstancecs cellStyleInstance)
        {
            bool isBold = gridCell.Font.FontWeight == FontWeights.Bold;
            bool isItalic = gridCell.Font.FontStyle == FontStyles.Italic;
            // Underline is 1 only when the decorations equal TextDecorations.Underline; null or
            // any other decoration gives 0.
            byte underline = gridCell.Font.TextDecorations == null ? ((byte)0) : ((gridCell.Font.TextDecorations == TextDecorations.Underline) ? ((byte)1) : ((byte)0));
            // The font size is cast to short, so a fractional size such as 10.5 becomes 10.
            short fontHeightInPoints = (short)gridCell.Font.FontSize;
            string fontName = gridCell.Font.FontFamily.Source;
            // The foreground brush is read through an as-cast to SolidColorBrush before its colour
            // is taken.
            short color = GetXLColor((gridCell.Foreground as SolidColorBrush).Color, workSheet);
            FontClone clonedInfo = new FontClone
            {
                IsBold = isBold,
                IsItalic = isItalic,
                Underline = (FontUnderlineType)underline,
                FontHeightInPoints = fontHeightInPoints,
                Color = color,
                FontName = fontName
            };
            IFont iFont = cellStyleInstance.CreateFont(clonedInfo);
            CellStyleClone clonedInfo2 = new CellStyleClone();
            // Any horizontal alignment other than Center or Left is mapped to Right.
            if (gridCell.HorizontalAlignment == System.Windows.HorizontalAlignment.Center)
            {
                clonedInfo2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
            }
            else if (gridCell.HorizontalAlignment == System.Windows.HorizontalAlignment.Left)
            {
                clonedInfo2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Left;
            }
            else
            {
                clonedInfo2.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Right;
            }
            // Any vertical alignment other than Center or Top is mapped to Bottom.
            if (gridCell.VerticalAlignment == System.Windows.VerticalAlignment.Center)
            {
                clonedInfo2.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
            }
            else if (gridCell.VerticalAlignment == System.Windows.VerticalAlignment.Top)
            {
                clonedInfo2.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Top;
            }
            else
            {
                clonedInfo2.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Bottom;
            }
            _ = gridCell.Background;
            // The fill is always opaque white, built from the RGB of Brushes.White, whatever the
            // cell's own background is.
            SolidColorBrush solidColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(byte.MaxValue, Brushes.White.Color.R, Brushes.White.Color.G, Brushes.White.Color.B));
            clonedInfo2.FillForegroundColor = GetXLColor(solidColorBrush.Color, workSheet);
            clonedInfo2.FillPattern = FillPattern.SolidForeground;
            // All four borders start as None.
            clonedInfo2.BorderBottom = BorderStyle.None;
            clonedInfo2.BorderLeft = BorderStyle.None;
            clonedInfo2.BorderRight = BorderStyle.None;
            clonedInfo2.BorderTop = BorderStyle.None;
            clonedInfo2.Font = iFont;
            return cellStyleInstance.CreateCellStyle(clonedInfo2);
        }

        /// <summary>
        /// Uses the same last row and column as gridRangeInfo in DeleteSubReport, so images are
        /// removed from exactly the cleared rectangle.
        /// </summary>
        private static void DeleteImages(GridModel grid, ModelObject subModel)
        {
            int originCellRow = subModel.OriginCellRow;
            int originCellColumn = subModel.OriginCellColumn;
            int lastRow = originCellRow + subModel.RowCount - 2;
            int lastColumn = originCellColumn + subModel.ColumCount - 2;
            for (int i = originCellRow; i <= lastRow; i++)
            {
                for (int j = originCellColumn; j <= lastColumn; j++)
                {
                    // For each cell, at most one graphic entry is removed, the one FindIndex
                    // returns; -1 means the cell has none.
                    int graphicIndex = grid.GraphicModel.GraphicCells.FindIndex(i, j);
                    if (graphicIndex != -1)
                    {
                        grid.GraphicModel.GraphicCells.RemoveAt(graphicIndex);
                    }
                }
            }
        }
    }
}
