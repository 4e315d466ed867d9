/*
 * Turns a loaded workbook into a streaming SXSSF copy, and offers helpers that clone or recolour
 * cell styles. GetSXSSFWorkbook copies every font and cell style first, then every sheet. Rows,
 * cells, merged regions, column widths, margins and print settings are copied sheet by sheet.
 * Destination fonts and styles are looked up by source index plus one, so CopyStyles must run
 * before any sheet is copied. The public colour and style helpers work on one workbook, picking an
 * HSSF palette index or an XSSF RGB value by the sheet's type.
 */
using LantaDex.IOC.BB.CellDataFormat;
using LantaDex.IOC.BB.Model;
using LantaDex.IOC.BB.Utility;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.Streaming;
using NPOI.XSSF.UserModel;
using NPOI.OpenXmlFormats.Dml;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using DIAView.Common.Log;
using NPOI.OpenXmlFormats.Dml.WordProcessing;
using LantaDex.ReportComponent.XlsIo;

namespace LantaDex.RENNOTIX.BB
{
    /// <summary>
    /// Excel sample
    /// </summary>
    public class ExportUtil
    {
        /// <summary>
        /// SXSSF style use CopyStyles throws OutofMemory
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static IWorkbook GetSXSSFWorkbook(IWorkbook source)
        {
            // LastRowNum is zero-based, so each entry is one less than that sheet's row count.
            var Rows = new List<int>();
            for (int i = 0; i < source.NumberOfSheets; i++)
            {
                var sheet = source.GetSheetAt(i);
                Rows.Add(sheet.LastRowNum);
            }
            // The source needs at least one sheet, since Max of an empty list throws. The window
            // is at least 100 rows, or else the largest sheet's row count. For example, a largest
            // LastRowNum of 250 gives 251, so every row of that sheet stays in memory.
            int maxRowAccess = Rows.Max();
            if (maxRowAccess < 100)
            {
                maxRowAccess = 100;
            }
            else
            {
                maxRowAccess += 1;
            }
            Logger.Debug("MaxRowCount:" + maxRowAccess);
            var wb = new SXSSFWorkbook(new XSSFWorkbook(), maxRowAccess); //keep maxRowAccess rows in memory, exceeding rows will be flushed to disk
            // Styles are copied before any sheet, because CopyCellStyle looks up the destination
            // style by source index plus one, and that slot has to exist already.
            CopyStyles(source, wb);
            for (int i = 0; i < source.NumberOfSheets; i++)
            {
                // Sheets are created in source order with the same names, so sheet positions
                // match.
                ISheet sheet = wb.CreateSheet(source.GetSheetAt(i).SheetName);
                CopySheets(source.GetSheetAt(i), sheet, wb);
            }
            return wb;
        }

        /// <summary>
        /// Create old cell format
        /// </summary>
        /// <param name="cyCell"></param>
        /// <param name="workbook"></param>
        /// <param name="dataFormat"></param>
        public static void CreateOldCellFormat(ICell cyCell, IWorkbook workbook, string dataFormat)
        {
            // A new style is created, not the shared one edited, so other cells using the old
            // style keep their format. Cells already in a date-time format are left as they are.
            var cellStyleOld = cyCell.CellStyle;
            var dataFormatType = CellDataFormatter.GetDataFormatType(cellStyleOld.GetDataFormatString());
            if (dataFormatType != LantaDex.IOC.BB.Model.MenuConfig.CellFormatEnum.DateTimeType)
            {
                var cellStyleNew = workbook.CreateCellStyle();
                //Clone old  Style
                cellStyleNew.SetFont(cellStyleOld.GetFont(workbook));
                // The copied fields include the old data format, so the new format has to be
                // assigned after this call to win.
                CopyStyle(cellStyleNew, cellStyleOld);
                var format = workbook.CreateDataFormat();
                cellStyleNew.DataFormat = format.GetFormat(dataFormat);
                cyCell.CellStyle = cellStyleNew;
            }
        }
        /// <summary>
        /// Gives the style a solid fill in the given colour. An .xls sheet needs a palette index
        /// from GetXLColor. For any other sheet the RGB is written straight into an XSSFCellStyle,
        /// and other style types are left alone.
        /// </summary>
        public static void SetBackgroundColor(ICellStyle cellStyle, ISheet sheet, string colorStr)
        {
            // Goes on only for hexadecimal digits such as FF0000; otherwise the style is left
            // unchanged.
            if (ColorUtil.IsIllegalHexadecimal(colorStr))
                return;
            // The "#" prefix lets the WPF converter parse the digits; for example "FF0000" becomes
            // "#FF0000", giving R=255, G=0, B=0.
            var color = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#" + colorStr);
            short colorIndex;
            if (sheet is NPOI.HSSF.UserModel.HSSFSheet)
            {
                colorIndex = GetXLColor(color, sheet);
                cellStyle.FillForegroundColor = colorIndex;
                cellStyle.FillPattern = FillPattern.SolidForeground;
            }
            else
            {
                var xssCellStyle = cellStyle as XSSFCellStyle;
                if (xssCellStyle != null)
                {
                    // An index is set first so that FillForegroundColorColor below returns a
                    // colour object, whose RGB is then overwritten.
                    xssCellStyle.FillForegroundColor = 0;
                    xssCellStyle.FillPattern = FillPattern.SolidForeground;
                    ((XSSFColor)xssCellStyle.FillForegroundColorColor).SetRgb(new byte[] { color.R, color.G, color.B });
                }
            }
        }
        /// <summary>
        /// Same check as SetBackgroundColor: unless the colour is hexadecimal digits, the font is
        /// left unchanged.
        /// </summary>
        public static void SetFontColor(ICellStyle cellStyle, ISheet sheet, string colorStr)
        {
            if (ColorUtil.IsIllegalHexadecimal(colorStr))
                return;
            var color = (Color)System.Windows.Media.ColorConverter.ConvertFromString("#" + colorStr);
            if (sheet is NPOI.HSSF.UserModel.HSSFSheet)
            {
                // A new font is made from a copy of the style's current font, so that other styles
                // sharing the old font keep their colour.
                short index = GetXLColor(color, sheet);
                var font = sheet.Workbook.CreateFont();
                CopyFont(font, sheet.Workbook.GetFontAt(cellStyle.FontIndex), sheet.Workbook);
                font.Color = index;
                cellStyle.SetFont(font);
            }
            else
            {
                var xssCellStyle = cellStyle as XSSFCellStyle;
                if (xssCellStyle != null)
                {
                    // On the XSSF route the colour is kept as RGB bytes, with no palette lookup.
                    var xssfColor = new XSSFColor(new byte[] { color.R, color.G, color.B });

                    XSSFFont xssfFont = (XSSFFont)sheet.Workbook.CreateFont();
                    xssfFont.CloneStyleFrom(sheet.Workbook.GetFontAt(xssCellStyle.FontIndex));
                    xssfFont.SetColor(xssfColor);
                    xssCellStyle.SetFont(xssfFont);
                }
            }
        }
        private static void CopyStyles(IWorkbook from, IWorkbook to)
        {
            // Fonts are all copied before styles, because CopyStyle picks its destination font by
            // index. The destination already holds one entry ahead of the copies, so source index
            // j lands at j+1.
            for (short j = 0; j < from.NumberOfFonts; j++)
            {
                CopyFont(to.CreateFont(), from.GetFontAt(j), from);
            }
            Logger.Debug("NumberOfFonts:" + from.NumberOfFonts);
            for (short j = 0; j < from.NumCellStyles; j++)
            {
                CopyStyle(to.CreateCellStyle(), from.GetCellStyleAt(j), from, to);
            }
            Logger.Debug("NumCellStyles:" + from.NumCellStyles);
        }
        private static void CopyFont(IFont toFront, IFont fontFrom, IWorkbook fromWorkbook)
        {
            // An XSSF target needs RGB. ConvertFontColor reads it from the source's HSSF palette;
            // any other source gives 0,0,0. Other font types take the raw colour index.
            if (toFront is XSSFFont)
            {
                ((XSSFFont)toFront).SetColor(ConvertFontColor(fontFrom.Color, fromWorkbook));
            }
            else
            {
                toFront.Color = fontFrom.Color;
            }
            toFront.FontHeightInPoints = fontFrom.FontHeightInPoints;
            toFront.FontName = fontFrom.FontName;
            toFront.IsBold = fontFrom.IsBold;
            toFront.IsItalic = fontFrom.IsItalic;
            // Underline is written only when set, so a plain source font leaves the new font's
            // default in place.
            if (fontFrom.Underline != FontUnderlineType.None)
            {
                toFront.Underline = fontFrom.Underline;
            }
        }
        /// <summary>
        /// Clones a style across workbooks. The destination must be an XSSFCellStyle, because it is
        /// cast without a check. Its fill takes RGB from ConvertColor plus the source's colour
        /// index.
        /// </summary>
        private static void CopyStyle(ICellStyle toCellStyle, ICellStyle fromCellStyle, IWorkbook fromWorkbook, IWorkbook toWorkbook)
        {
            toCellStyle.Alignment = fromCellStyle.Alignment;
            //边框和边框颜色
            toCellStyle.BorderBottom = fromCellStyle.BorderBottom;
            toCellStyle.BorderLeft = fromCellStyle.BorderLeft;
            toCellStyle.BorderRight = fromCellStyle.BorderRight;
            toCellStyle.BorderTop = fromCellStyle.BorderTop;
            toCellStyle.TopBorderColor = fromCellStyle.TopBorderColor;
            toCellStyle.BottomBorderColor = fromCellStyle.BottomBorderColor;
            toCellStyle.RightBorderColor = fromCellStyle.RightBorderColor;
            toCellStyle.LeftBorderColor = fromCellStyle.LeftBorderColor;


            //数据格式
            var dataformat = fromCellStyle.GetDataFormatString();
            // The format is registered again by its string, because a format index from one
            // workbook need not mean the same format in another.
            if (!string.IsNullOrEmpty(dataformat))
            {
                var format = toWorkbook.CreateDataFormat();
                toCellStyle.DataFormat = format.GetFormat(dataformat);
            }
            ((XSSFCellStyle)toCellStyle).FillForegroundColorColor = new XSSFColor();
            ((XSSFColor)toCellStyle.FillForegroundColorColor).SetRgb(ConvertColor(fromCellStyle.FillForegroundColorColor));
            ((XSSFColor)toCellStyle.FillForegroundColorColor).Indexed = (fromCellStyle.FillForegroundColor);
            toCellStyle.FillPattern = fromCellStyle.FillPattern;
            toCellStyle.IsHidden = fromCellStyle.IsHidden;
            toCellStyle.VerticalAlignment = fromCellStyle.VerticalAlignment;
            toCellStyle.WrapText = fromCellStyle.WrapText;
            // If the style points past the last font, fonts are added to both workbooks, one pair
            // per step, until that index exists. With 5 fonts and FontIndex 6, steps 5 and 6 add
            // two fonts to each, which keeps the +1 mapping.
            if (fromCellStyle.FontIndex >= fromWorkbook.NumberOfFonts)
            {
                //add error "parameter is incorrect" FontIndex must equal or less than NumberOfFonts
                for (short j = fromWorkbook.NumberOfFonts; j <= fromCellStyle.FontIndex; j++)
                {
                    CopyFont(fromWorkbook.CreateFont(), fromCellStyle.GetFont(fromWorkbook), fromWorkbook);
                    CopyFont(toWorkbook.CreateFont(), fromWorkbook.GetFontAt(j), fromWorkbook);
                }
            }
            // Same offset as CopyStyles: source font k is destination font k+1.
            short toFontIndex = (short)(fromCellStyle.GetFont(fromWorkbook).Index + 1);
            toCellStyle.SetFont(toWorkbook.GetFontAt(toFontIndex));
        }
        /// <summary>
        /// Copies one sheet's content into an empty destination sheet. The list of merged regions
        /// is kept per sheet, so each region is added to the destination only once.
        /// </summary>
        private static void CopySheets(ISheet source, ISheet destination, IWorkbook workbook)
        {
            int maxColumnNUm = 0;
            List<CellRangeAddress> mergedRegions = new List<CellRangeAddress>();
            /*
             * Foreach row
             */
            for (int i = source.FirstRowNum; i <= source.LastRowNum; i++)
            {
                // A destination row is created even where the source row is missing, so row
                // numbers line up and empty rows exist.
                IRow srcRow = source.GetRow(i);
                IRow destRow = destination.CreateRow(i);

                if (srcRow != null)
                {
                    CopyRow(source, destination, srcRow, destRow, mergedRegions);
                    if (srcRow.LastCellNum > maxColumnNUm)
                    {
                        maxColumnNUm = srcRow.LastCellNum;
                    }
                }
            }
            // LastCellNum is one past the last cell, so this inclusive loop also sets the width of
            // one column beyond the widest row.
            for (int i = 0; i <= maxColumnNUm; i++)
            {
                destination.SetColumnWidth(i, source.GetColumnWidth(i));
            }
            //add process for margin
            destination.SetMargin(NPOI.SS.UserModel.MarginType.RightMargin, source.GetMargin(NPOI.SS.UserModel.MarginType.RightMargin));
            destination.SetMargin(NPOI.SS.UserModel.MarginType.TopMargin, source.GetMargin(NPOI.SS.UserModel.MarginType.TopMargin));
            destination.SetMargin(NPOI.SS.UserModel.MarginType.LeftMargin, source.GetMargin(NPOI.SS.UserModel.MarginType.LeftMargin));
            destination.SetMargin(NPOI.SS.UserModel.MarginType.BottomMargin, source.GetMargin(NPOI.SS.UserModel.MarginType.BottomMargin));

            destination.PrintSetup.Copies = source.PrintSetup.Copies;
            destination.PrintSetup.NoColor = source.PrintSetup.NoColor;
            destination.PrintSetup.Landscape = source.PrintSetup.Landscape;
            destination.PrintSetup.PaperSize = source.PrintSetup.PaperSize; // "to" instead "destination" will lead to a crash when click on "print"
            destination.FitToPage = source.FitToPage;
            destination.PrintSetup.FitHeight = source.PrintSetup.FitHeight;
            // The scale is copied only when positive, so a zero or negative value leaves the
            // destination's default.
            if (source.PrintSetup.Scale > 0)
                destination.PrintSetup.Scale = source.PrintSetup.Scale; //add for set print scale
            destination.PrintSetup.FitWidth = source.PrintSetup.FitWidth;
            destination.IsPrintGridlines = source.IsPrintGridlines;
        }
        /** copy Row**/
        private static void CopyRow(ISheet srcSheet, ISheet destSheet, IRow srcRow, IRow destRow, List<CellRangeAddress> mergedRegions)
        {
            destRow.Height = srcRow.Height;
            // Empty rows report LastCellNum as -1, and the guard skips them.
            for (int j = srcRow.FirstCellNum; srcRow.LastCellNum >= 0 && j <= srcRow.LastCellNum; j++)
            {
                ICell oldCell = srcRow.GetCell(j);
                ICell newCell = destRow.GetCell(j);
                if (oldCell != null)
                {
                    if (newCell == null)
                    {
                        newCell = destRow.CreateCell(j);
                    }
                    CopyCell(oldCell, newCell, destSheet);
                    // The region is found by scanning all merged regions, so the cost grows with
                    // cells times regions.
                    CellRangeAddress mergedRegion = GetMergedRegion(srcSheet, srcRow.RowNum, (short)oldCell.ColumnIndex);
                    if (mergedRegion != null)
                    {
                        // A new address object is added rather than the source's. Each cell inside
                        // a region finds that same region again, and the duplicate check adds it
                        // only for the first cell.
                        CellRangeAddress newMergedRegion = new CellRangeAddress(mergedRegion.FirstRow, mergedRegion.LastRow, mergedRegion.FirstColumn, mergedRegion.LastColumn);
                        if (IsNewMergedRegion(newMergedRegion, mergedRegions))
                        {
                            mergedRegions.Add(newMergedRegion);
                            destSheet.AddMergedRegion(newMergedRegion);
                        }
                    }
                }
            }
        }

        private static void CopyCell(ICell oldCell, ICell newCell, ISheet destSheet)
        {
            CopyCellStyle(oldCell, newCell);
            CopyCellValue(oldCell, newCell, destSheet);
        }
        /// <summary>
        /// Copy Cell Value
        /// </summary>
        /// <param name="oldCell"></param>
        /// <param name="newCell"></param>
        /// <param name="destSheet"></param>
        private static void CopyCellValue(ICell oldCell, ICell newCell, ISheet destSheet)
        {
            switch (oldCell.CellType)
            {
                case CellType.Boolean:
                    newCell.SetCellValue(oldCell.BooleanCellValue);
                    break;
                case CellType.Error:
                    newCell.SetCellValue(oldCell.ErrorCellValue);
                    break;

                // Only the formula text is copied, not a cached result.
                case CellType.Formula:
                    newCell.SetCellFormula(oldCell.CellFormula);
                    break;
                case CellType.Numeric:
                    // Numeric cells with a date format are copied as DateTime, others as double.
                    if (DateUtil.IsCellDateFormatted(oldCell))
                    {
                        newCell.SetCellValue(oldCell.DateCellValue);
                    }
                    else
                    {
                        newCell.SetCellValue(oldCell.NumericCellValue);
                    }
                    break;
                case CellType.String:
                    //add for fix some problem like "\r\t" in cell value
                    string cellValue = oldCell.StringCellValue;
                    // For example, "\r\tA\tB\r\n\rC" loses its leading "\r\t", then all tabs,
                    // giving "AB\r\n\rC". The "\r\n\r" then becomes "\r\n", so the result is
                    // "AB\r\nC".
                    if (cellValue.StartsWith("\r\t"))
                    {
                        cellValue = cellValue.Substring(2);
                    }
                    cellValue = cellValue.Replace("\t", "");
                    cellValue = cellValue.Replace("\r\n\r", "\r\n");
                    newCell.SetCellValue(cellValue);
                    break;
                default:
                    break;
            }
        }

        private static void CopyCellStyle(ICell oldCell, ICell newCell)
        {
            if (oldCell.CellStyle == null)
            {
                return;
            }
            // Source style k is mapped to destination style k+1, the slot CopyStyles filled; a
            // cell with no style keeps the default.
            newCell.CellStyle = newCell.Sheet.Workbook.GetCellStyleAt((short)(oldCell.CellStyle.Index + 1));
        }
        /// <summary>
        /// Get the merged region that contains the cell
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowNum"></param>
        /// <param name="cellNum"></param>
        /// <returns></returns>
        private static CellRangeAddress GetMergedRegion(ISheet sheet, int rowNum, short cellNum)
        {
            // The first region containing the cell is returned, or null when the cell lies in
            // none.
            for (int i = 0; i < sheet.NumMergedRegions; i++)
            {
                CellRangeAddress merged = sheet.GetMergedRegion(i);
                if (merged.IsInRange(rowNum, cellNum))
                {
                    return merged;
                }
            }

            return null;
        }


        /// <summary>
        /// 判断合并了行单元格是否是新的
        /// </summary>
        /// <param name="newMergedRegion"></param>
        /// <param name="mergedRegions"></param>
        /// <returns></returns>
        private static bool IsNewMergedRegion(CellRangeAddress newMergedRegion, List<CellRangeAddress> mergedRegions)
        {
            // A region counts as new only if no stored one matches it on all four bounds.
            return !mergedRegions.Any(r => r.FirstColumn == newMergedRegion.FirstColumn
                && r.LastColumn == newMergedRegion.LastColumn
                && r.FirstRow == newMergedRegion.FirstRow
                && r.LastRow == newMergedRegion.LastRow);
        }

        /// <summary>
        /// Convert IColor to byte array ,now only support
        /// HSSFColor to byte[]
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private static byte[] ConvertColor(IColor color)
        {
            // Only an HSSFColor yields RGB; any other colour, or null, gives white.
            var rgbColor = new byte[] { 0xFF, 0xFF, 0xFF };//White
            if (color is HSSFColor)
            {
                var c = color as HSSFColor;
                if (c != null)
                {
                    rgbColor = c.RGB;
                }
            }
            return rgbColor;
        }
        private static XSSFColor ConvertFontColor(short color, IWorkbook fromWorkbook)
        {
            // The RGB stays 0,0,0 (black) for a non-HSSF source, or when the palette has no entry
            // for the index.
            var fontColor = new XSSFColor();
            byte[] rgbb = new byte[3];
            if (fromWorkbook is NPOI.HSSF.UserModel.HSSFWorkbook)
            {
                HSSFColor foreColor = (fromWorkbook as NPOI.HSSF.UserModel.HSSFWorkbook).GetCustomPalette().GetColor(color);
                if (foreColor != null)
                {
                    rgbb = foreColor.RGB;
                }
            }

            fontColor.SetRgb(rgbb);
            return fontColor;
        }
        /// <summary>
        /// copy style
        /// </summary>
        /// <param name="toCellStyle">destination</param>
        /// <param name="fromCellStyle"></param>
        public static void CopyStyle(ICellStyle toCellStyle, ICellStyle fromCellStyle)
        {
            //水平对齐样式
            toCellStyle.Alignment = fromCellStyle.Alignment;
            //边框和边框颜色
            toCellStyle.BorderBottom = fromCellStyle.BorderBottom;
            toCellStyle.BorderLeft = fromCellStyle.BorderLeft;
            toCellStyle.BorderRight = fromCellStyle.BorderRight;
            toCellStyle.BorderTop = fromCellStyle.BorderTop;
            toCellStyle.TopBorderColor = fromCellStyle.TopBorderColor;
            toCellStyle.BottomBorderColor = fromCellStyle.BottomBorderColor;
            toCellStyle.RightBorderColor = fromCellStyle.RightBorderColor;
            toCellStyle.LeftBorderColor = fromCellStyle.LeftBorderColor;
            //数据格式
            toCellStyle.DataFormat = fromCellStyle.DataFormat;
            //背景和前景
            toCellStyle.FillForegroundColor = fromCellStyle.FillForegroundColor;
            // The font is not copied here; callers set it themselves. DataFormat and
            // FillForegroundColor are copied as indices, so they keep their meaning only when both
            // styles belong to the same workbook.
            toCellStyle.FillPattern = fromCellStyle.FillPattern;
            //隐藏
            toCellStyle.IsHidden = fromCellStyle.IsHidden;
            //垂直对齐样式
            toCellStyle.VerticalAlignment = fromCellStyle.VerticalAlignment;
            //文本是否折行
            toCellStyle.WrapText = fromCellStyle.WrapText;
        }
        private static short GetXLColor(System.Windows.Media.Color SystemColor, ISheet sheet)
        {
            // Palette indices exist only for HSSF workbooks; any other workbook gets 0.
            if (sheet.Workbook is null || !(sheet.Workbook is NPOI.HSSF.UserModel.HSSFWorkbook))
                return 0;
            var excelWorkbook = sheet.Workbook as NPOI.HSSF.UserModel.HSSFWorkbook;            
            short ExcelColor = 0;
            NPOI.HSSF.UserModel.HSSFPalette p = excelWorkbook.GetCustomPalette();
            // An exact palette match is used first. Otherwise the colour is added, and if adding
            // throws, the nearest existing palette colour is used.
            HSSFColor mydefined = p.FindColor(SystemColor.R, SystemColor.G, SystemColor.B);
            if (mydefined == null)
            {
                try
                {
                    mydefined = p.AddColorExt(SystemColor.R, SystemColor.G, SystemColor.B);
                }
                catch
                {
                    mydefined = p.FindSimilarColor(SystemColor.R, SystemColor.G, SystemColor.B);
                }
                // If no colour was found or added, the index stays 0.
                if (mydefined is object)
                    ExcelColor = mydefined.Indexed;
            }
            else
                ExcelColor = mydefined.Indexed;
            return ExcelColor;
        }
    }
}
