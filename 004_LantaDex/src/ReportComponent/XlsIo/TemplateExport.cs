/*
 * Copies the report designer's grid models into the NPOI workbook and into the serializable
 * ModelObject template entries, then writes the template config and the workbook to disk.
 * SaveExcel pairs each GridModel with view.ModelObject by position and copies its layout and PDF
 * settings. For the active sheet it also embeds pictures through SetSheetImage. It scans every
 * string and formula cell and passes those starting with '=' or '#' to SetStyleToCellInfo, which
 * builds a CellInfo holding function flags, font, colours, alignment, borders and merge extent.
 * The static converter univconv is created lazily and shared by the helpers that turn pixel sizes
 * into points.
 */
using LantaDex.IOC.BB.Helper;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.GridControl.GraphicCell;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.SerializeTemplate;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace LantaDex.ReportComponent.XlsIo
{
    /// <summary>
    ///     模板导出
    /// </summary>
    internal class TemplateExport
    {
        /// <summary>
        /// Created on first use by SetSheetImage or SetModelRowHeight and reused afterwards; it
        /// turns pixel row heights into points for NPOI rows.
        /// </summary>
        private static PdfUnitConvertor univconv;

        /// <summary>
        ///     导出为excel
        /// </summary>
        /// <param name="view"></param>
        /// <param name="path"></param>
        public static void SaveExcel(DiaViewMainControl view, string path, List<GridModel> gms)
        {
            // Both target paths keep the directory and base name of path and only swap the
            // extension constant, so "a.stl" and "a.xls" in one folder lead to the same .xls file.
            var filename = Path.GetFileNameWithoutExtension(path);
            var pathName = Path.GetDirectoryName(path);
            var pathXls = Path.Combine(pathName, filename + ConstStatic.Xls);
            var pathXlsx = Path.Combine(pathName, filename + ConstStatic.Xlsx);

            //如果文件已存在，则将其属性恢复为普通
            if (File.Exists(pathXls))
            {
                // A read-only or hidden attribute would make the File.Create calls below fail with
                // an access exception, so any existing output is reset to Normal first.
                File.SetAttributes(pathXls, FileAttributes.Normal);
            }
            if (File.Exists(pathXlsx))
            {
                File.SetAttributes(pathXlsx, FileAttributes.Normal);
            }
            // Models are matched to view.ModelObject by position, so ModelObject must hold at
            // least as many entries as gms; a null or empty list skips straight to serialization.
            if (gms != null && gms.Count > 0)
            {
                var i = 0;
                foreach (var m in gms)
                {
                    // i only advances at the bottom of the loop, so entry i of ModelObject always
                    // belongs to the i-th GridModel and to the sheet of the same name.
                    var e = view.ModelObject[i];
                    var sheet = view.Workbook.GetSheet(m.SheetName);
                    if (sheet == null)
                    {
                        // The first model whose sheet name is missing from the workbook ends the
                        // whole loop; it and every later model keep their previous ModelObject
                        // data.
                        break;
                    }
                    var h = 0;
                    if (m.RowHeights != null)
                    {
                        // The hidden state of model row 0 becomes IsShowRCHeader; when RowHeights
                        // is null the flag keeps its earlier value.
                        e.IsShowRCHeader = m.RowHeights.GetHidden(0, out h);
                    }
                    e.RowCount = m.RowCount;
                    e.ColumCount = m.ColumnCount;
                    e.SheetName = m.SheetName;
                    // Pictures are written only for the sheet at the active model's index; on an
                    // HSSF sheet the existing drawings are cleared first so a repeated export does
                    // not stack copies of the same picture.
                    if (view.ActiveModel.SheetIndex == i)
                    {
                        //如果该图存在图片，则先清空再插入
                        if (sheet is HSSFSheet && sheet.DrawingPatriarch != null)
                        {
                            (sheet.DrawingPatriarch as HSSFPatriarch).Clear();
                        }
                        // The range starts at (1, 1) and ends at RowCount-1 / ColumnCount-1,
                        // leaving out the row and column at index 0.
                        SetSheetImage(m, GridRangeInfo.Cells(1, 1, m.RowCount - 1, m.ColumnCount - 1), sheet, view.Workbook);
                    }
                    // UpdatePdfSetting may recompute PdfColumnCount and PdfRange, so it has to run
                    // before those values are copied into e.
                    UpdatePdfSetting(m);
                    e.FrozeRows = m.FrozenRows;
                    e.FrozeColumns = m.FrozenColumns;
                    e.PdfSizeHeight = m.PdfSize.Height;
                    e.PdfSizeWidth = m.PdfSize.Width;
                    e.PdfColumnCount = m.PdfColumnCount;
                    e.PdfSizeMargin = m.PdfMargin;
                    e.IsShowPdfBorder = m.IshowPdfBorder;
                    e.IsProtectSheet = m.TableStyle.ReadOnly;
                    // The stored grid text and the cell list are reset so the CellInfo entries are
                    // rebuilt only from what the sheet holds now.
                    e.GridModel = "";
                    e.Cells.Clear();
                    // Enumerating the sheet yields only rows that exist, and r.Cells only cells
                    // that were defined, so empty areas are never visited.
                    foreach (IRow r in sheet)
                    {
                        foreach (var c in r.Cells)
                        {
                            if (c.CellType == CellType.String || c.CellType == CellType.Formula)
                            {
                                var value = "";
                                if (c.CellType == CellType.String)
                                {
                                    value = c.StringCellValue;
                                }
                                else if (c.CellType == CellType.Formula)
                                {
                                    // Formulas get an '=' prefix so that real formulas and text
                                    // typed as "=..." go through the same checks below.
                                    value = "=" + c.CellFormula;
                                }
                                if (!string.IsNullOrEmpty(value))
                                {
                                    // Plain text is dropped; only values starting with '=' or '#'
                                    // become CellInfo entries.
                                    if (!value.StartsWith("=") && !value.StartsWith("#"))
                                    {
                                        continue;
                                    }
                                    //如果中原点冲突则不能计算
                                    if (!SubReportRangeVerification.CheckOriginConfict(c.RowIndex + 1, c.ColumnIndex + 1, e.SubReportTemplates))
                                    {
                                        // Positions are passed 1-based; a cell that fails the
                                        // origin check against the sub-report templates gets no
                                        // entry.
                                        continue;
                                    }
                                    // Substring(1) strips the leading '=' or '#' before asking
                                    // each engine whether the expression contains one of its
                                    // functions.
                                    var h1 = HistoryFunctionEngine.GetInstance().IsContainFunc(value.Substring(1));
                                    var h2 = RTVFunctionEngine.GetInstance().IsContainFuncs(value.Substring(1));
                                    if (h1 || h2)
                                    {
                                        // SetStyleToCellInfo already runs ResoveCellContent, so
                                        // any data index it sets is overwritten by the assignments
                                        // that follow.
                                        SetStyleToCellInfo(view.Workbook, sheet, c, e, c.RowIndex + 1, c.ColumnIndex + 1, value);
                                        if (h1)
                                        {
                                            var fieldType = HistoryFunctionEngine.GetInstance().GetFieldType(value.Substring(1));
                                            // The TimeColumn match ignores case, while TimeType
                                            // and Value must match exactly; a time or value field
                                            // marks the first data row, any other history field
                                            // the last.
                                            if (fieldType.ToLower() == ConstStatic.TimeColumn.ToLower()
                                                || fieldType == ConstStatic.TimeType || fieldType == ConstStatic.Value)
                                            {
                                                // For example, a history cell at 0-based row 4 whose
                                                // field type is TimeType sets FirstDataIndex to 5.
                                                e.FirstDataIndex = c.RowIndex + 1;
                                            }
                                            else
                                            {
                                                e.LastDataIndex = c.RowIndex + 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Values that use neither engine, such as common formulas
                                        // or text starting with '#', are still recorded with their
                                        // style.
                                        SetStyleToCellInfo(view.Workbook, sheet, c, e, c.RowIndex + 1, c.ColumnIndex + 1, value);
                                    }
                                }
                            }
                        }
                    }
                    i++;
                }
            }
            // The template config is serialized to path before any workbook bytes are written, so
            // it is saved even if a later write fails.
            ReportTemplateSerializer.SerializeReportTemplateConfig(path, view.Config, view.ModelObject);
            // For .xlsx output the workbook is first converted to Excel 2007 format and the result
            // is written to pathXlsx.
            if (path.EndsWith(".xlsx"))
            {
                var xlsx = File.Create(pathXlsx);
                CommandHelper.ConvertXlsToXlsx(view.Workbook, ExcelVersion.Excel2007).Write(xlsx);
                xlsx.Close();
            }
            // Both .stl and .xls requests produce the .xls file; errors anywhere in this branch
            // are shown in a message box instead of being thrown.
            if (path.EndsWith(".stl") || path.EndsWith(".xls"))
            {
                try
                {
                    var xls = File.Create(pathXls);
                    // The MD5 code is added to the in-memory workbook so it is part of the bytes
                    // written next.
                    DIAView.Common.Helpers.ImportExportExcelNew.AddMD5Code(view.Workbook);
                    view.Workbook.Write(xls);
                    xls.Close();
                    // The file just written is read back so the HSSF optimiser can work on a
                    // freshly loaded copy.
                    using (FileStream stream = new FileStream(pathXls, FileMode.Open))
                    {
                        IWorkbook newExcelBook = WorkbookFactory.Create(stream);

                        if (newExcelBook is HSSFWorkbook)
                        {
                            try
                            {
                                // OptimiseFonts merges duplicate fonts; a failure is ignored, and
                                // the file written above stays as it is.
                                HSSFOptimiser.OptimiseFonts(newExcelBook as HSSFWorkbook);
                            }
                            catch
                            {
                              
                            }



                            try
                            {
                                // OptimiseCellStyles merges duplicate cell styles, and the
                                // optimised workbook then replaces the file at pathXls; if any
                                // step throws, the first write remains on disk.
                                HSSFOptimiser.OptimiseCellStyles(newExcelBook as HSSFWorkbook);

                                var xls2 = File.Create(pathXls);
                                newExcelBook.Write(xls2);
                                xls2.Close();

                                newExcelBook.Close();
                            }
                            catch
                            {
                            }
                        }

                    }

                }
                catch (Exception exc)
                {
                    // Only exceptions from this branch reach the user here; exceptions from the
                    // .xlsx branch propagate to the caller.
                    MessageBox.Show(exc.Message);
                }

            }
        }

        /// <summary>
        ///     设置excel 图形报表的样式
        /// </summary>
        /// <param name="book">excel 工作簿</param>
        /// <param name="sheet">excel 工作薄</param>
        /// <param name="cell">excel 单元格</param>
        /// <param name="obj">Report 全局对象</param>
        /// <param name="rowIndex">excel 行坐标</param>
        /// <param name="columnIndex">excel 列坐标</param>
        /// <param name="value">excel 单元格值</param>
        public static void SetStyleToCellInfo(IWorkbook book, ISheet sheet, ICell cell, ModelObject obj,
            int rowIndex, int columnIndex, string value)
        {
            // Cells are keyed by 1-based row and column, so a second call for the same position
            // updates the existing entry instead of adding a duplicate.
            var c = obj.Cells.Find(w => w.RowIndex == rowIndex && w.ColumnIndex == columnIndex);
            if (c == null)
            {
                c = new CellInfo();
                obj.Cells.Add(c);
            }
            c.RowIndex = rowIndex;
            c.ColumnIndex = columnIndex;
            // The extent starts as a single cell; IsSettingMergeCell widens it only when the cell
            // is the top-left corner of a merged region.
            c.Top = c.Bottom = rowIndex;
            c.Left = c.Right = columnIndex;
            c.Value = value.ToString();
            var isValueExist = string.IsNullOrEmpty(value.ToString()) ? 0 : 1;           //检测该单元格是否有内容
                                                                                          //解析该单元格是否需要合并
            IsSettingMergeCell(sheet, c, rowIndex, columnIndex);
            var cellStyle = cell.CellStyle;         //取得该excel 的样式
            if (cellStyle.WrapText)                //是否自动换行
            {
                c.IsWrap = true;
            }
            else
            {
                c.IsWrap = false;
            }
            // Function classification and the date test run only for non-empty values.
            if (isValueExist != 0)           //该单元格为空则不添加样式
            {
                ResoveCellContent(obj, c);
                c.IsDateTime = IsCellForDateTime(c.Value);
            }
            // A fresh SCell replaces any previous one, so styles from an earlier export never
            // linger; font, colours and alignment are filled in only for non-empty values.
            c.Cell = new SCell();
            SolidColorBrush colorForeground = null;        //背景色
            SolidColorBrush colorFont = null;
            if (isValueExist != 0)           //该单元格为空则不添加样式
            {
                var font = cellStyle.GetFont(book);         //取得该样式的字体
                c.Cell.Font = new SFont();
                c.Cell.Font.Boldweight = font.Boldweight;
                c.Cell.Font.IsItalic = font.IsItalic;
                // Only single underline maps to 1; double or any other underline style is stored
                // as 0.
                c.Cell.Font.Underline = font.Underline == FontUnderlineType.Single ? (byte)1 : (byte)0;
                c.Cell.Font.FontHeight = (short)font.FontHeightInPoints;
                c.Cell.Font.FontName = font.FontName;
                //依旧需要判断Excel2003 和2007 的区别
                //由于样式过多，这里依据样式的重复性进行解析，经常使用的样式基本上都会涵盖在此列
                if (book is HSSFWorkbook)
                {
                    //HSSF,Excel2003 版
                    var index = cellStyle.FillForegroundColor;          //背景索引
                    // HSSF stores colours as palette indices, so fill and font colours are
                    // resolved through the workbook's custom palette; an index the palette cannot
                    // resolve leaves that colour unset.
                    var hssfp = (book as HSSFWorkbook).GetCustomPalette();          //Excel2003 单元格颜色
                    var fillColor = hssfp.GetColor(index);
                    if (fillColor != null)
                    {
                        var rgbColor = fillColor.RGB;
                        // The fill colour counts as a background only for a solid pattern;
                        // patterned fills give no background.
                        if (cellStyle.FillPattern == FillPattern.SolidForeground)                //背景实心
                        {
                            colorForeground = new SolidColorBrush(Color.FromArgb(0xFF, rgbColor[0], rgbColor[1], rgbColor[2]));
                        }
                    }
                    var fontIndex = font.Color;
                    var fontColor = hssfp.GetColor(fontIndex);
                    if (fontColor != null)
                    {
                        var rgbColor = fontColor.RGB;
                        colorFont = new SolidColorBrush(Color.FromArgb(0xFF, rgbColor[0], rgbColor[1], rgbColor[2]));
                    }
                }
                else
                {
                    //XSSF ,Excel2007 以上版本
                    var fillColor = (cellStyle as XSSFCellStyle).FillForegroundXSSFColor;
                    if (fillColor != null)
                    {
                        var rgbColor = fillColor.RGB;
                        //背景实心
                        if (cellStyle.FillPattern == FillPattern.SolidForeground && rgbColor != null && rgbColor.Length > 2)
                        {
                            colorForeground = new SolidColorBrush(Color.FromArgb(0xFF, rgbColor[0], rgbColor[1], rgbColor[2]));
                        }
                    }
                    var fontColor = (font as XSSFFont).GetXSSFColor();
                    if (fontColor != null)
                    {
                        var rgbColor = fontColor.RGB;
                        if (rgbColor != null && rgbColor.Length > 2)
                        {
                            colorFont = new SolidColorBrush(Color.FromArgb(0xFF, rgbColor[0], rgbColor[1], rgbColor[2]));
                        }
                    }
                }
                if (colorFont != null)
                {
                    c.Cell.Font.IsFontColor = true;
                    c.Cell.Font.FontColorR = colorFont.Color.R;
                    c.Cell.Font.FontColorG = colorFont.Color.G;
                    c.Cell.Font.FontColorB = colorFont.Color.B;
                }
                // Anything other than Left or Center, such as General or Justify, is mapped to
                // Right.
                if (cellStyle.Alignment == NPOI.SS.UserModel.HorizontalAlignment.Left)
                {
                    c.Cell.Font.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                }
                else if (cellStyle.Alignment == NPOI.SS.UserModel.HorizontalAlignment.Center)
                {
                    c.Cell.Font.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                }
                else
                {
                    c.Cell.Font.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                }
                // Anything other than Bottom or Center, such as Justify, is mapped to Top.
                if (cellStyle.VerticalAlignment == NPOI.SS.UserModel.VerticalAlignment.Bottom)
                {
                    c.Cell.Font.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
                }
                else if (cellStyle.VerticalAlignment == NPOI.SS.UserModel.VerticalAlignment.Center)
                {
                    c.Cell.Font.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                }
                else
                {
                    c.Cell.Font.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                }
            }
            //背景色
            if (colorForeground != null)
            {
                // colorForeground can only be set inside the non-empty branch above, so empty
                // cells never get IsFill.
                c.Cell.ForegroundColorR = colorForeground.Color.R;
                c.Cell.ForegroundColorG = colorForeground.Color.G;
                c.Cell.ForegroundColorB = colorForeground.Color.B;
                c.Cell.IsFill = true;
            }
            //解析单元格边框
            var tempBorders = new List<bool>();
            // Only Thin and Thick have SCell equivalents; other styles such as Medium or Dashed
            // leave that side of the SCell unchanged. Borders are read even for empty cells.
            if (cellStyle.BorderBottom != BorderStyle.None)
            {
                if (cellStyle.BorderBottom == BorderStyle.None)
                {
                    c.Cell.BottomBorder = SCellBorderType.NONE;
                }
                else if (cellStyle.BorderBottom == BorderStyle.Thin)
                {
                    c.Cell.BottomBorder = SCellBorderType.THIN;
                }
                else if (cellStyle.BorderBottom == BorderStyle.Thick)
                {
                    c.Cell.BottomBorder = SCellBorderType.THICK;
                }
                tempBorders.Add(true);
            }
            if (cellStyle.BorderLeft != BorderStyle.None)
            {
                if (cellStyle.BorderLeft == BorderStyle.None)
                {
                    c.Cell.LeftBorder = SCellBorderType.NONE;
                }
                else if (cellStyle.BorderLeft == BorderStyle.Thin)
                {
                    c.Cell.LeftBorder = SCellBorderType.THIN;
                }
                else if (cellStyle.BorderLeft == BorderStyle.Thick)
                {
                    c.Cell.LeftBorder = SCellBorderType.THICK;
                }
                tempBorders.Add(true);
            }
            if (cellStyle.BorderRight != BorderStyle.None)
            {
                if (cellStyle.BorderRight == BorderStyle.None)
                {
                    c.Cell.RightBorder = SCellBorderType.NONE;
                }
                else if (cellStyle.BorderRight == BorderStyle.Thin)
                {
                    c.Cell.RightBorder = SCellBorderType.THIN;
                }
                else if (cellStyle.BorderRight == BorderStyle.Thick)
                {
                    c.Cell.RightBorder = SCellBorderType.THICK;
                }
                tempBorders.Add(true);
            }
            if (cellStyle.BorderTop != BorderStyle.None)
            {
                if (cellStyle.BorderTop == BorderStyle.None)
                {
                    c.Cell.TopBorder = SCellBorderType.NONE;
                }
                else if (cellStyle.BorderTop == BorderStyle.Thin)
                {
                    c.Cell.TopBorder = SCellBorderType.THIN;
                }
                else if (cellStyle.BorderTop == BorderStyle.Thick)
                {
                    c.Cell.TopBorder = SCellBorderType.THICK;
                }
                tempBorders.Add(true);
            }
        }

        /// <summary>
        ///     设置excel 图形报表备注信息
        /// </summary>
        /// <param name="gridModel"></param>
        /// <param name="gridRange"></param>
        /// <param name="filePath"></param>
        public static void SetOtherInfo(GridModel gridModel, GridRangeInfo gridRange, string filePath)
        {
            // Writes the range as fixed-width text in GB2312, one line per row, with both ends of
            // the range inclusive; any null or empty argument makes it return without writing
            // anything.
            if (gridModel == null || gridRange == null || string.IsNullOrEmpty(filePath))
            {
                return;
            }
            var altFilePath = filePath;
            // FileMode.CreateNew throws IOException when the file already exists, so the caller
            // must pass a path that does not exist yet.
            var outfile
                = new StreamWriter(new FileStream(altFilePath, FileMode.CreateNew, FileAccess.Write),
                    Encoding.GetEncoding("gb2312"));
            for (var i = gridRange.Top; i <= gridRange.Bottom; i++)
            {
                for (var j = gridRange.Left; j <= gridRange.Right; j++)
                {
                    //设置单元，这个单元得到底层运转，而不做操作，不然单元格格式会复制过去
                    var targetCellValue = gridModel[i, j].CellValue;
                    string targetValue;
                    if (targetCellValue == null)
                    {
                        targetValue = "";
                    }
                    else
                    {
                        targetValue = targetCellValue.ToString();
                    }
                    //进行填充
                    var cellValue = targetValue.PadRight((int)gridModel.ColumnWidths.GetCharCount(j));
                    outfile.Write(cellValue);
                }
                outfile.WriteLine();
            }
            outfile.Close();
        }

        /// <summary>
        ///     设置pdf 文件大小
        /// </summary>
        /// <param name="gridModel"></param>
        private static void UpdatePdfSetting(GridModel gridModel)
        {
            // A PdfColumnCount of -1 leaves the PDF settings untouched.
            if (gridModel.PdfColumnCount == -1)
            {
                return;
            }
            var columnCount = gridModel.ColumnCount;
            // Example: a page 600 wide with margin 50 leaves 500; with column widths 200, 200 and
            // 200 the running sum reaches 600 at j=3, so PdfColumnCount becomes 2.
            var availableWidth = gridModel.PdfSize.Width - gridModel.PdfMargin * 2f;
            float tempWidth = 0;
            var j = 1;
            // Column 0 is skipped; if every column fits, j ends at ColumnCount and all columns
            // from 1 to ColumnCount-1 are included.
            for (; j < columnCount; j++)
            {
                tempWidth += (float)gridModel.ColumnWidths[j];
                if (tempWidth > availableWidth)
                {
                    break;
                }
            }
            gridModel.PdfColumnCount = j - 1;
            // The PDF range covers rows 1 to RowCount and columns 1 to the last column that fits.
            gridModel.PdfRange = new GridRangeInfo(1, 1, gridModel.RowCount, j - 1);
        }

        /// <summary>
        ///     利用npoi插入图片到Excel sheet中
        /// </summary>
        /// <param name="gridModel"></param>
        /// <param name="gridRange"></param>
        /// <param name="obj"></param>
        /// <param name="book"></param>
        private static void SetSheetImage(GridModel gridModel, GridRangeInfo gridRange, ISheet obj, IWorkbook book)
        {
            // For each graphic cell, this works out which rows and columns the picture covers by
            // adding up model sizes until its height and width are covered, then anchors it in the
            // sheet with NPOI.
            if (gridModel.GraphicModel != null && gridModel.GraphicModel.GraphicCells.Count > 0)
            {
                //仅仅当为图片格式时

                foreach (GraphicCellSpanInfo sp in gridModel.GraphicModel.GraphicCells)
                {
                    var graphicsCellIndex = sp.CellSpanIndex;
                    //获得该单元格的的图形格式
                    var g = gridModel.GraphicModel[graphicsCellIndex];
                    //估计图形所占用的行数和列数
                    var startRowIndex = sp.RowIndex - 1; //行数
                    var startColumnIndex = sp.ColumnIndex - 1; //列数
                    //图像的高度和宽度
                    var width = sp.Width;
                    var height = sp.Height;
                    //以下是当前图形实际占用行列数
                    var actualStartRowIndex = startRowIndex;
                    var actualStartColumnIndex = startColumnIndex;
                    // Model sizes are indexed 1-based, hence the +1; OffsetY is the part of the
                    // first row above the picture's top edge.
                    double tempHeight = (float)gridModel.RowHeights[actualStartRowIndex + 1] - sp.OffsetY;
                    // Example: sp.RowIndex 3, OffsetY 0, height 50 and rows of 20 give 20, 40, 60,
                    // so the last covered row index is 4; the ++ below turns it into 5, the row
                    // just after the picture.
                    while (tempHeight < height)
                    {
                        actualStartRowIndex++;
                        tempHeight += (float)gridModel.RowHeights[actualStartRowIndex + 1];
                    }
                    var tempWidth = gridModel.ColumnWidths[actualStartColumnIndex + 1] - sp.OffsetX;
                    while (tempWidth < width)
                    {
                        actualStartColumnIndex++;
                        tempWidth += gridModel.ColumnWidths[actualStartColumnIndex + 1];
                    }
                    actualStartRowIndex++;
                    actualStartColumnIndex++;
                    // If the sheet has fewer rows than the anchor needs, the missing rows are
                    // created with a height of 20 pixels converted to points.
                    if (obj.LastRowNum < actualStartRowIndex)
                    {
                        if (univconv == null)
                        {
                            univconv = new PdfUnitConvertor();
                        }
                        for (int i = obj.LastRowNum + 1; i < actualStartRowIndex; i++)
                        {
                            //将NPOI中的像素值转换为点
                            obj.CreateRow(i).HeightInPoints = univconv.ConvertFromPixels(20f, PdfGraphicsUnit.Point);
                        }
                    }
                    //根据不同的图形类型进行设置
                    if (g.CellValue is BitmapImage)
                    {
                        if (obj is HSSFSheet)
                        {
                            var mp = obj.CreateDrawingPatriarch() as HSSFPatriarch;
                            var ha = new HSSFClientAnchor();
                            ha.Row1 = startRowIndex;
                            ha.Col1 = startColumnIndex;
                            ha.Row2 = actualStartRowIndex;
                            ha.Col2 = actualStartColumnIndex;
                            // DontMoveAndResize keeps the picture fixed when rows or columns are
                            // resized or inserted.
                            ha.AnchorType = AnchorType.DontMoveAndResize;
                            // The image bytes come from the bitmap's StreamSource; HSSF registers
                            // them as JPEG and XSSF as PNG, whatever the source format was.
                            var idx = book.AddPicture(BitmapImageToByteArray(g.CellValue as BitmapImage), PictureType.JPEG);
                            var pic = mp.CreatePicture(ha, idx) as HSSFPicture;
                            pic.LineStyle = LineStyle.DashDotGel;
                        }
                        else
                        {
                            var mp = obj.CreateDrawingPatriarch();
                            var ha = new XSSFClientAnchor();
                            ha.Row1 = startRowIndex;
                            ha.Col1 = startColumnIndex;
                            ha.Row2 = actualStartRowIndex;
                            ha.Col2 = actualStartColumnIndex;
                            ha.AnchorType = AnchorType.DontMoveAndResize;
                            var idx = book.AddPicture(BitmapImageToByteArray(g.CellValue as BitmapImage), PictureType.PNG);
                            var pic = mp.CreatePicture(ha, idx) as XSSFPicture;
                            pic.LineStyle = LineStyle.DashDotGel;
                        }
                    }
                }
            }
        }

        /// <summary>
        ///     将BitmapImage格式转换为byte[]类型
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        private static byte[] BitmapImageToByteArray(BitmapImage bmp)
        {
            // Returns the raw bytes behind the bitmap's StreamSource; the result is null when
            // there is no stream, when the stream is empty, or when anything throws.
            byte[] re = null;
            try
            {
                var image = bmp as BitmapImage;
                var stream = image.StreamSource;
                if (stream != null && stream.Length > 0)
                {
                    // Rewinding first allows a stream that was already read, for example while
                    // decoding the image, to be read again from the start.
                    stream.Position = 0;
                    re = new BinaryReader(stream).ReadBytes((int)stream.Length);
                }
            }
            catch (Exception)
            {
            }
            return re;
        }

        /// <summary>
        ///     1:为单元格增加定义函数属性<p />
        ///     2:增加实时函数标识<p />
        ///     3:增加模板数据起始索引
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="info"></param>
        private static void ResoveCellContent(ModelObject obj, CellInfo info)
        {
            // Sets flags only for values starting with '='; values starting with '#' keep all
            // function flags unset.
            if (obj == null || info == null)
            {
                return;
            }
            var value = info.Value;
            if (string.IsNullOrEmpty(value))
            {
                return;
            }
            if (value[0] == '=')
            {
                //确定是公式而不是通常意义上的文本
                //历史函数解析
                if (HistoryFunctionEngine.GetInstance().IsContainFunc(value.Substring(1)))
                {
                    //添加第一个判断值
                    if (obj.LastDataIndex < 1)
                    {
                        obj.FirstDataIndex = info.RowIndex;
                    }
                    //挑选函数中的最大值
                    if (info.RowIndex > obj.LastDataIndex)
                    {
                        obj.LastDataIndex = info.RowIndex;
                    }
                    info.IsDefineFunc = true;
                }
                else if (RTVFunctionEngine.GetInstance().IsContainFuncs(value.Substring(1)))
                {
                    info.IsRealTimeFunc = true;
                    // A single real-time cell marks the whole model object as real-time.
                    obj.IsRealTime = true;
                }
                else
                {
                    info.IsCommonFunc = true;
                }
            }
        }

        /// <summary>
        ///     解析该单元格是否需要合并
        /// </summary>
        /// <param name="sheet"> </param>
        /// <param name="cellTemp"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        private static bool IsSettingMergeCell(ISheet sheet, CellInfo cellTemp, int row, int col)
        {
            // Matches only a cell that is the top-left corner of a merged region, converting that
            // region's 0-based bounds to 1-based; cells inside a region but not at its corner stay
            // single cells.
            var mergeCount = sheet.NumMergedRegions;
            try
            {
                for (var i = 0; i < mergeCount; i++)
                {
                    var range = sheet.GetMergedRegion(i);
                    if (range.FirstRow + 1 == row && range.FirstColumn + 1 == col)
                    {
                        cellTemp.IsMerge = true;
                        cellTemp.Top = range.FirstRow + 1;
                        cellTemp.Left = range.FirstColumn + 1;
                        cellTemp.Bottom = range.LastRow + 1;
                        cellTemp.Right = range.LastColumn + 1;
                        return true;
                    }
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// DateTime.Parse follows the current culture, so the same text can count as a date on one
        /// machine and not on another; formula text such as "=SUM(A1)" gives false.
        /// </summary>
        private static bool IsCellForDateTime(string value)
        {
            try
            {
                DateTime.Parse(value);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds an image CellInfo for each graphic cell and appends it to obj.Cells, whose extent
        /// runs from the 1-based start cell to the row and column just after the picture.
        /// </summary>
        private static void SetImage(GridModel gridModel, GridRangeInfo gridRange, ModelObject obj, int sheetIndex)
        {
            if (gridModel.GraphicModel != null && gridModel.GraphicModel.GraphicCells.Count > 0)
            {
                //仅仅当为图片格式时
                foreach (GraphicCellSpanInfo sp in gridModel.GraphicModel.GraphicCells)
                {
                    var cellSummary = new CellInfo();
                    var graphicsCellIndex = sp.CellSpanIndex;
                    //获得该单元格的的图形格式
                    var g = gridModel.GraphicModel[graphicsCellIndex];
                    //图像的高度和宽度
                    var width = sp.Width;
                    var height = sp.Height;
                    //估计图形所占用的行数和列数
                    var startRowIndex = sp.RowIndex - 1; //行数
                    var startColumnIndex = sp.ColumnIndex - 1; //列数
                    //以下是当前图形实际占用行列数
                    var actualStartRowIndex = startRowIndex;
                    var actualStartColumnIndex = startColumnIndex;
                    // Unlike SetSheetImage, the size lists are indexed here with the 0-based start
                    // values, with no +1.
                    double tempHeight = (float)gridModel.RowHeights[actualStartRowIndex] - sp.OffsetY;
                    while (tempHeight < height)
                    {
                        actualStartRowIndex++;
                        tempHeight += (float)gridModel.RowHeights[actualStartRowIndex];
                    }
                    var tempWidth = gridModel.ColumnWidths[actualStartColumnIndex] - sp.OffsetX;
                    while (tempWidth < width)
                    {
                        actualStartColumnIndex++;
                        tempWidth += gridModel.ColumnWidths[actualStartColumnIndex];
                    }
                    actualStartRowIndex++;
                    actualStartColumnIndex++;
                    cellSummary.Top = sp.RowIndex;
                    cellSummary.Left = sp.ColumnIndex;
                    cellSummary.RowIndex = sp.RowIndex;
                    cellSummary.ColumnIndex = sp.ColumnIndex;
                    cellSummary.Bottom = actualStartRowIndex;
                    cellSummary.Right = actualStartColumnIndex;
                    //根据不同的图形类型进行设置
                    cellSummary.IsImage = true;
                    // The direct cast throws InvalidCastException when a graphic cell holds
                    // anything other than a BitmapImage.
                    cellSummary.ImageBinary = BitmapImageToByteArray((BitmapImage)g.CellValue);
                    cellSummary.Width = width;
                    cellSummary.Height = height;
                    obj.Cells.Add(cellSummary);
                }
            }
        }

        /// <summary>
        ///     设置excel 行高
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="model"></param>
        /// <param name="sheet"> </param>
        private static void SetModelRowHeight(ModelObject obj, GridModel model, ISheet sheet)
        {
            // Copies model row heights 1 to RowCount-1 into obj.RowHeight in pixels and sets the
            // matching 0-based sheet rows in points; every sheet row i-1 must already exist,
            // because NPOI's GetRow returns null for missing rows.
            var list = new List<RowHeightInfo>();
            if (univconv == null)
            {
                univconv = new PdfUnitConvertor();
            }
            if (obj != null || model != null)
            {
                for (var i = 1; i < obj.RowCount; i++)
                {
                    var temp = new RowHeightInfo();
                    temp.Height = model.RowHeights[i];
                    temp.RowIndex = i;
                    list.Add(temp);
                    sheet.GetRow(i - 1).HeightInPoints = univconv.ConvertFromPixels((float)model.RowHeights[i], PdfGraphicsUnit.Point);
                }
            }
            // The old RowHeight list is replaced, not merged.
            obj.RowHeight = list;
        }

        /// <summary>
        ///     设置excel 列宽
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="model"></param>
        /// <param name="sheet"> </param>
        private static void SetModelColumnWidth(ModelObject obj, GridModel model, ISheet sheet)
        {
            // Copies model column widths 1 to ColumCount-1 into obj.ColumnWidth and sets sheet
            // column i-1, whose width NPOI measures in 1/256 of a character.
            var list = new List<ColumnWidthInfo>();
            if (obj != null || model != null)
            {
                for (var i = 1; i < obj.ColumCount; i++)
                {
                    var temp = new ColumnWidthInfo();
                    temp.Width = model.ColumnWidths[i];
                    temp.CharWidth = model.ColumnWidths.GetCharCount(i);
                    temp.ColumnIndex = i;
                    list.Add(temp);
                    // Pixels become characters as (px-5)/7, rounded to two decimals: 75 px gives
                    // 10 and 80 px gives 10.71; the cast below drops the fraction, so both become
                    // 2560 units.
                    var columnWidth = Math.Truncate(((model.ColumnWidths[i] - 5) / 7) * 100 + 0.5) / 100;
                    if (columnWidth > 255)
                    {
                        //最大宽度不能超过255字符
                        columnWidth = 255;
                    }
                    sheet.SetColumnWidth(i - 1, (int)(columnWidth) * 256);
                }
            }
            obj.ColumnWidth = list;
        }

        /// <summary>
        ///     设置excel 列宽
        /// </summary>
        /// <param name="oldModel"></param>
        /// <param name="newModel"></param>
        private static void SetColumnWidth(GridModel oldModel, GridModel newModel)
        {
            // Copies every column width, including index 0, through the editable size interface;
            // newModel must have at least oldModel.ColumnCount columns.
            for (var i = 0; i < oldModel.ColumnCount; i++)
            {
                ((IEditableLineSizeHost)newModel.ColumnWidths)[i] = oldModel.ColumnWidths[i];
            }
        }

        /// <summary>
        ///     设置excel 行高
        /// </summary>
        /// <param name="oldModel"></param>
        /// <param name="newModel"></param>
        private static void SetRowHeight(GridModel oldModel, GridModel newModel)
        {
            // Copies every row height, including index 0, in the same way; newModel must have at
            // least oldModel.RowCount rows.
            for (var i = 0; i < oldModel.RowCount; i++)
            {
                ((IEditableLineSizeHost)newModel.RowHeights)[i] = oldModel.RowHeights[i];
            }
        }

        /// <summary>
        ///     设置excel 图形
        /// </summary>
        /// <param name="oldModel"></param>
        /// <param name="newModel"></param>
        private static void SetCellImage(GridModel oldModel, GridModel newModel)
        {
            // Recreates each graphic cell of oldModel in newModel with the same position and size,
            // and stores the image as bytes rather than as a BitmapImage.
            if (oldModel.GraphicModel != null && oldModel.GraphicModel.GraphicCells.Count > 0)
            {
                foreach (GraphicCellSpanInfo sp in oldModel.GraphicModel.GraphicCells)
                {
                    var oldGraphicsCellIndex = sp.CellSpanIndex;
                    //获得该单元格的的图形格式
                    var g = oldModel.GraphicModel[oldGraphicsCellIndex];
                    var graphicCellSpanInfo = new GraphicCellSpanInfo(sp.RowIndex, sp.ColumnIndex, sp.Width, sp.Height);
                    newModel.GraphicModel.GraphicCells.Add(graphicCellSpanInfo);
                    // The new span's own CellSpanIndex is the one used to look up its style, not
                    // the index taken from the old model.
                    var currentCellSpanIndex = graphicCellSpanInfo.CellSpanIndex;
                    var styleInfo = newModel.GraphicModel[currentCellSpanIndex];
                    styleInfo.CellType = "ImageCell";
                    styleInfo.CellName = graphicCellSpanInfo.Name;
                    styleInfo.CellValue = BitmapImageToByteArray((BitmapImage)g.CellValue);
                    // The border is set to zero so the copied picture cell is drawn without a
                    // frame.
                    styleInfo.BorderThickness = new Thickness(0);
                }
            }
        }
    }
}
