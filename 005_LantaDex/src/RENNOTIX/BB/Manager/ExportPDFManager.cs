/*
 * Exports one sheet of the workbook to one or more PDF files, one file per page batch.
 * SaveSheetToPDF asks each fill-data object of the sheet how many pages it needs. For each page it
 * makes a fresh workbook copy by writing the workbook to a temporary .xls and reading it back,
 * lets every fill-data object write that page into the copy, and converts the sheet to PDF. The
 * first file uses the given path; later ones get "-1", "-2" and so on appended to the name. The
 * progress bar advances by 10 at the start and then by equal shares of 80 per page.
 */
extern alias ns2;
using DIAView.Common.Log;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.RENNOTIX.BB.ViewModels;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.PdfCvs;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.XlsIo;
using NPOI.SS.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace LantaDex.RENNOTIX.BB.Manager
{
    /// <summary>
    /// 导出成PDF管理类
    /// </summary>
    class ExportPDFManager
    {
        private int _sheetIndex;

        /// <summary>
        /// Indexed by _sheetIndex to pick the sheet being exported.
        /// </summary>
        private List<XlsIo.Export.ExportSheetModel> _models;
        /// <summary>
        /// Keyed by sheet id, then by template type; the inner values are the objects that write
        /// query data into a workbook.
        /// </summary>
        private Dictionary<string, Dictionary<ReportTemplateType, IFillData>> _fillDatasDic;
        private IWorkbook _workbook;
        private ProgressBarViewModel _progressBarViewModel;

        // Pdf每页最大的行数
        private const int pdfOnePageCount = 50000;
        // ProgressBar的进度百分比
        private const double pdfProgressBarValue = 80;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExportPDFManager"/> class.
        /// </summary>
        /// <param name="sheetIndex">Index of the sheet.</param>
        /// <param name="exportSheetModels">The export sheet models.</param>
        /// <param name="workbook">The workbook.</param>
        /// <param name="fillDataDics">The fill data dics.</param>
        public ExportPDFManager(int sheetIndex, List<XlsIo.Export.ExportSheetModel> exportSheetModels, IWorkbook workbook, Dictionary<string, Dictionary<ReportTemplateType, IFillData>> fillDataDics, ProgressBarViewModel viewModel)
        {
            _sheetIndex = sheetIndex;
            _models = exportSheetModels;
            _fillDatasDic = fillDataDics;
            _workbook = workbook;
            _progressBarViewModel = viewModel;
        }

        /// <summary>
        /// 将某个sheet保存成PDF
        /// </summary>
        /// <param name="pdfPath">The PDF path.</param>
        public void SaveSheetToPDF(string pdfPath)
        {
            Logger.Debug("Export pdf Start");
            var model = _models[_sheetIndex];
            var modelKey = model.Model.SheetId;
            // A sheet id without an entry throws KeyNotFoundException.
            var dataDic = _fillDatasDic[modelKey];

            int rowCount = model.Model.RowCount;
            // 将要转换的页数
            int pageCount = pdfOnePageCount / model.ColumnCount;
            if (pageCount < rowCount)
            {
                pageCount = rowCount;
            }
            List<Int32> maxList = new List<int>();
            foreach (var item in dataDic.Values)
            {
                var page = item.CalculateMaxPages(pageCount);
                maxList.Add(page);
            }
            // With no fill-data objects a single PDF is still produced.
            int maxPage = 1;
            if (maxList.Count > 0)
            {
                maxPage = maxList.Max();
            }

            #region 临时PDF文件和hmir模板文件

            // ProgressBar的中间增长进度
            double progressBarValue = pdfProgressBarValue / maxPage;

            var tmpExcelPath = Path.GetDirectoryName(pdfPath);
            var tmpPdfName = Path.GetFileNameWithoutExtension(pdfPath);
            var tmpPdfType = Path.GetExtension(pdfPath);
            var pdfTmpFile = pdfPath;
            // The temporary workbook goes to the system temp folder under the PDF's base name with
            // the .xls extension.
            var excelTmpFile = Path.Combine(Path.GetTempPath(), tmpPdfName + ConstStatic.Xls);

            #endregion

            _progressBarViewModel.UpdateProgressBarStep(10);
            for (int count = 1; count <= maxPage; count++)
            {
                if (count > 1)
                {
                    // For example, "report.pdf" is followed by "report-1.pdf" and then
                    // "report-2.pdf" in the same folder.
                    var tmpPdfNameCount = tmpPdfName + "-" + (count - 1);
                    pdfTmpFile = Path.Combine(tmpExcelPath, tmpPdfNameCount + tmpPdfType);
                }

                #region 生成中间PDF文件
                // A new copy per page keeps data filled for an earlier page out of later ones.
                var excel = GetExcelCopy(_workbook, excelTmpFile);
                foreach (var datas in dataDic.Values)
                {
                    datas.Workbook = excel;
                    // Each data object fills the 1-based page number count into the copy.
                    datas.FillDataToSheet(count);
                }

                var modelObj = model.Model;
                var sheet = excel.GetSheet(model.SheetName);
                int colCount = model.ColumnCount;
                // -1 means no PDF-specific column count, so the sheet's own column count is used.
                if (modelObj.PdfColumnCount != -1) colCount = modelObj.PdfColumnCount;
                excel.ExportExcelToPdf(sheet,
                                        modelObj.PdfSizeWidth,
                                        modelObj.PdfSizeHeight,
                                        modelObj.PdfSizeMargin,
                                        colCount,
                                        pdfTmpFile,
                                        modelObj.IsShowPdfBorder);

                #endregion
                Logger.Debug("Export pdf:" + pdfTmpFile);
                _progressBarViewModel.UpdateProgressBarStep(progressBarValue);
            }
            Logger.Debug("Export pdf End");
        }

        /// <summary>
        /// 获取Excel的拷贝
        /// </summary>
        /// <param name="workbook">The workbook.</param>
        /// <param name="excelFile">The excel file.</param>
        /// <returns></returns>
        IWorkbook GetExcelCopy(IWorkbook workbook, string excelFile)
        {
            IWorkbook copy;
            try
            {
                FileStream filestream = new FileStream(excelFile, FileMode.Create);
                // Writing out and reading back yields a workbook independent of the one in memory;
                // the file is deleted once read.
                workbook.Write(filestream);//将内存中的workbook写入filestream文件流中来创建一个包含workbook的文件
                filestream.Close();

                using (FileStream file = new FileStream(excelFile, FileMode.Open, FileAccess.Read))
                {
                    copy = WorkbookFactory.Create(file);
                }
                if (File.Exists(excelFile))
                {
                    File.Delete(excelFile);
                }
            }
            catch (Exception ex)
            {
                // Any failure during the copy is logged and null is returned.
                Logger.Error(ex.Message);
                return null;
            }
            // Every fill-data object of every sheet, not only the exported one, is pointed at the
            // new copy.
            foreach (var datas in _fillDatasDic.Values)
            {
                foreach (var data in datas.Values)
                {
                    data.Workbook = copy;
                }
            }
            return copy;

        }


    }
}
