/*
 * Implements the report script interface by forwarding spreadsheet calls to ShreadSheetMainFuncs
 * and template exports to ReportChartExport, ExcelByTemplateExport and CsvFileByTemplate. A
 * template argument is reduced to its base name and resolved to a ConstStatic.Stl file, either
 * under the ReportTemplates folder of the project directory from IGetData or through HmiManager's
 * CommonConversion. Most calls return quietly when that file is missing. The per-sheet query
 * times, rule names and interval unit held here are passed to both batch exports, so they must be
 * set first. Overloads without an IGetData use a new ClientGetData.
 */
using System;
using System.Collections.Generic;
using System.Printing;
using System.Windows;
using System.IO;
using System.Data;
using DIAView.Common.Helpers;
using DIAView.Common.ModelConfig;
using LantaDex.HMI.DataSources.DataProvider;
using LantaDex.HMI.DataSources.Applet;
using LantaDex.HMI.Report.Implement;
using LantaDex.ReportComponent;
using LantaDex.HMI.Core.Core;
using LantaDex.ReportComponent.Helper;


namespace LantaDex.HMI.Report
{
    public class ReportScriptImplement : IReportScriptExt
    {
		/// <summary>
		/// Keyed by worksheet index and filled by SetVarRecordRulerName; the same dictionary object
		/// is handed to each batch export as DataService.Time, so an empty map makes the export
		/// return without doing any work.
		/// </summary>
		private Dictionary<int,QueryTime> workBookTime = new Dictionary<int, QueryTime>();
        /// <summary>
        /// Interval unit passed to batch exports; it stays "ms" until SetTimeIntervalUnit replaces
        /// it.
        /// </summary>
        private string _intervalUnit = "ms";


		
        #region IReportScript 
        /// <summary>
        /// export the data table to the excel by template
        /// </summary>
        /// <param name="dt">the data table to export</param>
        /// <param name="sheetIndex">the sheet index to export data</param>
        /// <param name="rowIndex">the row index to export data</param>
        /// <param name="colIndex">the col index to export data</param>
        /// <param name="isShowColumnName">whether show the column name in the cell ,if yes ,it will use after the last row index</param>
        /// <param name="isInsert">whether insert row</param>
        public void ExportDataTableToExcelTemplate(System.Data.DataTable dt, int sheetIndex, int rowIndex, int colIndex, bool isShowColumnName, bool isInsert)
        {
            // Forwards to the static ShreadSheetMainFuncs call with sheet, row and column indexes
            // unchanged.
            ShreadSheetMainFuncs.ExportDataTableToExcelTemplate(dt, sheetIndex, rowIndex, colIndex, isShowColumnName, isInsert);
        }

        /// <summary>
        /// Open a excel template and load it into memory
        /// </summary>
        /// <param name="templateName">excel template file path absolute</param>
        /// <returns></returns>
        public bool OpenWorkbook(string templateName)
        {
            return ShreadSheetMainFuncs.OpenWorkbook(templateName);
        }

        public void SetCellValue(int sheetIndex, int rowIndex, int colIndex, string value)
        {
            ShreadSheetMainFuncs.SetCellValue(sheetIndex, rowIndex, colIndex, value);
        }

        public void SaveAndCloseWorkbook(string fileName)
        {
            ShreadSheetMainFuncs.SaveAndCloseWorkbook(fileName);
        }

        public void ExportDirectDataTableForOthers(System.Data.DataSet dt, string fileName, int version)
        {
            ShreadSheetMainFuncs shreadSheetMainFuncs = new ShreadSheetMainFuncs();
            // Version 0 selects XLS; every other value, including negative ones, selects XLSX.
            LantaDex.ReportComponent.XlsIo.ExcelVersion excelVersion = version == 0 ? LantaDex.ReportComponent.XlsIo.ExcelVersion.XLS : LantaDex.ReportComponent.XlsIo.ExcelVersion.XLSX;
            shreadSheetMainFuncs.ExportDirectDataTableForOthers(dt, fileName, excelVersion, false);
        }
        public void ExportDataTableToExcel(string fileName, DataTable dt, int sheetIndex,
            int rowIndex, int colIndex, bool overwrite)
        {
            ShreadSheetMainFuncs.ExportDataTableToExcel(fileName, dt, sheetIndex, rowIndex, colIndex, overwrite);
        }

        public void ExportDataByTemplate(string fileName, string templateName, string imageBytes, IGetData data)
        {
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(templateName) || data == null)
            {
                return;
            }
            string name = Path.GetFileNameWithoutExtension(templateName);
            // For a template "Daily.xlsx", the file looked for is Daily plus ConstStatic.Stl
            // inside the ConstStatic.ReportTemplates folder of data.ProjectDirectory; the
            // argument's own directory and extension are ignored.
            string destTempFileName = Path.Combine(data.ProjectDirectory, ConstStatic.ReportTemplates, name + ConstStatic.Stl);
            if (!File.Exists(destTempFileName))
            {
                return;
            }
            ReportChartExport.ExportDataByTemplate(fileName, destTempFileName, imageBytes, data);
        }

        public void ExportDataByTemplate(string fileName, string templateName, DataTable dt, string imageBytes, IGetData data)
        {
            // Unlike the overload above, this one also needs a non-empty table and image string,
            // and it passes the table rather than IGetData to the exporter.
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(templateName)
                || dt == null || dt.Rows.Count == 0 || data == null || string.IsNullOrEmpty(imageBytes))
            {
                return;
            }
            var name = Path.GetFileNameWithoutExtension(templateName);
            string destTempFileName = Path.Combine(data.ProjectDirectory, ConstStatic.ReportTemplates, name + ConstStatic.Stl);
            if (!File.Exists(destTempFileName))
            {
                return;
            }
            ReportChartExport.ExportDataByTemplate(fileName, destTempFileName, dt, imageBytes);
        }

        /// <summary>
        /// 批次輸出
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="path"></param>
        public void SplitBatchExcelExport(string filename, string path)
        {
            // Here filename is the template name and path is the output file; the three-argument
            // overload takes them the other way round.
            if (string.IsNullOrEmpty(filename) || string.IsNullOrEmpty(path))
            {
                return;
            }
            // The template is looked up through CommonConversion rather than a project directory,
            // so this overload needs no IGetData.
            string destTempFileName = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(filename, ConstStatic.Stl);
            string destFileName = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(filename, ConstStatic.Xls);

            if (!File.Exists(destTempFileName))
            {
                return;
            }
            ExcelByTemplateExport export = new ExcelByTemplateExport();

            // A new DataService is built for each call; only the data writer differs from the
            // three-argument overload, which uses the caller's IGetData.
            DataService dataService = new DataService();

            dataService.ServiceFactory = ServiceFactory.GetServiceFactory();
            dataService.Data = new ClientGetData();
            dataService.IntervalUnit = _intervalUnit;
            // The dictionary itself is passed, so times and rule names set earlier on this
            // instance reach the export.
            dataService.Time = workBookTime;
            export.SplitBatchExcelExport(path, destTempFileName, dataService);
        }

        public DataSet ImportExcelToDataSet(string filename)
        {
            ShreadSheetMainFuncs shreadSheetMainFuncs = new ShreadSheetMainFuncs();
            // Row arguments are 0-based here: header at row 0 and data from row 1, which the other
            // overload would produce from 1-based 1 and 2.
            return shreadSheetMainFuncs.ImportExcelToDataSet(filename, 0, 1, -1, true);

        }

        public bool IsValidateServerPath(string path)
        {
            // Always returns true; the path is not inspected.
            return true;
        }

        public DataSet ImportExcelToDataSet(string filename, int rowHeaderIndex, int startRowIndex, int endRowIndex)
        {
            ShreadSheetMainFuncs shreadSheetMainFuncs = new ShreadSheetMainFuncs();
            // All three rows are 1-based, and any value below 1 returns null before the workbook
            // is read; header 1, start 2, end 10 become 0, 1 and 9.
            if (rowHeaderIndex < 1 || startRowIndex < 1 || endRowIndex < 1)
            {
                return null;
            }
            return shreadSheetMainFuncs.ImportExcelToDataSet(filename, rowHeaderIndex - 1, startRowIndex - 1, endRowIndex - 1, true);

        }

        public void PrintDataTable(DataTable dt, double topMargin,
            double bottomMargin, double leftMargin, double rightMargin,
            PageMediaSizeName pageSize, PageOrientation orient, int scale)
        {
            ShreadSheetMainFuncs shreadSheetMainFuncs = new ShreadSheetMainFuncs();
            shreadSheetMainFuncs.PrintDataTable(dt, topMargin, bottomMargin, leftMargin, rightMargin, pageSize, orient, scale);
        }

        public bool IsCanPrintInServer(out string message)
        {
            message = string.Empty;
            // Always reports that printing is possible, with an empty message.
            return true;
        }

        public void DirectPrintReport(string path, double topMargin,
            double bottomMargin, double leftMargin, double rightMargin,
            PageMediaSizeName pageSize, PageOrientation orient, int scale)
        {
            ShreadSheetMainFuncs shreadSheetMainFuncs = new ShreadSheetMainFuncs();
            shreadSheetMainFuncs.DirectPrintReport(path, topMargin, bottomMargin, leftMargin, rightMargin, pageSize, orient, scale);
        }

        public void SplitBatchExcelExport(string filename, string path, IGetData data)
        {
            if (string.IsNullOrEmpty(filename) || string.IsNullOrEmpty(path) || data == null)
            {
                return;
            }
            ExcelByTemplateExport export = new ExcelByTemplateExport();
            var name = System.IO.Path.GetFileNameWithoutExtension(path);
            // Only the base name of path is used; a template that does not exist is rejected
            // inside ExcelByTemplateExport rather than here.
            string destTempFileName = System.IO.Path.Combine(data.ProjectDirectory, ConstStatic.ReportTemplates, name + ConstStatic.Stl);

            DataService dataService = new DataService();

            dataService.ServiceFactory = ServiceFactory.GetServiceFactory();
            dataService.Data = data;
            dataService.IntervalUnit = _intervalUnit;
            dataService.Time = workBookTime;
            export.SplitBatchExcelExport(filename, destTempFileName, dataService);
        }

        public Dictionary<int, QueryTime> WorkBookTime
        {
            // Returns the live dictionary, so changes made through it affect later batch exports.
            get { return workBookTime; }
        }

        public void SetTimeIntervalUnit(string intervalUnit)
        {
            // Takes effect on the next batch export; exports that already ran received the old
            // value.
            _intervalUnit = intervalUnit;
        }

        public void ReadCsvFileByTemplate(string templatePath, string csvFilePath, IGetData data)
        {
            if (string.IsNullOrEmpty(csvFilePath) || string.IsNullOrEmpty(templatePath) || data == null)
            {
                return;
            }
            CsvFileByTemplate csvFileByTemplate = new CsvFileByTemplate();
            var name = System.IO.Path.GetFileNameWithoutExtension(templatePath);
            // The resolved path goes straight to CsvFileByTemplate; the two-argument overload
            // checks that the file exists first.
            string destTemplateFileName = System.IO.Path.Combine(data.ProjectDirectory, ConstStatic.ReportTemplates, name + ConstStatic.Stl);
            csvFileByTemplate.UpdateVariableValueByTemplate(csvFilePath, destTemplateFileName, data);
        }

        public void SetVarRecordRulerName(int worksheetIndex, string ruleName)
        {
            QueryTime qt;
            // An existing entry keeps its other QueryTime settings and only has RuleName replaced;
            // a new sheet index gets an entry with nothing but the rule name.
            if(workBookTime.TryGetValue(worksheetIndex, out qt))
            {
                workBookTime[worksheetIndex].RuleName = ruleName;
            }
            else
            {
                workBookTime.Add(worksheetIndex, new QueryTime { RuleName = ruleName });
            }
        }

        #endregion
        /// <summary>
        /// export the report by template (client)
        /// </summary>
        /// <param name="fileName">保存的路徑</param>
        /// <param name="templateName">stl模板名</param>
        /// <param name="imageBytes">截圖buffer</param>
        public void ExportDataByTemplateClient(string fileName, string templateName, string imageBytes, IGetData data)
        {
            // This client overload also requires a non-empty image string, which the
            // project-directory overload does not.
            if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(templateName) || string.IsNullOrEmpty(imageBytes) || data == null)
            {
                return;
            }
            var name = System.IO.Path.GetFileNameWithoutExtension(templateName);
            // Resolved through CommonConversion from the base name, so the project directory
            // inside data is not used for the lookup.
            string destTempFileName = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(name, ConstStatic.Stl);
            string destFileName = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(name, ConstStatic.Xls);

            if (!File.Exists(destTempFileName))
            {
                return;
            }
            ReportChartExport.ExportDataByTemplate(fileName, destTempFileName, imageBytes, data);
        }

        public void ExportDataByTemplateClient(string fileName, string templateName, System.Data.DataTable dt, string imageBytes, IGetData data)
        {
            // Unlike the four-argument client overload, any exception here is logged as a warning
            // and swallowed, so the caller gets no sign of failure.
            try
            {
                if (string.IsNullOrEmpty(fileName) || string.IsNullOrEmpty(templateName)
                    || string.IsNullOrEmpty(imageBytes) || data == null || dt == null || dt.Rows.Count == 0)
                {
                    return;
                }

                var name = System.IO.Path.GetFileNameWithoutExtension(templateName);
                string destTempFileName = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(name, ConstStatic.Stl);
                string destFileName = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(name, ConstStatic.Xls);

                if (!File.Exists(destTempFileName))
                {
                    return;
                }
                ReportChartExport.ExportDataByTemplate(fileName, destTempFileName, dt, imageBytes);
            }
            catch (Exception ex)
            {
                DIAView.Common.Log.Logger.Warn(ex.Message);
            }
        }

        public void ExportDataByTemplate(string fileName, string templateName, string imageBytes)
        {
            // Goes through the client path, so the template is found through CommonConversion and
            // a non-empty image string is required.
            ExportDataByTemplateClient(fileName, templateName, imageBytes, new ClientGetData());
        }

        public void ExportDataByTemplate(string fileName, string templateName,
            System.Data.DataTable dt, string imageBytes)
        {
            // Same as above but for a table; exceptions are logged, not thrown.
            ExportDataByTemplateClient(fileName, templateName, dt, imageBytes, new ClientGetData());
        }

        public void ReadCsvFileByTemplate(string templatePath, string csvFilePath)
        {
            if (string.IsNullOrEmpty(csvFilePath) || string.IsNullOrEmpty(templatePath))
            {
                return;
            }
            var name = System.IO.Path.GetFileNameWithoutExtension(templatePath);
            // Found through CommonConversion; if the template file is missing nothing is read,
            // otherwise values go to a new ClientGetData.
            string destTemplateFileName = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(name, ConstStatic.Stl);
            string destFileName = HmiManager.GetInstance().CommonConversion.GetReportTemplatePath(name, ConstStatic.Xls);
            if (!File.Exists(destTemplateFileName))
            {
                return;
            }
            CsvFileByTemplate csvFileByTemplate = new CsvFileByTemplate();
            csvFileByTemplate.UpdateVariableValueByTemplate(csvFilePath, destTemplateFileName, new ClientGetData());
        }
        

        
    }
}
