/*
 * Prints, exports, imports and edits report spreadsheets and their serialized report templates
 * through NPOI workbooks. The print paths turn a DataTable or a workbook file into an NPOI sheet,
 * find its widest row, and hand the sheet to an NpoiPaginator and a PrintPreviewViewModel. That
 * view model either prints at once or backs a preview window. The export paths choose Excel or PDF
 * output from the file extension and pass a DataSet to ExportExcelCommon, or fill an Excel
 * template through GridHistoryData. One static workbook is shared by every instance, and using it
 * takes the call order OpenWorkbook, then SetCellValue or ExportDataTableToExcelTemplate, then
 * SaveAndCloseWorkbook. The template methods read and rewrite a template's serialized
 * configuration, and some of them also rewrite the workbook file that shares its base name.
 */
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Printing;
using System.Windows;
using LantaDex.ReportComponent.XlsIo;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.GridPrint;
using LantaDex.ReportComponent.GridControl;
using LantaDex.ReportComponent.Behavior;
using NPOI.SS.Util;
using LantaDex.IOC.BB.Utility;
using LantaDex.ReportComponent.Commands;
using LantaDex.IOC.BB;
using LantaDex.IOC.BB.Model;
using System.Drawing.Imaging;
using LantaDex.ReportComponent.Helper;
using NPOI.OpenXmlFormats.Dml.WordProcessing;
using System.Reflection.Emit;
using System.Xml.XPath;
using LantaDex.HMI.Core.Common;
using LantaDex.ReportComponent.GridFormulas;
using System.Data.Common;
using System.Resources;
using DIAView.Common.Log;
using System.Security.Cryptography;

namespace LantaDex.ReportComponent
{
    public class ShreadSheetMainFuncs
    {
        /// <summary>
        /// Shared by all instances because it is static. OpenWorkbook sets it, SetCellValue and
        /// ExportDataTableToExcelTemplate write into it, and SaveAndCloseWorkbook saves it and sets
        /// it back to null. Between those calls it holds unsaved edits.
        /// </summary>
        private static NPOI.SS.UserModel.IWorkbook _workbook = null;
        /// <summary>
        /// The PDF column count, margin and page size below start at these defaults. Only
        /// SetPdfParameter changes them, and every PDF branch of ExportDirectDataTableForOthers
        /// reads them.
        /// </summary>
        private int _pdfColumnCount = 5;
        private float _pdfMargin = 50;
        private string _pageSize = "A4";

        /// <summary>
        /// Used only by SetSheetMargin to turn margins given in pixels into the unit the sheet
        /// stores.
        /// </summary>
        private XlsIo.PdfUnitConvertor univconv = new XlsIo.PdfUnitConvertor();

        /// <summary>
        /// 设置页边距
        /// </summary>
        private void SetSheetMargin(ISheet sheet, double topMargin, double bottomMargin, double leftMargin, double rightMargin)
        {
            // Callers pass margins in pixels, but NPOI keeps sheet margins in inches, so each
            // value is converted before it is stored.
            var fTopMargin = univconv.ConvertFromPixels((float)topMargin, XlsIo.PdfGraphicsUnit.Inch);
            var fBottomMargin = univconv.ConvertFromPixels((float)bottomMargin, XlsIo.PdfGraphicsUnit.Inch);
            var fLeftMargin = univconv.ConvertFromPixels((float)leftMargin, XlsIo.PdfGraphicsUnit.Inch);
            var fRightMargin = univconv.ConvertFromPixels((float)rightMargin, XlsIo.PdfGraphicsUnit.Inch);

            sheet.SetMargin(MarginType.TopMargin, fTopMargin);
            sheet.SetMargin(MarginType.BottomMargin, fBottomMargin);
            sheet.SetMargin(MarginType.LeftMargin, fLeftMargin);
            sheet.SetMargin(MarginType.RightMargin, fRightMargin);
        }

        /// <summary>
        /// 打印数据表
        /// </summary>
        /// <param name="dt"></param>
        public void PrintDataTable(DataTable dt, double topMargin, double bottomMargin, double leftMargin,double rightMargin,
            PageMediaSizeName pageSize, PageOrientation orient, int scale)
        {
            // Any failure while building or printing falls into the empty catch, so the caller
            // gets no sign that nothing was printed.
            try
            {
                // The table is copied because a DataTable can belong to only one DataSet. Adding
                // the caller's own table would throw if it already sits in another DataSet.
                var cloned_dt = dt.Copy();
                var ds = new DataSet();
                ds.Tables.Add(cloned_dt);

                // The print workbook is always built in the 97-2003 format, whatever format the
                // caller exports in elsewhere.
                var excel = new XlsIo.ExportExcelCommon(XlsIo.ExcelVersion.Excel97to2003);
                var workbook = excel.GetDataWorkBook(ds);
                // A missing workbook or an Unknown page size ends the call before any sheet setup
                // is done.
                if (workbook == null || pageSize == PageMediaSizeName.Unknown)
                {
                    return;
                }

                // Only the first sheet, which holds the copied table, is printed. The caller's
                // margins and scale are written into its print setup.
                var sheet = workbook.GetSheetAt(0);
                SetSheetMargin(sheet, topMargin, bottomMargin, leftMargin, rightMargin);
                sheet.PrintSetup.Scale = (Int16)scale;

                // The widest row gives the column count used for auto-sizing and paging.
                // LastCellNum is one past the last cell index, so cells in columns 0 to 4 give 5,
                // and a row with no cells gives -1, which the check ignores.
                int columnCount = 0;
                for (int rowIndex = 0; rowIndex < sheet.LastRowNum; rowIndex++)
                {
                    var row = sheet.GetRow(rowIndex);
                    var count = row.LastCellNum;
                    if (count >= 0 && columnCount < count)
                    {
                        columnCount = count;
                    }
                }

                // If no row has any cells, there is nothing to lay out, so nothing is printed.
                if (columnCount <= 0)
                {
                    return;
                }

                // Each counted column is sized to its content before the paginator reads the
                // sheet.
                for (int i = 0; i < columnCount; i++)
                {
                    sheet.AutoSizeColumn(i);
                }

                // LastRowNum is a zero-based index, so adding one gives the row count: rows 0 to 9
                // give 10. The centering flags come from the sheet, and the print range covers the
                // whole table.
                var paginator = new NpoiPaginator(sheet.LastRowNum + 1, columnCount, workbook, sheet)
                {
                    IsHorizontalCenter = sheet.HorizontallyCenter,
                    IsVerticalCenter = sheet.VerticallyCenter,
                    PrintRange = GridRangeInfo.Table()
                };

                // The requested page size and orientation go to the view model. Print sends the
                // pages out without opening a preview window.
                var print = new PrintPreviewViewModel(paginator, DataSourceTypeDefine.Npoi, pageSize)
                {
                    PageOrientation = orient
                };

                print.Print();
            }
            catch
            {
                return;
            }
        }

        public void PrintDataTableWithPreview(DataTable dt, double topMargin, double bottomMargin, double leftMargin, double rightMargin,
        PageMediaSizeName pageSize, PageOrientation orient, int scale)
        {
            // The preparation matches PrintDataTable step for step. The only difference is at the
            // end, where a modal preview window opens instead of printing directly. Errors are
            // swallowed in the same way.
            try
            {
                var cloned_dt = dt.Copy();
                var ds = new DataSet();
                ds.Tables.Add(cloned_dt);

                var excel = new XlsIo.ExportExcelCommon(XlsIo.ExcelVersion.Excel97to2003);
                var workbook = excel.GetDataWorkBook(ds);
                if (workbook == null || pageSize == PageMediaSizeName.Unknown)
                {
                    return;
                }

                var sheet = workbook.GetSheetAt(0);
                SetSheetMargin(sheet, topMargin, bottomMargin, leftMargin, rightMargin);
                sheet.PrintSetup.Scale = (Int16)scale;

                int columnCount = 0;
                for (int rowIndex = 0; rowIndex < sheet.LastRowNum; rowIndex++)
                {
                    var row = sheet.GetRow(rowIndex);
                    var count = row.LastCellNum;
                    if (count >= 0 && columnCount < count)
                    {
                        columnCount = count;
                    }
                }

                if (columnCount <= 0)
                {
                    return;
                }

                for (int i = 0; i < columnCount; i++)
                {
                    sheet.AutoSizeColumn(i);
                }

                var paginator = new NpoiPaginator(sheet.LastRowNum + 1, columnCount, workbook, sheet)
                {
                    IsHorizontalCenter = sheet.HorizontallyCenter,
                    IsVerticalCenter = sheet.VerticallyCenter,
                    PrintRange = GridRangeInfo.Table()
                };

                // No page size is passed here, unlike PrintDataTable, and the preview hides its
                // range-reset and save-template buttons.
                var print = new PrintPreviewViewModel(paginator, DataSourceTypeDefine.Npoi)
                {
                    IsShowResetRangeBtn = false,
                    IsShowSaveTemplateBtn = false,
                    PageOrientation = orient
                };

                PrintPreviewWindow window = new PrintPreviewWindow(print);
                // The window is owned by the application's main window, so it stays in front of
                // that window. ShowDialog blocks this call until the user closes the preview.
                window.Owner = Application.Current.MainWindow;
                window.ShowDialog();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// 直接打印报表
        /// </summary>
        public void DirectPrintReport(string path, double topMargin, double bottomMargin, double leftMargin, double rightMargin,
            PageMediaSizeName pageSize, PageOrientation orient, int scale)
        {
            // Prints the first sheet of a workbook file, using the caller's margins, scale, page
            // size and orientation in place of the ones saved in the file. Errors are shown to the
            // user in a message box.
            try
            {
                // A page size whose underlying enum value is zero stops the call before the file
                // is opened.
                if (pageSize == 0)
                {
                    return;
                }

                IWorkbook workbook;

                // The file stream is closed as soon as the workbook is parsed.
                // WorkbookFactory.Create detects the format from the stream's content, not from
                // the file extension.
                using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    workbook = WorkbookFactory.Create(fileStream);
                }

                // An XSSF workbook is run through ConvertXlsToXlsx with the 97-2003 version, and
                // every later step works on the workbook it returns.
                if (workbook is XSSFWorkbook)
                {
                    workbook = workbook.ConvertXlsToXlsx(ExcelVersion.Excel97to2003);
                }

                int sheetCount = workbook.NumberOfSheets;
                var sheet = workbook.GetSheetAt(0);
                SetSheetMargin(sheet, topMargin, bottomMargin, leftMargin, rightMargin);
                sheet.PrintSetup.Scale = (Int16)scale;
                var sheetName = Path.GetFileNameWithoutExtension(path);
                int columnCount = 0;
                // This loop includes the last row and skips rows that were never created, because
                // NPOI returns null for those.
                for (int rowIndex = 0; rowIndex <= sheet.LastRowNum; rowIndex++)
                {
                    var row = sheet.GetRow(rowIndex);
                    if (row == null)
                    {
                        continue;
                    }

                    var count = row.LastCellNum;
                    if (count >= 0 && columnCount < count)
                    {
                        columnCount = count;
                    }
                }
                if (columnCount <= 0)
                {
                    return;
                }

                // Columns are auto-sized, so the column widths saved in the file are replaced
                // before printing.
                for (int i = 0; i < columnCount; i++)
                {
                    sheet.AutoSizeColumn(i);
                }

                var paginator = new NpoiPaginator(sheet.LastRowNum + 1, columnCount, workbook, sheet)
                {
                    IsHorizontalCenter = sheet.HorizontallyCenter,
                    IsVerticalCenter = sheet.VerticallyCenter,
                    PrintRange = GridRangeInfo.Table()
                };

                // The caller's page size and orientation override whatever the file's own page
                // setup says.
                var print = new PrintPreviewViewModel(paginator, DataSourceTypeDefine.Npoi, pageSize)
                {
                    PageOrientation = orient
                };

                print.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Prints one sheet of a workbook that is already loaded. It uses that sheet's saved print
        /// area, paper size, orientation and centering, with fixed margins, and shows any error in
        /// a message box.
        /// </summary>
        public void DirectPrintReport(IWorkbook workbook, int worksheetIndex)
        {
            try
            {
                if (workbook == null)
                {
                    return;
                }

                var sheetCount = workbook.NumberOfSheets;
                // The index must fall within 0 to sheetCount-1. A workbook with no sheets, or an
                // index past the end, returns without printing.
                if (sheetCount == 0 || worksheetIndex > (sheetCount - 1))
                {
                    return;
                }

                var sheet = workbook.GetSheetAt(worksheetIndex);

                // All four margins are set to 20 pixels, which SetSheetMargin converts to inches.
                SetSheetMargin(sheet, 20, 20, 20, 20);

                if (sheet == null)
                {
                    return;
                }

                // Unlike the other print paths, this overload does no auto-sizing, so the sheet
                // prints with its saved column widths.
                int columnCount = 0;
                for (int rowIndex = 0; rowIndex <= sheet.LastRowNum; rowIndex++)
                {
                    var row = sheet.GetRow(rowIndex);
                    if (row != null && row.LastCellNum >= 0 && columnCount < row.LastCellNum)
                    {
                        columnCount = row.LastCellNum;
                    }
                }

                if (columnCount <= 0)
                {
                    return;
                }

                // The paginator is built without an initializer because its print range depends on
                // the print-area lookup below.
                var paginator = new NpoiPaginator(sheet.LastRowNum + 1, columnCount, workbook, sheet);

                // GetPrintArea gives a reference such as "Sheet1!$A$1:$D$20", or nothing when no
                // area is set. Only the text after '!' is converted. With no '!', IndexOf returns
                // -1 and Substring(0) keeps the whole string.
                var areaReference = workbook.GetPrintArea(worksheetIndex);
                if (!string.IsNullOrEmpty(areaReference))
                {
                    var splitString = areaReference.Substring(areaReference.IndexOf('!') + 1);
                    var range = splitString.ConvertExcelRangeToGridRangeNpOi();
                    // A reference the converter cannot turn into a range falls back to the whole
                    // table, just as a sheet with no print area does.
                    if (range != null)
                    {
                        paginator.PrintRange = range;
                    }
                    else
                    {
                        paginator.PrintRange = GridRangeInfo.Table();
                    }
                }
                else
                {
                    paginator.PrintRange = GridRangeInfo.Table();
                }

                paginator.IsHorizontalCenter = sheet.HorizontallyCenter;
                paginator.IsVerticalCenter = sheet.VerticallyCenter;

                // The sheet's stored paper-size code is lowered by one and cast to
                // PageMediaSizeName. A result equal to Unknown is replaced with ISOA4, so printing
                // still goes ahead.
                var pageMediaSizeName = (PageMediaSizeName?)Enum
                    .ToObject(typeof(PageMediaSizeName), sheet.PrintSetup.PaperSize - 1);
                if (!pageMediaSizeName.HasValue || pageMediaSizeName.Value == PageMediaSizeName.Unknown)
                {
                    pageMediaSizeName = PageMediaSizeName.ISOA4;
                }

                // Orientation follows the sheet's own Landscape flag rather than a caller
                // argument.
                var print = new PrintPreviewViewModel(paginator, DataSourceTypeDefine.Npoi, pageMediaSizeName)
                {
                    PageOrientation = sheet.PrintSetup.Landscape
                        ? PageOrientation.Landscape
                        : PageOrientation.Portrait
                };

                print.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 按工作表的页面设置直接打印报表
        /// </summary>
        public void DirectPrintReport(string path)
        {
            // Prints the first sheet of a workbook file using only the file's own page setup.
            // Margins and scale are left as saved, while columns are still auto-sized.
            try
            {
                IWorkbook workbook;

                using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    workbook = WorkbookFactory.Create(fileStream);
                }

                // A workbook without sheets, or with a null first sheet, returns without printing.
                if (workbook.NumberOfSheets == 0)
                {
                    return;
                }

                var sheet = workbook.GetSheetAt(0);
                if (sheet == null)
                {
                    return;
                }

                var sheetName = Path.GetFileNameWithoutExtension(path);
                int columnCount = 0;
                for (int rowIndex = 0; rowIndex <= sheet.LastRowNum; rowIndex++)
                {
                    var row = sheet.GetRow(rowIndex);
                    if (row == null)
                    {
                        continue;
                    }

                    var count = row.LastCellNum;
                    if (count >= 0 && columnCount < count)
                    {
                        columnCount = count;
                    }
                }

                if (columnCount <= 0)
                {
                    return;
                }

                for (int i = 0; i < columnCount; i++)
                {
                    sheet.AutoSizeColumn(i);
                }

                var paginator = new NpoiPaginator(sheet.LastRowNum + 1, columnCount, workbook, sheet);
                paginator.IsHorizontalCenter = sheet.HorizontallyCenter;
                paginator.IsVerticalCenter = sheet.VerticallyCenter;
                // The whole table is printed, even if the file has a print area saved.
                paginator.PrintRange = GridRangeInfo.Table();

                // The paper size is mapped just as in the workbook overload. Here, though, an
                // Unknown result cancels the print instead of falling back to A4.
                var pageMediaSizeName = (PageMediaSizeName?)Enum
                    .ToObject(typeof(PageMediaSizeName), sheet.PrintSetup.PaperSize - 1);
                if (!pageMediaSizeName.HasValue || pageMediaSizeName.Value == PageMediaSizeName.Unknown)
                {
                    return;
                }

                var print = new PrintPreviewViewModel(paginator, DataSourceTypeDefine.Npoi, pageMediaSizeName)
                {
                    PageOrientation = sheet.PrintSetup.Landscape
                        ? PageOrientation.Landscape
                        : PageOrientation.Portrait
                };

                print.Print();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 导出数据（为统一Excel，PDF类型转移过来的方法）
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        public void ExportDirectDataTableForOthers(DataTable dt, string fileName, byte[] imagePath, XlsIo.ExcelVersion version, bool isDefaultNull = false, string dateTimeFormat = "yyyy-MM-dd HH:mm:ss")
        {
            // Exports a table with an image to Excel or PDF, chosen by the extension of fileName.
            // Failures are only logged as warnings, so the caller gets no exception.
            try
            {
                // The image bytes are required here: null or an empty array makes the call export
                // nothing.
                if (imagePath == null || imagePath.Length == 0)
                {
                    return;
                }

                var cloned_dt = dt.Copy();
                var ds = new DataSet();
                ds.Tables.Add(cloned_dt);

                // GetExtension keeps the leading dot, and the text is lowercased before it is
                // compared with the constants. An extension that matches neither the Excel
                // constants nor the PDF constant makes the call write nothing.
                var format = Path.GetExtension(fileName);
                if (format.ToLower().Equals(ConstStatic.Xls) || format.ToLower().Equals(ConstStatic.Xlsx))
                {
                    // The Excel branch uses the version the caller asked for, a null-handling flag
                    // and the given date format for date cells.
                    var excel = new XlsIo.ExportExcelCommon(version);
                    excel.SetDefaultNull(isDefaultNull);
                    excel.ExportToXls(fileName, ds, imagePath, dateTimeFormat);
                }
                else if (format.ToLower().Equals(ConstStatic.Pdf))
                {
                    // The PDF branch always builds a 97-2003 workbook. It takes its page size,
                    // column count and margin from the fields set by SetPdfParameter, which
                    // default to A4, 5 and 50.
                    var excel = new XlsIo.ExportExcelCommon(XlsIo.ExcelVersion.Excel97to2003);
                    excel.SetDefaultNull(isDefaultNull);
                    excel.ExportToPdf(ds, fileName, 0, _pageSize, _pdfColumnCount, _pdfMargin, imagePath, dateTimeFormat);
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message);
            }
        }

        /// <summary>
        /// 导出数据
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="fileName"></param>
        public void ExportDirectDataTableForOthers(DataSet ds, string fileName, XlsIo.ExcelVersion version, bool isDefaultNull = false)
        {
            // This overload has no try block, so exceptions from ExportExcelCommon reach the
            // caller. The caller's DataSet is passed on as it is, without a copy.
            var format = Path.GetExtension(fileName);
            if (format.ToLower().Equals(ConstStatic.Xls) || format.ToLower().Equals(ConstStatic.Xlsx))
            {
                var excel = new XlsIo.ExportExcelCommon(version);
                excel.SetDefaultNull(isDefaultNull);
                excel.ExportToXls(fileName, ds);
            }
            else if (format.ToLower().Equals(ConstStatic.Pdf))
            {
                var excel = new XlsIo.ExportExcelCommon(XlsIo.ExcelVersion.Excel97to2003);
                excel.SetDefaultNull(isDefaultNull);
                excel.ExportToPdf(ds, fileName, 0, _pageSize, _pdfColumnCount, _pdfMargin);
            }
        }

        /// <summary>
        /// 导出数据表
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        public void ExportDirectDataTableForOthers(DataTable dt, string fileName, XlsIo.ExcelVersion version, bool isDefaultNull = false)
        {
            // The table is copied into a new DataSet, as in the other DataTable overloads, so the
            // caller's table never changes owner.
            var cloned_dt = dt.Copy();
            var ds = new DataSet();
            ds.Tables.Add(cloned_dt);

            var format = Path.GetExtension(fileName);
            if (format.ToLower().Equals(ConstStatic.Xls) || format.ToLower().Equals(ConstStatic.Xlsx))
            {
                var excel = new XlsIo.ExportExcelCommon(version);
                excel.SetDefaultNull(isDefaultNull);
                excel.ExportToXls(fileName, ds);
            }
            else if (format.ToLower().Equals(ConstStatic.Pdf))
            {
                var excel = new XlsIo.ExportExcelCommon(XlsIo.ExcelVersion.Excel97to2003);
                excel.SetDefaultNull(isDefaultNull);
                excel.ExportToPdf(ds, fileName, 0, _pageSize, _pdfColumnCount, _pdfMargin);
            }
        }

        /// <summary>
        /// 导出数据表（带图片文件）
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName"></param>
        /// <param name="imagePath">图片文件路径</param>
        public void ExportDirectDataTableForOthers(DataTable dt, string fileName, string imagePath, XlsIo.ExcelVersion version, bool isDefaultNull = false)
        {
            // If the image file does not exist, nothing is exported and no error is raised.
            if (!File.Exists(imagePath))
            {
                return;
            }

            var cloned_dt = dt.Copy();
            var ds = new DataSet();
            ds.Tables.Add(cloned_dt);

            byte[] imageBytes;
            // The whole image file is read into memory and then passed on as bytes, the same way
            // as in the byte-array overload.
            using (var imageStream = new FileStream(imagePath, FileMode.Open, FileAccess.Read))
            {
                imageBytes = new byte[imageStream.Length];
                imageStream.Read(imageBytes, 0, imageBytes.Length);
            }

            var format = Path.GetExtension(fileName);
            if (format.ToLower().Equals(ConstStatic.Xls) || format.ToLower().Equals(ConstStatic.Xlsx))
            {
                var excel = new XlsIo.ExportExcelCommon(version);
                excel.SetDefaultNull(isDefaultNull);
                // The date format is fixed here, and it is the same text as the default of the
                // byte-array overload.
                excel.ExportToXls(fileName, ds, imageBytes, "yyyy-MM-dd HH:mm:ss");
            }
            else if (format.ToLower().Equals(ConstStatic.Pdf))
            {
                var excel = new XlsIo.ExportExcelCommon(XlsIo.ExcelVersion.Excel97to2003);
                excel.SetDefaultNull(isDefaultNull);
                excel.ExportToPdf(ds, fileName, 0, _pageSize, _pdfColumnCount, _pdfMargin, imageBytes, "yyyy-MM-dd HH:mm:ss");
            }
        }

        /// <summary>
        /// 按报表模板导出历史数据表
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="path">模板文件路径</param>
        /// <param name="fileName"></param>
        public void ExportDirectDataTableForHistoryData(DataTable dt, string path, string fileName, XlsIo.ExcelVersion version)
        {
            // Fills the workbook that sits next to a report template with one table, using the
            // template's first sheet model. Every failure is swallowed silently.
            try
            {
                // A null or empty table, or a template file that does not exist, ends the call
                // before anything is opened.
                if (dt == null || dt.Rows.Count == 0)
                {
                    return;
                }

                if (!new FileInfo(path).Exists)
                {
                    return;
                }

                var cloned_dt = dt.Copy();
                var ds = new DataSet();
                ds.Tables.Add(cloned_dt);

                // The template configuration supplies the sheet models, and only the first model
                // is used for this single table. A configuration with no sheet models exports
                // nothing.
                List<ModelObject> modelObjects = ReportTemplateSerializer.DeserializeReportTemplateConfig(path).SheetModelObjects;
                if (modelObjects == null || modelObjects.Count == 0)
                {
                    return;
                }

                var templateName = Path.GetFileNameWithoutExtension(path);
                // The Excel template is expected in the same folder as the configuration, named
                // with the same base name plus ConstStatic.Xls. For example, dir/Daily.rpt leads
                // to dir/Daily followed by that constant.
                var excelTemplatePath = Path.Combine(Path.GetDirectoryName(path), templateName + ConstStatic.Xls);
                var historyData = new GridHistoryData();
                // The order matters. The template is opened first, together with fileName, then
                // sheet 0 is filled from the table, and only then is the workbook saved.
                historyData.OpenExcelTemplate(excelTemplatePath, fileName);
                historyData.OpenDataTemplateForDataTable(0, cloned_dt, modelObjects[0]);
                historyData.SaveWorkbookToXls();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 按报表模板导出多个历史数据表
        /// </summary>
        /// <param name="ds"></param>
        /// <param name="path">模板文件路径</param>
        /// <param name="fileName"></param>
        public void ExportDirectDataTableForHistoryData(DataSet ds, string path, string fileName, XlsIo.ExcelVersion version)
        {
            // Fills the template's workbook from several tables, pairing each table with a sheet
            // model by position. Every failure is swallowed silently.
            try
            {
                if (ds == null || ds.Tables.Count == 0)
                {
                    return;
                }

                List<ModelObject> modelObjects = ReportTemplateSerializer.DeserializeReportTemplateConfig(path).SheetModelObjects;
                // Models and tables are matched by index, so their counts must be equal. Three
                // tables need exactly three sheet models, or nothing is exported.
                if (modelObjects == null || modelObjects.Count == 0 || modelObjects.Count != ds.Tables.Count)
                {
                    return;
                }

                var templateName = Path.GetFileNameWithoutExtension(path);
                var excelTemplatePath = Path.Combine(Path.GetDirectoryName(path), templateName + ConstStatic.Xls);
                var historyData = new GridHistoryData();
                historyData.OpenExcelTemplate(excelTemplatePath, fileName);
                for (int i = 0; i < ds.Tables.Count; i++)
                {
                    // Null or empty tables are skipped, but the index still advances. So when
                    // table 1 is empty, table 2 still fills sheet 2 with model 2.
                    if (ds.Tables[i] != null && ds.Tables[i].Rows.Count != 0)
                    {
                        historyData.OpenDataTemplateForDataTable(i, ds.Tables[i], modelObjects[i]);
                    }
                }

                historyData.SaveWorkbookToXls();
            }
            catch
            {
            }
        }

        /// <summary>
        /// 设置PDF参数
        /// </summary>
        /// <param name="pdfColumnCount"></param>
        /// <param name="pdfMargin"></param>
        public void SetPdfParameter(int pdfColumnCount, float pdfMargin, string pageSize = "A4")
        {
            // The values are not checked. They stay on this instance and are used by every later
            // PDF export made through it.
            this._pdfColumnCount = pdfColumnCount;
            this._pdfMargin = pdfMargin;
            this._pageSize = pageSize;
        }

        /// <summary>
        ///导入
        /// </summary>
        /// <returns></returns>
        public DataSet ImportExcelToDataSet(string path, int rowHeaderIndex = 0, int startRowIndex = 1, int endRowIndex = -1, bool isInferType = true)
        {
            // Reads a file into a DataSet through ImportExcelCommon. Row indices choose the header
            // row and the span of data rows, where -1 for the end row is the default, and
            // isInferType asks for typed columns.
            return ImportExcelCommon.OpenExcelToDataSet(path, rowHeaderIndex, startRowIndex, endRowIndex, isInferType);
        }

        /// <summary>
        ///导入多个sheet
        /// </summary>
        /// <returns></returns>
        public DataSet ImportExcelToDataSet(string path, List<string> importSheetNames, int rowHeaderIndex = 0, int startRowIndex = 1, int endRowIndex = -1, bool isInferType = true)
        {
            // This overload reads only the sheets named in importSheetNames.
            return ImportExcelCommon.OpenExcelToDataSet(path, importSheetNames, rowHeaderIndex, startRowIndex, endRowIndex);
        }

        /// <summary>
        ///导入指定sheet
        /// </summary>
        /// <returns></returns>
        public DataSet ImportExcelToDataSet(string path, int sheetIndex, int rowHeaderIndex = 0, int startRowIndex = 1, int endRowIndex = -1, bool isInferType = true)
        {
            // This overload reads the single sheet at sheetIndex.
            return ImportExcelCommon.OpenExcelToDataSet(path, sheetIndex, rowHeaderIndex, startRowIndex, endRowIndex, isInferType);
        }

        public List<string> GetSheetNames(string path)
        {
            // Returns the sheet names that ImportExcelCommon reads from the file.
            return ImportExcelCommon.OpenExcelSheetNames(path);
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="dt"></param>
        public static void ExportDataTableToExcel(string fileName, DataTable dt, int sheetIndex, int rowIndex, int colIndex, bool overwrite)
        {
            // rowIndex and colIndex count from 1, as in spreadsheet addresses, while sheetIndex
            // counts from 0. Any value below those starting points, or a null table, makes the
            // call return without touching the file.
            if (dt == null || sheetIndex < 0 || rowIndex < 1 || colIndex < 1)
            {
                return;
            }

            // Converts both positions to NPOI's zero-based indices.
            rowIndex--;
            colIndex--;
            IWorkbook workbook = null;
            ISheet sheet = null;

            if (!File.Exists(fileName))
            {
                // ".xlsx" is checked before ".xls" because ".xls" is contained in ".xlsx". IndexOf
                // returning more than 0 means the text appears anywhere after the first character.
                // The match is case-sensitive, so an upper-case extension goes to the else branch
                // and the call returns.
                if (fileName.IndexOf(".xlsx") > 0)
                {
                    workbook = new XSSFWorkbook();
                }
                else if (fileName.IndexOf(".xls") > 0)
                {
                    workbook = new HSSFWorkbook();
                }
                else
                {
                    return;
                }

                // A new workbook gets sheetIndex+1 sheets, and the last one becomes the target.
                // For example, a sheetIndex of 2 creates three sheets, and the data goes into the
                // third.
                for (int i = 0; i <= sheetIndex; i++)
                {
                    sheet = workbook.CreateSheet();
                }
            }
            else
            {
                try
                {
                    // The stream is closed as soon as the workbook is read. The file is written
                    // again only at the end of the method, through a stream that truncates it.
                    using (FileStream file = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    {
                        workbook = WorkbookFactory.Create(file);
                    }

                    if (workbook.NumberOfSheets > sheetIndex)
                    {
                        // With overwrite set, the sheet is replaced by an empty sheet with the
                        // same name and moved back to its old position. All its earlier content
                        // and formatting are dropped. Without overwrite, the existing cells are
                        // reused, and cells outside the table keep their values.
                        if (overwrite)
                        {
                            var sheetName = workbook.GetSheetName(sheetIndex);
                            workbook.RemoveSheetAt(sheetIndex);
                            sheet = workbook.CreateSheet(sheetName);
                            workbook.SetSheetOrder(sheetName, sheetIndex);
                        }
                        else
                        {
                            sheet = workbook.GetSheetAt(sheetIndex);
                        }
                    }
                    else
                    {
                        var sheetCount = workbook.NumberOfSheets;
                        // Sheets are appended until index sheetIndex exists. For example, with 2
                        // sheets and a sheetIndex of 4, i runs from 0 to 2, adding sheets at
                        // indices 2, 3 and 4.
                        for (int i = 0; i <= (sheetIndex - sheetCount); i++)
                        {
                            sheet = workbook.CreateSheet();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A file that cannot be read is logged, and the method returns without writing
                    // anything.
                    CoreLogger.Error(ex.Message);
                    return;
                }
            }

            if (sheet == null)
            {
                return;
            }

            //表头  
            var firstRow = sheet.GetRow(rowIndex);
            if (firstRow == null)
            {
                firstRow = sheet.CreateRow(rowIndex);
            }
            if (firstRow != null)
            {
                // Column names go into the header row, starting at colIndex. Existing cells are
                // reused, so they keep their formatting.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    var cell = firstRow.GetCell(i + colIndex);
                    if (cell == null)
                    {
                        cell = firstRow.CreateCell(i + colIndex);
                    }

                    cell.SetCellValue(dt.Columns[i].ColumnName);
                }
            }

            //数据  
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Data rows start directly under the header. For example, rowIndex 3 and colIndex
                // 2 put the header on zero-based row 2 and the first data row on row 3, both
                // starting at column 1.
                var row = sheet.GetRow(i + 1 + rowIndex);
                if (row == null)
                {
                    row = sheet.CreateRow(i + 1 + rowIndex);
                }

                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    var cell = row.GetCell(j + colIndex);
                    if (cell == null)
                    {
                        cell = row.CreateCell(j + colIndex);
                    }

                    // Every value is written as text through ToString, so numbers and dates lose
                    // their cell type, and DBNull becomes an empty string.
                    cell.SetCellValue(dt.Rows[i][j].ToString());
                }
            }

            //写入文件  
            using (FileStream file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                // This write is not inside a try block, so an I/O error here reaches the caller.
                workbook.Write(file);
            }
        }

        /// <summary>
        /// 将DataTable数据按模板格式插入Excel
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="rowIndex">从第几行开始</param>
        /// <param name="colIndex">从第几列开始</param>
        public static void ExportDataTableToExcelTemplate(DataTable dt, int sheetIndex, int rowIndex, int colIndex, bool isShowColumnName, bool isInsert)
        {
            // Writes a table into the shared workbook opened by OpenWorkbook. Positions count from
            // 1 as in ExportDataTableToExcel, and nothing reaches disk until SaveAndCloseWorkbook
            // runs.
            if (dt == null || sheetIndex < 0 || rowIndex < 1 || colIndex < 1)
            {
                return;
            }

            rowIndex--;
            colIndex--;
            var workbook = _workbook;
            ISheet sheet = null;

            try
            {
                // If OpenWorkbook has not run, _workbook is null and this line throws inside the
                // try. The error is logged and nothing is written. Missing sheets are appended in
                // the same way as in ExportDataTableToExcel.
                if (workbook.NumberOfSheets > sheetIndex)
                {
                    sheet = workbook.GetSheetAt(sheetIndex);
                }
                else
                {
                    var sheetCount = workbook.NumberOfSheets;
                    for (int i = 0; i <= (sheetIndex - sheetCount); i++)
                    {
                        sheet = workbook.CreateSheet();
                    }
                }
            }
            catch (Exception ex)
            {
                CoreLogger.Error(ex.Message);
                return;
            }

            if (sheet == null)
            {
                return;
            }

            // Insert mode pushes existing rows down to make room first. For example, rowIndex 5
            // becomes zero-based 4, and 3 data rows with a header insert 4 rows at 4 to 7. The
            // header lands on row 4, the data on rows 5 to 7, and the old row 4 moves to row 8.
            if (isInsert)
            {
                var insertRowCount = dt.Rows.Count;
                // The row at the insertion point, taken before the shift, is the style source for
                // every inserted row.
                var firstRow = sheet.GetRow(rowIndex);
                if (firstRow == null)
                {
                    firstRow = sheet.CreateRow(rowIndex);
                }
                if (isShowColumnName)
                {
                    insertRowCount = insertRowCount + 1;
                }
                InsertRows(sheet, rowIndex, insertRowCount, firstRow);
            }

            if (isShowColumnName)
            {
                //表头  
                var firstRow = sheet.GetRow(rowIndex);
                if (firstRow == null)
                {
                    firstRow = sheet.CreateRow(rowIndex);
                }

                if (firstRow != null)
                {
                    // offset skips over the columns covered by a merged cell. If the header cell
                    // for the first column is merged across 3 columns, offset becomes 2, and the
                    // next column name goes in the first cell after that merged block.
                    int offset = 0;
                    for (int i = 0; i < dt.Columns.Count; i++)
                    {
                        var cell = firstRow.GetCell(i + colIndex + offset);
                        if (cell == null)
                        {
                            cell = firstRow.CreateCell(i + colIndex + offset);
                        }

                        if (MergeCellUtil.IsMergeCell(cell, out var dimension))
                        {
                            cell.SetCellValue(dt.Columns[i].ColumnName);
                            offset = offset + dimension.ColumnSpan - 1;
                        }
                        else
                        {
                            cell.SetCellValue(dt.Columns[i].ColumnName);
                        }
                    }
                }

                // With a header, the data start one row lower.
                rowIndex++;
            }

            //数据  
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                var row = sheet.GetRow(i + rowIndex);
                if (row == null)
                {
                    row = sheet.CreateRow(i + rowIndex);
                }

                // offset is reset for each row, so each row steps over its own merged cells.
                int offset = 0;

                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    var cell = row.GetCell(j + colIndex + offset);
                    if (cell == null)
                    {
                        cell = row.CreateCell(j + colIndex + offset);
                    }

                    if (MergeCellUtil.IsMergeCell(cell, out var dimension))
                    {
                        cell.SetCellValue(dt.Rows[i][j].ToString());
                        offset = offset + dimension.ColumnSpan - 1;
                    }
                    else
                    {
                        cell.SetCellValue(dt.Rows[i][j].ToString());
                    }
                }
            }
        }

        //插入行
        private static void InsertRows(ISheet sheet, int insertRowIndex,int insertRowCount, IRow sourceStyleRow)
        {
            // Rows from insertRowIndex to the last row move down by insertRowCount. The true
            // argument carries row heights along with the moved rows, and the false argument
            // leaves the heights at the old positions unchanged.
            sheet.ShiftRows(insertRowIndex, sheet.LastRowNum, insertRowCount, true, false);

            // The first pass creates blank rows in the freed positions. Each one copies the row
            // style, plus the style and cell type of every existing cell in the source row. Values
            // are not copied.
            for (int rowIndex = insertRowIndex; rowIndex < (insertRowIndex + insertRowCount); rowIndex++)
            {
                IRow newRow = null;
                ICell newCell = null;
                newRow = sheet.CreateRow(rowIndex);
                newRow.RowStyle = sourceStyleRow.RowStyle;

                for (int columnIndex = sourceStyleRow.FirstCellNum; columnIndex < sourceStyleRow.LastCellNum; columnIndex++)
                {
                    var oldCell = sourceStyleRow.GetCell(columnIndex);
                    if (oldCell != null)
                    {
                        newCell = newRow.CreateCell(columnIndex);
                        newCell.CellStyle = oldCell.CellStyle;
                        newCell.SetCellType(oldCell.CellType);
                    }
                }
            }

            // The second pass rebuilds merges after all the new cells exist. Where a source cell
            // is merged, the new row gets a one-row region with the same column span. For example,
            // a source cell in column 2 with span 3 gives a region over columns 2 to 4 on that
            // row.
            for (int rowIndex = insertRowIndex; rowIndex < (insertRowIndex + insertRowCount); rowIndex++)
            {
                IRow newRow = null;
                ICell newCell = null;
                newRow = sheet.GetRow(rowIndex);
                if (newRow != null)
                {
                    for (int columnIndex = sourceStyleRow.FirstCellNum; columnIndex < sourceStyleRow.LastCellNum; columnIndex++)
                    {
                        var oldCell = sourceStyleRow.GetCell(columnIndex);
                        var targetCell = newRow.GetCell(columnIndex);
                        if (oldCell != null && targetCell != null && MergeCellUtil.IsMergeCell(oldCell, out var dimension))
                        {
                            CellRangeAddress range = new CellRangeAddress(rowIndex, rowIndex, columnIndex, (columnIndex + dimension.ColumnSpan - 1));
                            sheet.AddMergedRegion(range);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 直接打印数据表（A4纵向）
        /// </summary>
        /// <param name="dt"></param>
        public void PrintDtDialog(DataTable dt)
        {
            // Prints a table directly on A4 portrait. It keeps the generated sheet's own margins
            // and scale, and swallows any error.
            try
            {
                var cloned_dt = dt.Copy();
                var ds = new DataSet();
                ds.Tables.Add(cloned_dt);

                var excel = new XlsIo.ExportExcelCommon(XlsIo.ExcelVersion.Excel97to2003);
                var workbook = excel.GetDataWorkBook(ds);
                if (workbook == null)
                {
                    return;
                }

                var sheet = workbook.GetSheetAt(0);
                int columnCount = 0;
                for (int rowIndex = 0; rowIndex < sheet.LastRowNum; rowIndex++)
                {
                    var row = sheet.GetRow(rowIndex);
                    var count = row.LastCellNum;
                    if (count >= 0 && columnCount < count)
                    {
                        columnCount = count;
                    }
                }

                if (columnCount <= 0)
                {
                    return;
                }

                for (int i = 0; i < columnCount; i++)
                {
                    sheet.AutoSizeColumn(i);
                }

                var paginator = new NpoiPaginator(sheet.LastRowNum + 1, columnCount, workbook, sheet)
                {
                    IsHorizontalCenter = sheet.HorizontallyCenter,
                    IsVerticalCenter = sheet.VerticallyCenter,
                    PrintRange = GridRangeInfo.Table()
                };

                var print = new PrintPreviewViewModel(paginator, DataSourceTypeDefine.Npoi, PageMediaSizeName.ISOA4)
                {
                    PageOrientation = PageOrientation.Portrait
                };

                print.Print();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// 打开或新建工作簿
        /// </summary>
        /// <param name="fileName"></param>
        public static bool OpenWorkbook(string fileName)
        {
            // Replaces the shared workbook without saving any workbook that was already open. The
            // result is false for names without an .xls or .xlsx extension, or when loading fails,
            // and true otherwise. A new workbook exists only in memory until SaveAndCloseWorkbook
            // writes it.
            if (!File.Exists(fileName))
            {
                if (fileName.IndexOf(".xlsx") > 0)
                {
                    _workbook = new XSSFWorkbook();
                }
                else if (fileName.IndexOf(".xls") > 0)
                {
                    _workbook = new HSSFWorkbook();
                }
                else
                {
                    return false;
                }
            }
            else
            {
                try
                {
                    // The stream is closed after reading, and from then on the workbook lives only
                    // in memory.
                    using (FileStream file = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
                    {
                        _workbook = WorkbookFactory.Create(file);
                    }
                }
                catch (Exception ex)
                {
                    CoreLogger.Error(ex.Message);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Writes text into one cell of the shared workbook. With no open workbook the call does
        /// nothing. Positions count from 1, so (0, 1, 1, "x") writes the top-left cell of the first
        /// sheet.
        /// </summary>
        public static void SetCellValue(int sheetIndex, int rowIndex, int colIndex, string value)
        {
            if (_workbook != null)
            {
                if (sheetIndex < 0 || rowIndex < 1 || colIndex < 1)
                {
                    return;
                }

                rowIndex--;
                colIndex--;
                ISheet sheet = null;
                if (_workbook.NumberOfSheets > sheetIndex)
                {
                    sheet = _workbook.GetSheetAt(sheetIndex);
                }
                else
                {
                    // Missing sheets are appended until sheetIndex exists, as in the other
                    // writers. The last sheet created is the one written to.
                    var sheetCount = _workbook.NumberOfSheets;
                    for (int i = 0; i <= (sheetIndex - sheetCount); i++)
                    {
                        sheet = _workbook.CreateSheet();
                    }
                }

                // The row and the cell are created when missing, and reused when present, so their
                // formatting stays.
                var firstRow = sheet.GetRow(rowIndex);
                if (firstRow == null)
                {
                    firstRow = sheet.CreateRow(rowIndex);
                }

                var cell = firstRow.GetCell(colIndex);
                if (cell == null)
                {
                    cell = firstRow.CreateCell(colIndex);
                }

                cell.SetCellValue(value);
            }
        }

        /// <summary>
        /// Writes the shared workbook to fileName, which may differ from the file that was opened,
        /// then closes it and clears the field.
        /// </summary>
        public static void SaveAndCloseWorkbook(string fileName)
        {
            if (_workbook != null)
            {
                try
                {
                    //写入文件  
                    using (FileStream file = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                    {
                        _workbook.Write(file);
                    }
                    // The field is cleared only after a successful write. After a failure the
                    // error is logged and the workbook stays open, so the call can be tried again.
                    _workbook.Close();
                    _workbook = null;
                }
                catch (Exception ex)
                {
                    CoreLogger.Error(ex.Message);
                }
            }
        }

        /// <summary>
        /// Copies new cell values into both the serialized template, read as a ReportTemplate
        /// through SerializationUnit, and the workbook beside it. Keys are sheet names, and
        /// CellInfo rows and columns count from 1. Every failure is swallowed.
        /// </summary>
        public static void ReplaceVaraiblePath(string templateFilePath, Dictionary<string, List<CellInfo>> cells)
        {
            if (!File.Exists(templateFilePath))
            {
                return;
            }

            try
            {
                var fileName = Path.GetFileNameWithoutExtension(templateFilePath);
                var newTemplateFilePath = Path.Combine(Path.GetDirectoryName(templateFilePath), fileName + ConstStatic.Xls);
                var rt = SerializationUnit.Deserialize(templateFilePath, typeof(ReportTemplate)) as ReportTemplate;
                List<ModelObject> modelObjects = rt.SheetModelObjects;

                FileStream file = new FileStream(newTemplateFilePath, FileMode.Open, FileAccess.Read);
                var workbook = WorkbookFactory.Create(file);
                foreach (var strKey in cells.Keys)
                {
                    var strName = strKey;
                    // The sheet model is looked up by name. A key with no matching model leaves
                    // model null, so the next Find throws. The catch then skips all writing, since
                    // nothing is saved until every key has been handled.
                    var model = modelObjects.Find(w => w.SheetName == strName);
                    var sheet = workbook.GetSheet(strKey);

                    foreach (var cell in cells[strKey])
                    {
                        // The stored cell with the same row and column takes the new value. A cell
                        // that is not in the model is skipped there, but it is still checked in
                        // the workbook below.
                        var cell_1 = model.Cells.Find(w => w.RowIndex == cell.RowIndex && w.ColumnIndex == cell.ColumnIndex);
                        if (cell_1 != null)
                        {
                            cell_1.Value = cell.Value;
                        }

                        // Indices are lowered by one for NPOI. Only rows and cells that already
                        // exist are updated, and none are created.
                        var rowTmp = sheet.GetRow(cell.RowIndex - 1);
                        if (rowTmp != null)
                        {
                            var cellTmp = rowTmp.GetCell(cell.ColumnIndex - 1);
                            if (cellTmp != null)
                            {
                                cellTmp.SetCellValue(cell.Value);
                            }
                        }
                    }
                }
                // The input stream is closed before the same file is recreated for writing.
                file.Close();

                // The configuration is saved before the workbook. If writing the workbook then
                // fails, the configuration has already been updated.
                SerializationUnit.Serializer(templateFilePath, rt);

                FileStream fileWrite = new FileStream(newTemplateFilePath, FileMode.Create);
                workbook.Write(fileWrite);
                fileWrite.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Does the same work as the two-argument ReplaceVaraiblePath, but reads and writes the
        /// configuration through ReportTemplateSerializer and passes the edited model list back
        /// when saving.
        /// </summary>
        public static void ReplaceHistStorgePath(string templateFilePath, Dictionary<string, List<CellInfo>> cells)
        {
            if (!File.Exists(templateFilePath))
            {
                return;
            }
            try
            {
                var fileName = Path.GetFileNameWithoutExtension(templateFilePath);
                var newTemplateFilePath = System.IO.Path.Combine(Path.GetDirectoryName(templateFilePath), fileName + ConstStatic.Xls);
                var rt = ReportTemplateSerializer.DeserializeReportTemplateConfig(templateFilePath);
                List<ModelObject> modelObjects = rt.SheetModelObjects;

                FileStream file = new FileStream(newTemplateFilePath, FileMode.Open, FileAccess.Read);
                var workbook = WorkbookFactory.Create(file);
                foreach (var strKey in cells.Keys)
                {
                    var strName = strKey;
                    var model = modelObjects.Find(w => w.SheetName == strName);
                    var sheet = workbook.GetSheet(strKey);

                    foreach(var cell in cells[strKey])
                    {
                        var cell_1 = model.Cells.Find(w => w.RowIndex == cell.RowIndex && w.ColumnIndex == cell.ColumnIndex);
                        if (cell_1 != null)
                        {
                            cell_1.Value = cell.Value;
                        }

                        var rowTmp = sheet.GetRow(cell.RowIndex - 1);
                        if (rowTmp != null)
                        {
                            var cellTmp = rowTmp.GetCell(cell.ColumnIndex - 1);
                            if (cellTmp != null)
                            {
                                cellTmp.SetCellValue(cell.Value);
                            }
                        }
                    }
                }
                file.Close();

                // The configuration is saved first and the workbook file second, just as in
                // ReplaceVaraiblePath.
                ReportTemplateSerializer.SerializeReportTemplateConfig(templateFilePath, rt, modelObjects);

                FileStream fileWrite = new FileStream(newTemplateFilePath, FileMode.Create);
                workbook.Write(fileWrite);
                fileWrite.Close();
            }
            catch
            {

            }
        }

        /// <summary>
        /// 替换Excel报表文件的Oee数据
        /// </summary>
        /// <param name="oees"></param>
        public static void ReplaceOeeModel(string templateFilePath, Dictionary<string, OeeReportModel> oees)
        {
            // Copies OEE figures into the sheet models of the serialized template. Only the
            // configuration is rewritten, not the workbook file, and every failure is swallowed.
            if (!File.Exists(templateFilePath))
            {
                return;
            }

            try
            {
                var directory = Path.GetDirectoryName(templateFilePath);
                var rt = SerializationUnit.Deserialize(templateFilePath, typeof(ReportTemplate)) as ReportTemplate;
                List<ModelObject> modelObjects = rt.SheetModelObjects;

                foreach (var oee in oees)
                {
                    var strName = oee.Key;
                    // Type holds bit flags, so a sheet counts as an OEE report whenever the
                    // OeeReport bit is set, whatever other bits are also set.
                    var model = modelObjects.Find(w => w.SheetName == strName);
                    //判断是否是Report
                    if ((model.Type & (int)DiaViewSheetType.OeeReport) == (int)DiaViewSheetType.OeeReport)
                    {
                        var report = model.ReportWizardModel as OeeReportModel;
                        report.TotalPlanWorkTime = oee.Value.TotalPlanWorkTime;
                        // The loops run over the lengths of the stored lists and read the incoming
                        // lists at the same positions. An incoming list that is shorter throws,
                        // and the catch then skips saving. Null incoming entries leave the stored
                        // plan times unchanged.
                        for (int i = 0; i < report.PlanList.Count; i++)
                        {
                            if (oee.Value.PlanList[i] != null)
                            {
                                report.PlanList[i].PlanTime = oee.Value.PlanList[i].PlanTime;
                            }
                        }

                        for (int i = 0; i < report.UnPlanList.Count; i++)
                        {
                            if (oee.Value.UnPlanList[i] != null)
                            {
                                report.UnPlanList[i].PlanTime = oee.Value.UnPlanList[i].PlanTime;
                            }
                        }

                        report.ProuctionCycle = oee.Value.ProuctionCycle;
                        report.QuantityOfQualifiedProduct = oee.Value.QuantityOfQualifiedProduct;
                        report.QuantityOfNonconformingProducts = oee.Value.QuantityOfNonconformingProducts;

                        report.TimeVibrationRateName = oee.Value.TimeVibrationRateName;
                        report.PerformanceVibrationRateName = oee.Value.PerformanceVibrationRateName;
                        report.YieldRateName = oee.Value.YieldRateName;
                        report.OeeName = oee.Value.OeeName;
                    }
                }

                // The configuration is written only after every dictionary entry has been applied.
                SerializationUnit.Serializer(templateFilePath, rt);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// 获取EXCEL 变量使用
        /// </summary>
        /// <param name="templateFilePath"></param>
        /// <param name="variablePath"></param>
        /// <returns></returns>
        public static Dictionary<string, List<CellInfo>> OpenTemplateForVariable(string templateFilePath, string variablePath)
        {
            // Returns null when the template file is missing. Otherwise it returns a dictionary
            // with one entry per sheet model, holding the cells whose bound object field matches
            // variablePath. Sheets with no match get an empty list.
            if (!File.Exists(templateFilePath))
            {
                return null;
            }

            Dictionary<string, List<CellInfo>> cells = new Dictionary<string, List<CellInfo>>();
            try
            {
                var rt = ReportTemplateSerializer.DeserializeReportTemplateConfig(templateFilePath);
                List<ModelObject> modelObjects = rt.SheetModelObjects;
                if (modelObjects != null)
                {
                    foreach (var o in modelObjects)
                    {
                        List<CellInfo> cellInfos = new List<CellInfo>();
                        foreach (var cell in o.Cells)
                        {
                            // The first character of the cell value is dropped before the value
                            // goes to GetObjectField, and the result is compared with variablePath
                            // without regard to case. A sheet name that appears twice makes Add
                            // throw, and the catch then returns the entries gathered up to that
                            // point.
                            if (!string.IsNullOrEmpty(cell.Value) && RTVFunctionEngine.GetInstance().GetObjectField(cell.Value.Substring(1)).Equals(variablePath, StringComparison.OrdinalIgnoreCase))
                            {
                                cellInfos.Add(cell);
                            } 
                        }

                        cells.Add(o.SheetName, cellInfos);
                    }
                }
            }
            catch {

                
            }

            return cells;
        }

        /// <summary>
        /// 获取EXCEL 变量
        /// </summary>
        /// <param name="templateFilePath"></param>
        /// <returns></returns>
        public static List<string> OpenTemplateForVariable(string templateFilePath)
        {
            // Returns null when the template is missing. Otherwise it lists the object field of
            // every non-empty cell across all sheets, in sheet and cell order, keeping duplicates.
            if (!File.Exists(templateFilePath))
            {
                return null;
            }

            List<string> paths = new List<string>();
            try
            {
                var rt = ReportTemplateSerializer.DeserializeReportTemplateConfig(templateFilePath);
                List<ModelObject> modelObjects = rt.SheetModelObjects;
                if (modelObjects != null)
                {
                    foreach (var o in modelObjects)
                    {
                        List<CellInfo> cellInfos = new List<CellInfo>();
                        foreach (var cell in o.Cells)
                        {
                            if (!string.IsNullOrEmpty(cell.Value))
                            {
                                paths.Add(RTVFunctionEngine.GetInstance().GetObjectField(cell.Value.Substring(1)));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return paths;
        }

        /// <summary>
        /// 替换变量
        /// </summary>
        /// <param name="templateFilePath"></param>
        /// <param name="cells"></param>
        /// <param name="oldVariablePath"></param>
        /// <param name="newVariablePath"></param>
        public static void ReplaceVaraiblePath(string templateFilePath, Dictionary<string, List<CellInfo>> cells,
            string oldVariablePath, string newVariablePath)
        {
            // Rewrites variable paths in the serialized template only, leaving the workbook file
            // untouched. A missing file, empty input or an empty old or new path returns without
            // changes.
            if (!File.Exists(templateFilePath))
            {
                return;
            }

            if (cells == null || cells.Count == 0 || string.IsNullOrEmpty(oldVariablePath) || string.IsNullOrEmpty(newVariablePath))
            {
                return;
            }

            try
            {
                var rt = ReportTemplateSerializer.DeserializeReportTemplateConfig(templateFilePath);
                List<ModelObject> modelObjects = rt.SheetModelObjects;
                foreach (var strKey in cells.Keys)
                {
                    var strName = strKey;
                    var model = modelObjects.Find(w => w.SheetName == strName);
                    foreach (var cell in cells[strKey])
                    {
                        var cell_1 = model.Cells.Find(w => w.RowIndex == cell.RowIndex && w.ColumnIndex == cell.ColumnIndex);
                        if (cell_1 != null)
                        {
                            // The replacement is an ordinal, case-sensitive substring replacement
                            // of every occurrence, applied to the value in the passed-in cell. The
                            // result is stored in the matching stored cell. For example, "xA.By"
                            // with old path "A.B" and new path "C.D" becomes "xC.Dy".
                            cell_1.Value = cell.Value.Replace(oldVariablePath, newVariablePath);
                        }
                    }
                }

                // The configuration is saved once, after every sheet and cell has been handled. A
                // failure anywhere before this point leaves the file as it was.
                ReportTemplateSerializer.SerializeReportTemplateConfig(templateFilePath, rt, modelObjects);
            }
            catch
            {

            }
        }
    }
}
