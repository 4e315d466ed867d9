/*
 * Exports a report workbook to an Excel file or to PDF, and can also print it.
 * SetFillDataInstances builds one group of fillers per sheet, keyed by sheet id, and keeps a
 * matching export model for each sheet. SetExcelTemplateCopy then makes the working workbook copy,
 * gives it to every filler that already exists and places the sheet images. Because of that,
 * SetFillDataInstances has to come first. ExportReport does the slow work on a background task: it
 * sets the date format, then either fills and saves an .xls/.xlsx file (optionally stamped with
 * MD5) or hands off to ExportPDFManager. At the end it drops the workbook and both dictionaries,
 * so every export needs both setup calls again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Threading.Tasks;
using LantaDex.HMI.Core.Common;
using LantaDex.RENNOTIX.BB.XlsIo;
using LantaDex.RENNOTIX.BB.XlsIo.Export;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.ExcelFormat;
using LantaDex.ReportComponent.ViewModel;
using LantaDex.IOC.BB.Helper;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.IOC.BB.XlsIo.Export;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.ExcelExtension;
using LantaDex.ReportComponent.SerializeTemplate;
using System.Windows.Threading;
using System.IO;
using NPOI.SS.UserModel;

using Logger = DIAView.Common.Log.Logger;
using LantaDex.RENNOTIX.BB.Views;
using LantaDex.RENNOTIX.BB.ViewModels;

using WpfImage = System.Windows.Media.Imaging.BitmapImage;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.Streaming;
using System.Windows.Media.Imaging;

namespace LantaDex.RENNOTIX.BB.Manager
{
    /// <summary>
    /// Holds per-export state: one working workbook and the fillers and export models built for it,
    /// shared by the setup calls, the background export and Print.
    /// </summary>
    class ExportDataManager
    {
        /// <summary>
        /// The copy that fillers write into and that gets saved or printed; ExportReport sets it to
        /// null when it finishes.
        /// </summary>
        private IWorkbook _workbook;
        private string _filePath;
        private Dispatcher _dispatcher;
        private ProgressBarViewModel _progressBarViewModel;
        /// <summary>
        /// Outer key is the sheet id; the inner map holds at most one filler per ReportTemplateType
        /// flag set on that sheet's Type.
        /// </summary>
        private Dictionary<string, Dictionary<ReportTemplateType, IFillData>> _fillDatasDic = new Dictionary<string, Dictionary<ReportTemplateType, IFillData>>();
        private List<SheetModel> _sheetModels = new List<SheetModel>();
        /// <summary>
        /// Built in the same call as _fillDatasDic, and FillDataToWorkbook looks sheets up here by
        /// _fillDatasDic's keys, so the two must stay in step.
        /// </summary>
        private Dictionary<string, ExportSheetModel> _exportSheetModelsDic = new Dictionary<string, ExportSheetModel>();

        public ExportDataManager(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// When true, SaveWorkbookToXls runs AddMD5 on the workbook before writing it.
        /// </summary>
        public bool IsAddMD5 { get; set; }

        /// <summary>
        /// For .xlsx targets it wraps the template via ExportUtil.GetSXSSFWorkbook. For anything
        /// else it writes the template to a temp file and loads it back, which yields a separate
        /// .xls workbook. A failure there is only logged, and _workbook keeps whatever value it had
        /// before.
        /// </summary>
        public void SetExcelTemplateCopy(IWorkbook workbook, string filePath)
        {
            Logger.Debug("Get IWorkbook Copy Start");
            _filePath = filePath;
            // ToLower makes the extension test case-insensitive, so "REPORT.XLSX" takes the
            // streaming branch.
            if (_filePath.ToLower().EndsWith(ConstStatic.Xlsx))
            {
                _workbook = ExportUtil.GetSXSSFWorkbook(workbook);
            }
            else
            {
                var xlsName = Path.GetFileNameWithoutExtension(filePath);
                // The temp name is the target's file name without extension plus ConstStatic.Xls,
                // placed in the user temp folder; exporting "Daily.xls" and "Daily.pdf" at the
                // same moment would share it.
                string tempFile = Path.Combine(System.IO.Path.GetTempPath(), xlsName + ConstStatic.Xls);
                Logger.Debug(tempFile);
                try
                {
                    // This stream is closed before the file is reopened for reading, so the whole
                    // workbook is on disk when WorkbookFactory loads it.
                    FileStream fileStream = new FileStream(tempFile, FileMode.Create);
                    workbook.Write(fileStream);
                    fileStream.Close();
                    using (var stream = new FileStream(tempFile, FileMode.Open, FileAccess.Read))
                    {
                        _workbook = WorkbookFactory.Create(stream);
                    }

                    // The temp file is deleted once the copy has been loaded from it.
                    if (File.Exists(tempFile))
                    {
                        File.Delete(tempFile);
                    }

                    // The cast requires the loaded copy to be an HSSFWorkbook; any other type
                    // throws and ends up in the catch below, after _workbook has already been
                    // replaced.
                    if (((HSSFWorkbook)_workbook).SummaryInformation != null)
                        ((HSSFWorkbook)_workbook).SummaryInformation.Comments = string.Empty;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }

            }
            // Only fillers created by an earlier SetFillDataInstances receive the new workbook;
            // fillers created later keep none.
            foreach (var dicItem in _fillDatasDic.Values)
            {
                foreach (var item in dicItem.Values)
                {
                    item.Workbook = _workbook;
                }
            }

            //set images to _workbook
            ImageExport.SetImages(_sheetModels, _workbook, BitmapImageToByteArray);

            Logger.Debug("Get IWorkbook Copy End");
        }

        /// <summary>
        /// Each sheet's Type is an int bit mask. A duplicate SheetId in sheetModels makes
        /// Dictionary.Add throw in CloneFromSheetModels, before any state here changes.
        /// </summary>
        public void SetFillDataInstances(List<SheetModel> sheetModels)
        {
            this._fillDatasDic.Clear();

            var exportDic = this.CloneFromSheetModels(sheetModels);
            foreach (var item in exportDic.Values)
            {
                var dic = new Dictionary<ReportTemplateType, IFillData>();
                int types = item.Model.Type;
                // History, OEE and ReportSetup are exclusive: only the first matching flag, in that
                // order, gets a filler. SubSheet, Sql, EXTERNALDATA and ExternalChart are each added on
                // top independently.
                if ((types & (int)ReportTemplateType.History) == (int)ReportTemplateType.History)
                {
                    dic.Add(ReportTemplateType.History, new FillHistoryData(item));
                }
                else if ((types & (int)ReportTemplateType.OEE) == (int)ReportTemplateType.OEE)
                {
                    dic.Add(ReportTemplateType.OEE, new FillOeeData(item));
                }
                else if ((types & (int)ReportTemplateType.ReportSetup) == (int)ReportTemplateType.ReportSetup)
                {
                    dic.Add(ReportTemplateType.ReportSetup, new FillReportWizardData(item));
                }

                if ((types & (int)ReportTemplateType.SubSheet) == (int)ReportTemplateType.SubSheet)
                {
                    dic.Add(ReportTemplateType.SubSheet, new FillSubData(item));
                }

                if ((types & (int)ReportTemplateType.Sql) == (int)ReportTemplateType.Sql)
                {
                    dic.Add(ReportTemplateType.Sql, new FillSqlData(item));
                }

                if ((types & (int)ReportTemplateType.EXTERNALDATA) == (int)ReportTemplateType.EXTERNALDATA)
                {
                    dic.Add(ReportTemplateType.EXTERNALDATA, new FillExternalData(item));
                }

                if ((types & (int)ReportTemplateType.ExternalChart) == (int)ReportTemplateType.ExternalChart)
                {
                    dic.Add(ReportTemplateType.ExternalChart, new FillExternalDataSet(item));
                }

                // A sheet whose flags match nothing still gets an empty entry, so
                // FillDataToWorkbook visits it and applies an empty formatter list.
                this._fillDatasDic.Add(item.Model.SheetId, dic);
            }
            // Kept so that SetExcelTemplateCopy can place these sheets' images into the new
            // workbook.
            this._sheetModels = sheetModels;
            this._exportSheetModelsDic = exportDic;
        }

        /// <summary>
        /// Sets the date format on every filler that exists at the moment of the call, so it must
        /// follow SetFillDataInstances.
        /// </summary>
        public void SetDateFormat(string dateFormat)
        {
            foreach (var fillDataDic in this._fillDatasDic.Values)
            {
                foreach (var item in fillDataDic.Values)
                {
                    item.DateFormat = dateFormat;
                }
            }
        }

        /// <summary>
        /// For each sheet, it gathers the formatters from all of its fillers, then applies them in
        /// one pass to the NPOI sheet with the same name through SheetAdapter. OEE sheets that have
        /// stored data then also get a chart.
        /// </summary>
        public void FillDataToWorkbook()
        {
            foreach (var sheetKey in this._fillDatasDic)
            {
                var tableFormatters = new List<ComplexFormatter<DataRow>>();
                foreach (var item in sheetKey.Value.Values)
                {
                    tableFormatters.AddRange(item.FillDataToSheet());
                }
                var exportSheetModel = this._exportSheetModelsDic[sheetKey.Key];
                var tfc = new TableFormatterCollection<DataRow>(tableFormatters);

                var npoiSheet = _workbook.GetSheet(exportSheetModel.SheetName);
                var adapter = new SheetAdapter(npoiSheet);
                tfc.Format(adapter);

                if ((exportSheetModel.Model.Type & (int)ReportTemplateType.OEE) == (int)ReportTemplateType.OEE)
                {
                    if (exportSheetModel.DtStorage != null)
                    {
                        // The chart is sized from the data row count; for example, a DtStorage
                        // with 24 rows passes maxRow 24.
                        var maxRow = exportSheetModel.DtStorage.Rows.Count;
                        OeeExcelChartHelper.GenerateOeeChart(npoiSheet, exportSheetModel.Model, maxRow);
                    }
                }
            }
        }

        /// <summary>
        /// Prints from the current _workbook; once ExportReport has run, that field is null until
        /// SetExcelTemplateCopy is called again.
        /// </summary>
        public void Print(int sheetIndex)
        {
            new ShreadSheetMainFuncs().DirectPrintReport(this._workbook, sheetIndex);
        }

        /// <summary>
        /// The progress window is created on the calling thread before Task.Run. The bar then moves
        /// 10, 25, 50, then 55 and 90 inside AddMD5, and 100 after saving. Any extension other than
        /// .xls, .xlsx or .pdf does nothing, but it still gets the cleanup.
        /// </summary>
        public Task ExportReport(string dateFormat, string filePath, int sheetIndex)
        {
            var win = CreateProgressBar();
            _progressBarViewModel.UpdateProgressBarNum(10);

            Logger.Debug("Export Start");

            var t = Task.Run(() =>
            {
                try
                {
                    Logger.Debug("End  SetExcelTemplateCopy");
                    this.SetDateFormat(dateFormat);

                    // Only the branch is picked from filePath here; SaveWorkbookToXls writes to
                    // the _filePath given to SetExcelTemplateCopy.
                    if (filePath.ToLower().EndsWith(ConstStatic.Xls)
                        || filePath.ToLower().EndsWith(ConstStatic.Xlsx))
                    {
                        _progressBarViewModel.UpdateProgressBarNum(25);
                        this.FillDataToWorkbook();
                        _progressBarViewModel.UpdateProgressBarNum(50);
                        Logger.Debug("End  FillDataToWorkbook");

                        this.SaveWorkbookToXls(this._workbook);                    
                    }
                    else if (filePath.ToLower().EndsWith(ConstStatic.Pdf))
                    {
                        // The PDF branch does not call FillDataToWorkbook here; it passes the
                        // fillers and export models to ExportPDFManager.
                        ExportPDFManager expPDFManager = new ExportPDFManager(sheetIndex, this._exportSheetModelsDic.Values.ToList(), this._workbook, this._fillDatasDic,_progressBarViewModel);
                        expPDFManager.SaveSheetToPDF(filePath);
                    }

                    Logger.Debug("Export End");
                }
                finally
                {
                
                    // Runs even when the export throws; the exception still reaches the returned
                    // task, because there is no catch.
                    _workbook = null;
                    this._fillDatasDic.Clear();
                    this._exportSheetModelsDic.Clear();

                    // The window belongs to the UI thread, so it is closed through the dispatcher;
                    // with no dispatcher it stays open.
                    if (_dispatcher != null)
                        _dispatcher.Invoke(new Action(() =>
                        {
                            win.Close();
                        }));
                }
            });

            return t;
        }

        /// <summary>
        /// Returns true for more than one sheet or for a single OEE sheet. Otherwise it finds the
        /// largest table's cell count, with rows capped at 65535 and columns at 128, and compares
        /// it to 65535*15 = 983025. For example, 10000 rows by 100 columns gives 1,000,000, so
        /// true; 70000 rows by 10 columns is capped to 655350, so false. An empty list gives false.
        /// </summary>
        public bool IsUsingXlsx(List<SheetModel> sheetModels)
        {
            if (sheetModels.Count > 1)
            {
                return true;
            }
            if (sheetModels.Count == 1)
            {
                var sheetModel = sheetModels[0];
                // Any set OEE bit is enough here, unlike the full-mask tests used elsewhere.
                if ((sheetModel.ModelObject.Type & (int)ReportTemplateType.OEE) > 0)
                {
                    return true;
                }
                List<DataTable> dts = new List<DataTable>();
                dts.Add(sheetModel.DtStorage);
                dts.Add(sheetModel.ExternalData.DtStorage);
                foreach (DataTable dt in sheetModel.DsStorage.Tables)
                {
                    dts.Add(dt);
                }

                foreach (DataTable dt in sheetModel.SubDsStorage.Tables)
                {
                    dts.Add(dt);
                }
                var num = dts.Max(x => (x.Rows.Count > 65535 ? 65535 : x.Rows.Count) * (x.Columns.Count > 128 ? 128 : x.Columns.Count));
                if (num > 65535 * 15)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// When IsAddMD5 is set, the workbook that AddMD5 returns is the one written, and a
        /// streaming workbook is disposed after the write. Errors are only logged, and the bar then
        /// never reaches 100.
        /// </summary>
        private void SaveWorkbookToXls(IWorkbook workbook)
        {
            try
            {
                // FileMode.Create truncates an existing file at the target path.
                using (FileStream fs = new FileStream(this._filePath, FileMode.Create))
                {
                    if (IsAddMD5)
                    {
                        workbook = AddMD5(_filePath, workbook);
                        Logger.Debug("End AddMD5Code");
                    }
                    workbook.Write(fs);
                    fs.Close();
                }
                if (workbook is SXSSFWorkbook)
                    (workbook as SXSSFWorkbook).Dispose();

                _progressBarViewModel.UpdateProgressBarNum(100);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        /// <summary>
        /// Used by ImageExport to turn images into bytes. The read runs through the dispatcher
        /// because the BitmapImage belongs to the UI thread. Returns null when there is no
        /// StreamSource, when the stream is empty, or when reading fails.
        /// </summary>
        private byte[] BitmapImageToByteArray(BitmapImage bmp)
        {
            Byte[] byteArray = null;

            _dispatcher.Invoke(new Action(() =>
            {
                try
                {
                    Stream file = bmp.StreamSource;
                    if (file != null && file.Length > 0)
                    {
                        // The stream may already have been read to its end, so it is rewound
                        // before ReadBytes takes Length bytes.
                        file.Position = 0;
                        BinaryReader br = new BinaryReader(file);
                        byteArray = br.ReadBytes((Int32)file.Length);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.Message);
                }
            }));

            return byteArray;
        }

        /// <summary>
        /// Keys each ExportSheetModel by ModelObject.SheetId; a repeated id throws
        /// ArgumentException.
        /// </summary>
        private Dictionary<string, ExportSheetModel> CloneFromSheetModels(List<SheetModel> sheetModels)
        {
            Dictionary<string, ExportSheetModel> dic = new Dictionary<string, ExportSheetModel>();
            foreach (var item in sheetModels)
            {
                ExportSheetModel oExportSheetModel = new ExportSheetModel(item);
                dic.Add(item.ModelObject.SheetId, oExportSheetModel);
            }
            return dic;
        }

        /// <summary>
        /// Stores the view model in _progressBarViewModel, which every later progress update uses,
        /// and shows the window without blocking.
        /// </summary>
        private HmiClientProgressBar CreateProgressBar()
        {
            var vm = new ProgressBarViewModel(this._dispatcher);
            var win = new HmiClientProgressBar(vm);
            this._progressBarViewModel = vm;
            win.Show();

            return win;
        }

        /// <summary>
        /// For .xlsx, it writes the workbook to a temp file named like the target and reloads it,
        /// so AddMD5Code works on a workbook loaded from file rather than on the streaming one,
        /// which is disposed once written. Other formats pass through unchanged.
        /// </summary>
        private IWorkbook AddMD5(string filePath, IWorkbook workbook)
        {
            if (filePath.ToLower().EndsWith(ConstStatic.Xlsx))
            {
                var xlsName = Path.GetFileName(filePath);
                string tempFile = Path.Combine(System.IO.Path.GetTempPath(), xlsName);
                using (FileStream fileStream = new FileStream(tempFile, FileMode.Create))
                {
                    workbook.Write(fileStream);
                    fileStream.Close();
                    // After Dispose the streaming workbook can no longer be used, which is why the
                    // reloaded workbook replaces it as the return value.
                    if (workbook is SXSSFWorkbook)
                        (workbook as SXSSFWorkbook).Dispose();
                }

                using (var stream = new FileStream(tempFile, FileMode.Open, FileAccess.Read))
                {
                    workbook = WorkbookFactory.Create(stream);
                    stream.Close();
                }

                if (File.Exists(tempFile))
                {
                    File.Delete(tempFile);
                }
            }

            _progressBarViewModel.UpdateProgressBarNum(55);
            DIAView.Common.Helpers.ImportExportExcelNew.AddMD5Code(workbook);
            _progressBarViewModel.UpdateProgressBarNum(90);

            return workbook;
        }
    }
}
