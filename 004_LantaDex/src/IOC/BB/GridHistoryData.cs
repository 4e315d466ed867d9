/*
 * Holds one NPOI workbook and an output path, and lets callers fill, print, export, save or hand
 * back that workbook. An OpenExcelTemplate overload has to run first, because it sets both
 * workBook and _filePath. Filling a sheet from a DataTable, printing by index, PDF export and
 * saving then all work on that same workBook. SetDataFormat only changes date text in sheets
 * filled after it is called. SetSingleCell uses a separate worksheet object that only the
 * DiaViewMainControl constructor creates.
 */
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using LantaDex.IOC.BB.Helper;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.PdfCvs;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.XlsIo;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Data;
using System.IO;
using System.Windows;
using LantaDex.ReportComponent.GridControl;

namespace LantaDex.IOC.BB
{
   /// <summary>
    /// 将SQL表格导出到Excel
   /// </summary>
    public class GridHistoryData
    {      
        /// <summary>
        /// The workbook that every fill, print, export and save method uses. It stays null until an
        /// OpenExcelTemplate overload assigns it.
        /// </summary>
        IWorkbook workBook;
        /// <summary>
        /// Output path. Its extension chooses the copy branch in OpenExcelTemplate(IWorkbook,
        /// string), and SaveWorkbookToXls writes to it.
        /// </summary>
        string _filePath;
        /// <summary>
        /// Only the DiaViewMainControl constructor sets this, and SetSingleCell depends on it.
        /// </summary>
        ReportExcelWorksheet singleSheet;
        /// <summary>
        /// Date format given to each ReportExcelWorksheet that OpenDataTemplateForDataTable builds.
        /// </summary>
        string _dateFormat = "yyyy-MM-dd hh:mm:ss";
               
        public GridHistoryData()
        {
        }

        public GridHistoryData(string fileName)
        {
            _filePath = fileName;
        }
        

        public void SetDataFormat(string format)
        {
            // Sheets already filled keep the format they were filled with.
            _dateFormat = format;       
        }

        public GridHistoryData(DiaViewMainControl control)
        {
            singleSheet = new ReportExcelWorksheet(control);
        }

        public void OpenExcelTemplate(string excelTemplateFile, string fileName = "")
        {
            _filePath = fileName;
            // If the template file is missing, workBook keeps its earlier value (null on a new
            // instance), and that value is what gets passed on below.
            if (File.Exists(excelTemplateFile))
            {
                using (FileStream fs = new FileStream(excelTemplateFile, FileMode.Open, FileAccess.Read))
                {
                    workBook = WorkbookFactory.Create(fs);
                }
            }
            // Copies the template through the IWorkbook overload, so the result matches the output
            // file's extension.
            OpenExcelTemplate(workBook, _filePath);
        }

        public void OpenExcelTemplate(DiaViewMainControl contrl, string fileName = "")
        {
            _filePath = fileName;
            // Takes the control's workbook directly, without the conversion or round trip the
            // IWorkbook overload performs.
            workBook = contrl.Workbook;
        }

        /// <summary>
        /// 获取工作簿
        /// </summary>
        /// <param name="workbook"></param>
        public void OpenExcelTemplate(IWorkbook workbook, string filePath = "")
        {
            Logger.Debug("Get IWorkbook Copy Start");
            _filePath = filePath;
            //判定生成的文件格式，将IWorksbook复制给当前工作簿
            if (_filePath.ToLower().EndsWith(ConstStatic.Xlsx))
            {              
                // For an output path ending in ConstStatic.Xlsx, the source workbook is converted
                // to the Excel 2007 format instead of being copied through a file.
                workBook = CommandHelper.ConvertXlsToXlsx(workbook, ExcelVersion.Excel2007);
            }
            else
            {
                // Any other extension round-trips through a temporary file: write the workbook,
                // read it back with WorkbookFactory, then delete the file. workBook ends up as the
                // object read back from that file.
                string tempPath1 = Path.Combine(Path.GetDirectoryName(filePath), filePath + ConstStatic.Xls);
                try
                {
                    var fileStream = new FileStream(tempPath1, FileMode.Create);
                    workbook.Write(fileStream);
                    fileStream.Close();
                }
                catch (Exception ex)
                {
                    // Write errors are only shown in a message box and are not rethrown, so the
                    // read below still runs.
                    MessageBox.Show(ex.Message);
                }
                using (FileStream fs = new FileStream(tempPath1, FileMode.Open, FileAccess.Read))
                {
                    workBook = WorkbookFactory.Create(fs);
                }
                if (File.Exists(tempPath1))
                {
                    File.Delete(tempPath1);
                }
            }
            Logger.Debug("Get IWorkbook Copy End");
        }

        /// <summary>
        /// 打开DT模板
        /// </summary>
        /// <param name="sheetIndex"></param>
        /// <param name="dt"></param>
        /// <param name="mode"></param>
        public void OpenDataTemplateForDataTable(int sheetIndex, DataTable dt, ModelObject mode)
        {
            // With no model object there is no sheet name to look up, so nothing is filled.
            if (mode == null)
            {
                return;
            }
            var reportWorksheet = new ReportExcelWorksheet() { DateFormat = this._dateFormat };
            // The target sheet is looked up by mode.SheetName, and the table rows are written into
            // it using the current _dateFormat.
            reportWorksheet.ConvertToSheet(workBook, workBook.GetSheet(mode.SheetName), mode, dt, true);
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="worksheetIndex"></param>
        public void Print(int worksheetIndex)
        {
            ShreadSheetMainFuncs funcs = new ShreadSheetMainFuncs();
            // Prints the stored workBook's sheet at worksheetIndex.
            funcs.DirectPrintReport(workBook, worksheetIndex);
        }



        /// <summary>
        /// 保存网格到Pdf
        /// </summary>
        /// <param name="pdfPath">保存路径</param>
        /// <param name="sheetIndex">工作簿数index</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="margin">页边距</param>
        /// <param name="columnCount">指定列数，跨页导出（某些页内容为空而自动排除）</param>
        public void ExportPdf(string pdfPath, int sheetIndex,System.Drawing.SizeF pageSize , float margin, int columnCount)
        {
            // Page width and height are passed in whatever units pageSize uses, together with the
            // margin and the column count for splitting across pages.
            SheetPdfExportExtension.GridCellToPdf(workBook, workBook.GetSheetAt(sheetIndex), pageSize.Width, pageSize.Height, margin, columnCount, pdfPath);
        }

        /// <summary>
        /// 保存网格到Pdf
        /// </summary>
        /// <param name="pdfPath">保存路径</param>
        /// <param name="sheetIndex">工作簿数index</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="margin">页边距</param>
        /// <param name="columnCount">指定列数，跨页导出（某些页内容为空而自动排除）</param>
        public void ExportExcelToPdf(string pdfPath, int sheetIndex, System.Drawing.SizeF pageSize, float margin, int columnCount)
        {
            // Same arguments as ExportPdf, but sent to the Excel-to-PDF exporter with its last
            // flag false.
            SheetPdfExportExtension.ExportExcelToPdf(workBook, workBook.GetSheetAt(sheetIndex), pageSize.Width, pageSize.Height, margin, columnCount, pdfPath, false);
        }

        /// <summary>
        /// 保存
        /// </summary>
        public void SaveWorkbookToXls()
        {
            // FileMode.Create overwrites any existing file at _filePath, whatever its extension.
            FileStream stream = new FileStream(_filePath, FileMode.Create);
            //添加MD5校验码
            ImportExportExcelNew.AddMD5Code(workBook);
            // The MD5 code is added to workBook before writing, so it is part of the saved file.
            workBook.Write(stream);
            stream.Close();
        }

        /// <summary>
        /// 设置单格
        /// </summary>
        /// <param name="sheetIndex"></param>
        /// <param name="info"></param>
        /// <param name="value"></param>
        public void SetSingleCell(int sheetIndex, CellInfo info, string value)
        {
            // Relies on singleSheet, which only exists when the DiaViewMainControl constructor was
            // used.
            singleSheet.SetSingleCell(sheetIndex, info, value);
        }

        /// <summary>
        /// 将网格模型(IWorkbook)复制给视图
        /// </summary>
        /// <param name="view"></param>
        public void SetViewWorkbook(DiaViewMainControl view)
        {
            // Gives the view the same workbook object this instance keeps using.
            view.Workbook = workBook;
        }
        
        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="view"></param>
        /// <param name="worksheetIndex"></param>
        public void Print(DiaViewMainControl view, int worksheetIndex)
        {
            ShreadSheetMainFuncs funcs = new ShreadSheetMainFuncs();
            // Unlike Print(int), this prints the view's workbook, not the stored one.
            funcs.DirectPrintReport(view.Workbook, worksheetIndex);
        }
    }
}
