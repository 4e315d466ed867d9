/*
 * Builds a copy of an NPOI workbook, one sheet at a time, in either the xlsx or the legacy xls
 * format. For each source sheet, ColneWorkbook first appends copies of all the source workbook's
 * fonts and cell styles to the destination. It then copies that sheet's rows, cells, merged
 * regions, column widths, margins and print settings, and finally its print area. Cells are not
 * given styles built one by one: CopyCellStyle picks the destination style by its offset into the
 * block just appended, so CopyStyles must run before CopySheets for the same sheet. Colours are
 * palette indices translated through RGB: they are read from the source palette and matched to the
 * nearest entry of the destination palette, or of a default legacy palette when the destination is
 * xlsx.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows.Media;
using NPOI.SS.Util;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;

namespace LantaDex.IOC.BB.XlsIo.Export
{
    using Model = NPOI.SS.UserModel;
    /// <summary>
    /// 工作簿导出
    /// </summary>
    [Obsolete("No Use")]
    public class WorkbookExport
    {
        /// <summary>
        /// 工作簿复函工作簿
        /// </summary>
        /// <param name="source">原工作簿</param>
        /// <param name="isXlsx">是否是Xlsx文件</param>
        /// <returns></returns>
        public static Model.IWorkbook ColneWorkbook(Model.IWorkbook source, bool isXlsx = false)
        {
            //  创建一个新的工作簿
            Model.IWorkbook dest = null;
            // The flag only picks the destination type; the source may be either kind, because
            // ConvertColor reads a non-legacy source's colours from a default palette.
            if (isXlsx)
            {
                dest = new XSSFWorkbook();
            }
            else
            {
                dest = new HSSFWorkbook();
            }

            //  遍历原工作簿中的sheet
            for (int i = 0; i < source.NumberOfSheets; i++)
            {
                //  依次创建新的工作表，且赋予和原工作表名称
                Model.ISheet sheet = dest.CreateSheet(source.GetSheetAt(i).SheetName);
                // Destination sheets are created in source order, so index i names the same sheet
                // in both workbooks, which SetPrintArea below relies on. Styles are appended again
                // for every sheet: a source with three sheets and 20 styles leaves three blocks of
                // 20 in the destination, and each sheet's cells use only the block appended for
                // that sheet.
                Model.ISheet source_sheet = source.GetSheetAt(i);
                //  复制格式
                CopyStyles(source_sheet, sheet, isXlsx);
                //  复制表格
                CopySheets(source_sheet, sheet, dest);
                //  复制打印区域
                string printArea = source.GetPrintArea(i);
                // A null print area is skipped, so the destination sheet is left without one.
                if (printArea != null)
                {
                    dest.SetPrintArea(i, printArea);
                }
            }
            return dest;
        }
        /// <summary>
        /// 复制样式
        /// </summary>
        /// <param name="from">源工作表</param>
        /// <param name="to">目标工作表</param>
        /// <param name="isXlsx">是否是Xlsx文件</param>
        private static void CopyStyles(Model.ISheet from, Model.ISheet to, bool isXlsx)
        {
            //  遍历源工作簿中的字体样式并复制
            for (short i = 0; i < from.Workbook.NumberOfFonts; i++)
            {
                // Each source font gets a newly created destination font. Fonts are appended and
                // never matched against existing ones, so every call adds to the destination font
                // table.
                CopyFont(to.Workbook.CreateFont(), from.Workbook.GetFontAt(i), from.Workbook, to.Workbook, isXlsx);
            }

            //  遍历源工作簿中的单元格样式并复制
            for (short i = 0; i < from.Workbook.NumCellStyles; i++)
            {
                // Styles are appended in source index order. That order lets CopyCellStyle find
                // source style n at a fixed offset from the end of the destination style list. The
                // fonts created in the loop above are not attached to these styles, because
                // CopyStyle makes its own font for each style.
                CopyStyle(to.Workbook.CreateCellStyle(), from.Workbook.GetCellStyleAt(i), from.Workbook, to.Workbook, isXlsx);
            }
        }

        /// <summary>
        /// 复制单个字体样式
        /// </summary>
        /// <param name="toFront"></param>
        /// <param name="fromFont"></param>
        /// <param name="fromWorkbook"></param>
        /// <param name="toWorkbook"></param>
        /// <param name="isXlsx"></param>
        private static void CopyFont(Model.IFont toFront, Model.IFont fontFrom, Model.IWorkbook fromWorkbook, Model.IWorkbook toWorkbook, bool isXlsx)
        {
            toFront.Boldweight = fontFrom.Boldweight;
            // For an xlsx destination ConvertColor receives a null workbook, so the index comes
            // from a default legacy palette rather than from the destination.
            toFront.Color = ConvertColor(fontFrom.Color, fromWorkbook, isXlsx ? null : toWorkbook);
            toFront.FontHeightInPoints = fontFrom.FontHeightInPoints;
            toFront.FontName = fontFrom.FontName;
            toFront.IsBold = fontFrom.IsBold;
            toFront.IsItalic = fontFrom.IsItalic;
            // Underline is written only when the source has one; otherwise the new font keeps its
            // own default.
            if (fontFrom.Underline != Model.FontUnderlineType.None)
            {
                toFront.Underline = fontFrom.Underline;
            }
        }

        /// <summary>
        /// 复制单个单元格样式
        /// </summary>
        /// <param name="toCellStyle"></param>
        /// <param name="fromCellStyle"></param>
        /// <param name="fromWorkbook"></param>
        /// <param name="toWorkbook"></param>
        /// <param name="isXlsx"></param>
        private static void CopyStyle(Model.ICellStyle toCellStyle, Model.ICellStyle fromCellStyle, Model.IWorkbook fromWorkbook, Model.IWorkbook toWorkbook, bool isXlsx)
        {
            toCellStyle.Alignment = fromCellStyle.Alignment;
            toCellStyle.BorderBottom = fromCellStyle.BorderBottom;
            toCellStyle.BorderLeft = fromCellStyle.BorderLeft;
            toCellStyle.BorderRight = fromCellStyle.BorderRight;
            toCellStyle.BorderTop = fromCellStyle.BorderTop;
            // Border colour indices are copied as raw numbers. The fill colours below are the only
            // colours here that go through ConvertColor.
            toCellStyle.TopBorderColor = fromCellStyle.TopBorderColor;
            toCellStyle.BottomBorderColor = fromCellStyle.BottomBorderColor;
            toCellStyle.RightBorderColor = fromCellStyle.RightBorderColor;
            toCellStyle.LeftBorderColor = fromCellStyle.LeftBorderColor;
            // DataFormat is copied as a raw index. For numeric cells, CopyCellValue later
            // registers the format string in the destination workbook.
            toCellStyle.DataFormat = fromCellStyle.DataFormat;
            toCellStyle.FillForegroundColor = ConvertColor(fromCellStyle.FillForegroundColor, fromWorkbook, isXlsx ? null : toWorkbook);
            toCellStyle.FillBackgroundColor = ConvertColor(fromCellStyle.FillBackgroundColor, fromWorkbook, isXlsx ? null : toWorkbook);
            toCellStyle.FillPattern = fromCellStyle.FillPattern;
            toCellStyle.IsHidden = fromCellStyle.IsHidden;
            toCellStyle.VerticalAlignment = fromCellStyle.VerticalAlignment;
            toCellStyle.WrapText = fromCellStyle.WrapText;
            // Every style gets its own new font, built from the font the source style points to.
            // Two styles that share one source font therefore end up with two separate destination
            // fonts.
            Model.IFont toFont = toWorkbook.CreateFont();
            CopyFont(toFont, fromCellStyle.GetFont(fromWorkbook), fromWorkbook, toWorkbook, isXlsx);
            toCellStyle.SetFont(toFont);
        }

        /// <summary>
        /// 复制表格
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        private static void CopySheets(Model.ISheet source, Model.ISheet destination, Model.IWorkbook workbook)
        {
            //循环最大列
            int maxColumn = 0;
            //合并单元格集合
            List<CellRangeAddress> mergedRegions = new List<CellRangeAddress>();
            //  遍历源工作表中的行
            for (int j = source.FirstRowNum; j <= source.LastRowNum; j++)
            {
                Model.IRow sourceRow = source.GetRow(j);
                // A destination row is created for every index from FirstRowNum to LastRowNum,
                // even when the source row is missing, so gaps in the source become empty rows in
                // the copy.
                Model.IRow destinationRow = destination.CreateRow(j);
                // One list of merged regions is shared by all rows of the sheet. A region that
                // spans several rows is therefore added to the sheet only once.
                if (sourceRow != null)
                {
                    //  复制行
                    CopyRow(source, destination, sourceRow, destinationRow, mergedRegions);
                    // LastCellNum is one past the last cell index: a row with cells in columns 0
                    // to 4 reports 5.
                    if (sourceRow.LastCellNum > maxColumn)
                    {
                        maxColumn = sourceRow.LastCellNum;
                    }
                }
            }
            //  设置列宽
            for (int i = 0; i <= maxColumn; i++)
            {
                // The loop includes maxColumn itself, so with maxColumn 5 the widths of columns 0
                // to 5 are copied.
                destination.SetColumnWidth(i, source.GetColumnWidth(i));
            }
            // All four margins are copied as they are, so the printed layout matches the source.
            destination.SetMargin(Model.MarginType.RightMargin, source.GetMargin(Model.MarginType.RightMargin));
            destination.SetMargin(Model.MarginType.TopMargin, source.GetMargin(Model.MarginType.TopMargin));
            destination.SetMargin(Model.MarginType.LeftMargin, source.GetMargin(Model.MarginType.LeftMargin));
            destination.SetMargin(Model.MarginType.BottomMargin, source.GetMargin(Model.MarginType.BottomMargin));
            //  打印相关
            destination.PrintSetup.Copies = source.PrintSetup.Copies;
            destination.PrintSetup.NoColor = source.PrintSetup.NoColor;
            destination.PrintSetup.Landscape = source.PrintSetup.Landscape;
            destination.PrintSetup.PaperSize = source.PrintSetup.PaperSize;
            destination.FitToPage = source.FitToPage;
            destination.PrintSetup.FitHeight = source.PrintSetup.FitHeight;
            // A scale of zero or less is not copied, which leaves the destination's default scale
            // in place.
            if (source.PrintSetup.Scale > 0)
            {
                destination.PrintSetup.Scale = source.PrintSetup.Scale;
            }
            destination.PrintSetup.FitWidth = source.PrintSetup.FitWidth;
            destination.IsPrintGridlines = source.IsPrintGridlines;
        }

        /// <summary>
        /// 复制行
        /// </summary>
        /// <param name="srcSheet"></param>
        /// <param name="destSheet"></param>
        /// <param name="srcRow"></param>
        /// <param name="destRow"></param>
        /// <param name="mergedRegions"></param>
        private static void CopyRow(Model.ISheet srcSheet, Model.ISheet destSheet, Model.IRow srcRow, Model.IRow destRow, List<CellRangeAddress> mergedRegions)
        {
            //  复制高度
            destRow.Height = srcRow.Height;
            //  循环最后一列
            for (int j = srcRow.FirstCellNum; j <= srcRow.LastCellNum && srcRow.LastCellNum >= 0; j++)
            {
                // The loop runs up to LastCellNum inclusive, one past the last cell, so its final
                // pass finds no cell and does nothing. The LastCellNum >= 0 test stops the loop at
                // once for a row that has no cells, where the value is -1.
                Model.ICell oldCell = srcRow.GetCell(j); //ole cell
                // The destination row was just created, so this is normally null and a new cell is
                // made below.
                Model.ICell newCell = destRow.GetCell(j); //new cell
                if (oldCell != null)
                {
                    if (newCell == null)
                    {
                        newCell = destRow.CreateCell(j);
                    }
                    //  复制单元格
                    CopyCell(oldCell, newCell, destSheet);
                    // Every cell looks up its enclosing merged region, so each cell of a 3 by 2
                    // merged block finds the same region six times. IsNewMergedRegion lets only
                    // the first of those through.
                    CellRangeAddress mergedRegion = GetMergedRegion(srcSheet, srcRow.RowNum, (short)oldCell.ColumnIndex);
                    if (mergedRegion != null)
                    {
                        // The region is rebuilt with the same bounds, because rows and columns
                        // keep their positions in the copy.
                        CellRangeAddress newMergedRegion = new CellRangeAddress(mergedRegion.FirstRow, mergedRegion.LastRow, mergedRegion.FirstColumn, mergedRegion.LastColumn);
                        if (IsNewMergedRegion(newMergedRegion, mergedRegions))
                        {
                            mergedRegions.Add(newMergedRegion);
                            // The region is recorded in the list and added to the sheet together,
                            // which keeps the list in step with the sheet's merged regions.
                            destSheet.AddMergedRegion(newMergedRegion);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 复制单元格
        /// </summary>
        /// <param name="oldCell"></param>
        /// <param name="newCell"></param>
        /// <param name="destSheet"></param>
        private static void CopyCell(Model.ICell oldCell, Model.ICell newCell, Model.ISheet destSheet)
        {
            // 复制单元格样式
            CopyCellStyle(oldCell, newCell);
            //  复制单元格数值
            CopyCellValue(oldCell, newCell, destSheet);
        }

        /// <summary>
        /// 复制单元格数值
        /// </summary>
        /// <param name="oldCell"></param>
        /// <param name="newCell"></param>
        /// <param name="destSheet"></param>
        private static void CopyCellValue(Model.ICell oldCell, Model.ICell newCell, Model.ISheet destSheet)
        {
            // Each case writes the value through the setter for its type. Blank and Unknown write
            // nothing, so the new cell keeps only the style copied before this call.
            switch (oldCell.CellType)
            {
                //  Blank
                case Model.CellType.Blank:
                    break;
                //  Boolean
                case Model.CellType.Boolean:
                    newCell.SetCellValue(oldCell.BooleanCellValue);
                    break;
                //  Error
                case Model.CellType.Error:
                    // The error code is copied as a byte, so the destination shows the same error.
                    newCell.SetCellErrorValue(oldCell.ErrorCellValue);
                    break;
                //  Formula
                case Model.CellType.Formula:
                    // Only the formula text is copied, not its cached result.
                    newCell.SetCellFormula(oldCell.CellFormula);
                    break;
                //  Numeric
                case Model.CellType.Numeric:
                    //  Date
                    if (Model.DateUtil.IsCellDateFormatted(oldCell))
                    {
                        // Date-formatted numbers are copied as DateTime values; all other numbers
                        // are copied as doubles.
                        newCell.SetCellValue(oldCell.DateCellValue);
                    }
                    else
                    {
                        newCell.SetCellValue(oldCell.NumericCellValue);
                    }
                    //  Format Data
                    if (oldCell.CellStyle != null)
                    {
                        string dataFormatString = oldCell.CellStyle.GetDataFormatString();
                        if (!string.IsNullOrEmpty(dataFormatString))
                        {
                            // The format string is registered in the destination workbook, and its
                            // index is written onto the new cell's style. That style is the one
                            // CopyCellStyle assigned from the copied block, so every cell using it
                            // sees the change.
                            Model.IDataFormat dataFormat = destSheet.Workbook.CreateDataFormat();
                            newCell.CellStyle.DataFormat = dataFormat.GetFormat(dataFormatString);
                        }
                    }
                    break;
                //  String
                case Model.CellType.String:
                    string str = oldCell.StringCellValue;
                    // For example, "\r\tA\tB\r\n\rC" loses its leading "\r\t", then all its tabs,
                    // and then "\r\n\r" is collapsed, giving "AB\r\nC".
                    if (str.StartsWith("\r\t"))
                    {
                        str = str.Substring(2);
                    }
                    str = str.Replace("\t", "");
                    str = str.Replace("\r\n\r", "\r\n");
                    newCell.SetCellValue(str);
                    break;
                //  Unknown
                case Model.CellType.Unknown:
                    break;
            }
        }

        /// <summary>
        /// 复制单元格格式样式
        /// </summary>
        /// <param name="oldCell"></param>
        /// <param name="newCell"></param>
        private static void CopyCellStyle(Model.ICell oldCell, Model.ICell newCell)
        {
            // A source cell with no style leaves the new cell on the destination's default style.
            if (oldCell.CellStyle == null)
            {
                return;
            }
            // Source style n is taken to sit at n past the start of the latest copied block, which
            // ends the destination's style list.
            Model.IWorkbook destBook = newCell.Sheet.Workbook;
            // For example, if the destination held 25 styles before this sheet's block and the
            // source has 20, it now holds 45. Source style 7 then maps to 45 - 20 + 7 = 32, the
            // eighth style of the block.
            newCell.CellStyle = destBook.GetCellStyleAt((short)(destBook.NumCellStyles - oldCell.Sheet.Workbook.NumCellStyles + oldCell.CellStyle.Index));
        }

        /// <summary>
        /// 获取单元格合并区域
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="rowNum"></param>
        /// <param name="cellNum"></param>
        /// <returns></returns>
        private static CellRangeAddress GetMergedRegion(Model.ISheet sheet, int rowNum, short cellNum)
        {
            // A linear scan that returns the first region containing the cell, or null when none
            // does. It runs once per copied cell, so its cost grows with cells times regions.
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
        /// 是否新的合并区域
        /// </summary>
        /// <param name="newMergedRegion"></param>
        /// <param name="mergedRegions"></param>
        /// <returns></returns>
        private static bool IsNewMergedRegion(CellRangeAddress newMergedRegion, List<CellRangeAddress> mergedRegions)
        {
            // Two regions count as the same only when all four bounds are equal.
            return !mergedRegions.Any(r => r.FirstColumn == newMergedRegion.FirstColumn
                            && r.LastColumn == newMergedRegion.LastColumn
                            && r.FirstRow == newMergedRegion.FirstRow
                            && r.LastRow == newMergedRegion.LastRow);
        }
        /// <summary>
        /// 颜色转换
        /// </summary>
        /// <param name="color"></param>
        /// <param name="sourcebook"></param>
        /// <param name="destbook"></param>
        /// <returns></returns>
        private static short ConvertColor(short color, Model.IWorkbook sourcebook, Model.IWorkbook destbook)
        {
            // Black is the fallback colour for an index the palette does not hold. Such an index
            // ends up as whatever destination entry matches black.
            SolidColorBrush brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 0, 0, 0));
            // A legacy source has its own palette to read; any other source uses the default
            // palette.
            HSSFWorkbook paletteBook = sourcebook as HSSFWorkbook ?? new HSSFWorkbook();
            {    // xls
                // GetColor returns null for an index the palette lacks, and in that case the black
                // fallback stays.
                NPOI.HSSF.Util.HSSFColor xlsColor = paletteBook.GetCustomPalette().GetColor(color);
                if (xlsColor != null)
                {
                    byte[] rgb = xlsColor.RGB;
                    brush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, rgb[0], rgb[1], rgb[2]));
                }
            }
            // The RGB value is then matched against the destination palette. When destbook is
            // null, this is a fresh default legacy palette.
            return Export.WorkbookExport.GetXLColor(brush.Color, destbook);
        }

        /// <summary>
        /// 颜色转换
        /// </summary>
        /// <param name="SystemColour"></param>
        /// <param name="destbook"></param>
        /// <returns></returns>
        public static short GetXLColor(Color SystemColour, Model.IWorkbook destbook)
        {
            // A new legacy workbook's default palette is used whenever destbook is null or not a
            // legacy workbook, and the returned index then refers to that default palette.
            HSSFWorkbook workbook = new HSSFWorkbook();

            if (destbook != null && destbook is HSSFWorkbook)
            {
                workbook = destbook as HSSFWorkbook;
            }

            short s = 0;
            NPOI.HSSF.Util.HSSFColor XlsColour = null;
            NPOI.HSSF.UserModel.HSSFPalette pallet = null;
            pallet = workbook.GetCustomPalette();
            // An exact RGB match is tried first. Failing that, FindSimilarColor picks the nearest
            // palette entry, so the colour does not need to be in the palette.
            XlsColour = pallet.FindColor(SystemColour.R, SystemColour.G, SystemColour.B);
            if (XlsColour == null)
            {
                XlsColour = pallet.FindSimilarColor(SystemColour.R, SystemColour.G, SystemColour.B);
                s = XlsColour.Indexed;
            }
            else
                s = XlsColour.Indexed;
            return s;
        }
    }
}
