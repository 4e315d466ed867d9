/*
 * Exports a list of objects to a single sheet whose columns are defined by DataFormatter entries,
 * each supplying a header name and, through DgSetValue, the value for one item. The workbook is
 * HSSF for Xls and XSSF otherwise, and one call fills the sheet, then picks the output by the file
 * name: an Excel save for the Excel endings, otherwise a PDF render of the sheet at _sheetIndex
 * using the _pageSize and _pdfMargin fields. The workbook lives as long as the instance, so each
 * further call adds another sheet.
 */
using DIAView.Common.Helpers;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.PdfCvs;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using LantaDex.IOC.BB.CellDataFormat;
using IWorkbook = NPOI.SS.UserModel.IWorkbook;

namespace LantaDex.ReportComponent.XlsIo
{
    class ExportExcelCommon<TSource>
    {
        private IWorkbook Workbook;
        private CellStyleInstancecs cellStyleInstance = null;
        private ExcelVersion _version;
        /// <summary>
        /// Stays 0 within this class, so the PDF path renders the workbook's first sheet, which on
        /// a reused instance is the first call's sheet, not the new one.
        /// </summary>
        private int _sheetIndex;
        private float _pdfMargin = 50f;
        /// <summary>
        /// Must name a public static field of PdfPageSize, read by reflection on the PDF path; any
        /// other name makes that lookup throw to the caller.
        /// </summary>
        private string _pageSize = "A4";

        public ExportExcelCommon(ExcelVersion version)
        {
            if (version == ExcelVersion.Xls)
            {
                Workbook = new HSSFWorkbook();
            }
            else
            {
                Workbook = new XSSFWorkbook();
            }
            _version = version;
            cellStyleInstance = new CellStyleInstancecs(Workbook);
        }

        /// <summary>
        /// Each item in ds becomes one row and each format entry one column, in list order;
        /// dataFormat's date format, time format and show-date flag shape DateTime cells.
        /// </summary>
        public void ExportToXls(IList<TSource> ds, IList<DataFormatter<TSource>> format, string fileName, DateTimeFormatModel dataFormat)
        {
            // Failures, such as a target file open elsewhere, reach the caller.
            try
            {
                if (ds == null || ds.Count == 0 || string.IsNullOrEmpty(fileName))
                {
                    return;
                }
                if (Workbook == null || cellStyleInstance == null)
                {
                    return;
                }

                // For Xls only, items past the first 65534 are dropped, so with the header the
                // sheet has at most 65535 rows; 70000 items give 65534 data rows, and Xlsx keeps
                // all.
                if (ds.Count > 65534 && _version == ExcelVersion.Xls)
                {
                    ds = ds.Take(65534).ToList();
                }

                // The sheet takes the file name without its extension, made safe as a sheet name.
                ISheet sheet = Workbook.CreateSheet(WorkbookUtil.CreateSafeSheetName(Path.GetFileNameWithoutExtension(fileName)));
                IRow headRow = sheet.CreateRow(0);
                int columnIndex = 0;

                //设置表头
                foreach (var column in format)
                {
                    ICell cell = headRow.CreateCell(columnIndex);
                    sheet.AutoSizeColumn(columnIndex);
                    //表头样式
                    var cellStyle = new CellStyleClone();
                    cellStyle.Alignment = HorizontalAlignment.Center;
                    cellStyle.VerticalAlignment = VerticalAlignment.Center;
                    cellStyle.BorderBottom = BorderStyle.Thin;
                    cellStyle.BorderLeft = BorderStyle.Thin;
                    cellStyle.BorderRight = BorderStyle.Thin;
                    cellStyle.BorderTop = BorderStyle.Thin;
                    cellStyle.FillForegroundColor = NPOI.SS.UserModel.IndexedColors.White.Index;
                    cellStyle.FillPattern = FillPattern.SolidForeground;
                    cellStyle.FillBackgroundColor = NPOI.SS.UserModel.IndexedColors.White.Index;
                    var newcellStyle = cellStyleInstance.CreateCellStyle(cellStyle);
                    var font1 = Workbook.CreateFont();
                    font1.IsBold = true;
                    newcellStyle.SetFont(font1);
                    cell.SetCellValue(column.ColumnName);
                    cell.CellStyle = newcellStyle;
                    columnIndex++;
                }

                int rowIndex = 1;
                //创建时间格式
                ICellStyle style1 = Workbook.CreateCellStyle();
                style1.Alignment = HorizontalAlignment.Left;
                style1.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                style1.BorderBottom = BorderStyle.Thin;
                style1.BorderLeft = BorderStyle.Thin;
                style1.BorderRight = BorderStyle.Thin;
                style1.BorderTop = BorderStyle.Thin;

                ICellStyle style2 = Workbook.CreateCellStyle();
                style2.BorderBottom = BorderStyle.Thin;
                style2.BorderLeft = BorderStyle.Thin;
                style2.BorderRight = BorderStyle.Thin;
                style2.BorderTop = BorderStyle.Thin;

                foreach (TSource so in ds)
                {
                    IRow dataRow = sheet.CreateRow(rowIndex);
                    int i = 0;
                    foreach (var column in format)
                    {
                        ICell cell = dataRow.CreateCell(i);
                        object cellValue = column.DgSetValue(so);
                        // A null or DBNull value leaves the cell without a value, only the
                        // bordered style; no "--" is written here.
                        if (cellValue == null || DBNull.Value == cellValue)
                        {
                            cell.CellStyle = style2;
                        }
                        else if (cellValue is double)
                        {
                            cell.SetCellValue((double)cellValue);
                            cell.CellStyle = style2;
                        }
                        else if (cellValue is DateTime)
                        {
                            DateTime aTime = (DateTime)cellValue;
                            // 1 January 1753, at any time of day, leaves the cell empty, as in the
                            // plain DataTable writer.
                            if (aTime.Year == 1753 && aTime.Month == 1 && aTime.Day == 1)
                            {
                                cell.CellStyle = style2;
                            }
                            else
                            {
                                cell.SetCellValue(aTime.ToDateTimeString(dataFormat.DateFormat, dataFormat.TimeFormat,dataFormat.IsShowDate));
                                cell.CellStyle = style1;
                            }
                        }
                        else
                        {
                            cell.SetCellValue(cellValue.ToString());
                            cell.CellStyle = style2;
                        }
                        i++;
                    }
                    rowIndex++;
                }

                // An existing target is deleted first; a locked file throws here and reaches the
                // caller.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                // The name is lower-cased before the comparison with ConstStatic.Xls and
                // ConstStatic.Xlsx; a name with any other ending takes the PDF branch.
                if (fileName.ToLower().EndsWith(ConstStatic.Xls) ||
                    fileName.ToLower().EndsWith(ConstStatic.Xlsx))
                {
                    using (FileStream stream = new FileStream(fileName, FileMode.Create))
                    {
                        ImportExportExcelNew.AddMD5Code(Workbook);
                        Workbook.Write(stream);
                        stream.Close();
                    }
                }
                else
                {
                    // The PDF render gets the page width and height from _pageSize, the margin
                    // from _pdfMargin (50 unless changed) and format.Count as the column count.
                    var pageHeight = (SizeF)typeof(PdfPageSize).GetField(_pageSize).GetValue(null);
                    Workbook.GridCellToPdf(Workbook.GetSheetAt(_sheetIndex), pageHeight.Width, pageHeight.Height, _pdfMargin,
                        format.Count, fileName);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
