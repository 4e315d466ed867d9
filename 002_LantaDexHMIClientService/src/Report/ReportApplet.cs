/*
 * Report support for HMI scripts. When Start runs, ReportApplet asks the server over RPC for the
 * report template names, loads an external report assembly from the current directory and creates
 * its IReportScriptExt object, then registers a ReportCommand under the name "ReportCmd" so
 * scripts can call it. ReportCommand holds no state of its own; each script-visible method passes
 * straight through to the applet. The applet in turn hands almost every call to the script object.
 * That means the export, import, print and workbook methods depend on Start having created
 * _breportScript first. The three work-sheet time setters keep a QueryTime entry per sheet index
 * in the script object's WorkBookTime dictionary.
 */
using System;
using System.Data;
using System.IO;
using System.Printing;
using System.Reflection;
using DIAView.Common;
using DIAView.Common.Helpers;
using DIAView.Common.Log;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.Service;
using Project = LantaDex.HMI.ClientService.Service.Project;

namespace LantaDex.HMI.ClientService.Report
{
    /// <summary>
    /// Serves as a client service applet (Start, Stop, GetData, SetData) and as the report applet
    /// interface of the HMI data layer.
    /// </summary>
    public class ReportApplet : IServiceApplet, Core.HMI.DataInterface.IReportApplet
    {
        #region Private variables
        /// <summary>
        /// Taken from the singleton once, when the applet is constructed.
        /// </summary>
        private readonly ProjectService _projectService = ProjectService.GetInstance();
        private ReportCommand _reportCommand;
        private string[] strReportTemplates;
        /// <summary>
        /// Stays null when Start returns early, because the assembly file is missing or the type
        /// could not be created.
        /// </summary>
        private IReportScriptExt _breportScript;
        #endregion

        #region Accessors
        public ReportCommand ReportCommand
        {
            // Created on first access; every later access returns the same instance, so the object
            // registered for scripts is the one this property exposes.
            get { return _reportCommand ?? (_reportCommand = new ReportCommand(this)); }
        }
        #endregion
        public void Start()
        {
            var project = Project.GetInstance();
            #region Load report templates from server
            // Sends the command name and the method name with no arguments; a null result leaves
            // strReportTemplates unset.
            var results = _projectService.RPCInvoke(CommandName.ReportCmd.ToString(), "GetAllReportTempName", null);
            if (results != null)
            {
                // A direct cast, so a result that is not a string[] throws InvalidCastException
                // out of Start.
                strReportTemplates = (string[])results;
            }
            #endregion

            #region Load IReportScript
            // Built from the process working directory, not the location of this assembly, so the
            // file is found only if the process was started from the right folder.
            var dllPath = Environment.CurrentDirectory + @"\" + "LantaDex.RENNOTIX.BB.dll";
            // When the file is absent, Start stops here and never registers ReportCmd, so scripts
            // cannot reach the report commands.
            if (!File.Exists(dllPath))
                return;

            Assembly assembly = Assembly.LoadFile(dllPath);
            // CreateInstance returns null when the type name is not found, which the next line
            // handles. If the type exists but does not implement IReportScriptExt, the cast
            // throws.
            _breportScript = (IReportScriptExt)assembly.CreateInstance("LantaDex.HMI.Report.ReportScriptImplement");
            if (_breportScript == null) return;
            #endregion

            // Registration happens only after the script object exists, so every script call
            // through ReportCmd finds _breportScript set.
            if (project == null) return;
            project.UserProgramInterface.RegisterProgramerObject("ReportCmd", this.ReportCommand, ScriptType.Command, "Report", true);


        }

        /// <summary>
        /// Nothing is released here; the loaded assembly and the script object stay in place.
        /// </summary>
        public void Stop()
        {

        }

        /// <summary>
        /// Hands this applet and the caller's parameter object to ClientHelper.InvokeMethod and
        /// returns whatever it returns.
        /// </summary>
        public object GetData(object paramsobj)
        {
            return ClientHelper.InvokeMethod(this, paramsobj);
        }

        /// <summary>
        /// Always returns null.
        /// </summary>
        public object SetData(object paramsobj)
        {
            return null;
        }

        #region center method
        public void ExportDataTableToExcel(string fileName, DataTable dt, int sheetIndex, int rowIndex, int colIndex, bool overwrite)
        {
            _breportScript.ExportDataTableToExcel(fileName, dt, sheetIndex, rowIndex, colIndex, overwrite);
        }
        public void DirectExportDataToExcel(DataTable data, string excelFilePath, int version)
        {
            // A null table is skipped silently rather than passed on.
            if (data == null)
                return;

            // The table is copied because a DataTable can belong to only one DataSet. Adding the
            // caller's table when it already sits in another set would throw ArgumentException.
            DataSet ds = new DataSet();
            ds.Tables.Add(data.Copy());
            _breportScript.ExportDirectDataTableForOthers(ds, excelFilePath, version);
        }
        public DataTable DirectImportToDataTable1(string excelFilePath, int rowHeaderIndex, int startRowIndex, int endRowIndex)
        {
            // Only the first table is returned; other tables are dropped, and null comes back when
            // the set is null or empty.
            var ds = _breportScript.ImportExcelToDataSet(excelFilePath, rowHeaderIndex, startRowIndex, endRowIndex);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }

        public DataTable DirectImportToDataTable(string excelFilePath)
        {
            var ds = _breportScript.ImportExcelToDataSet(excelFilePath);
            if (ds != null && ds.Tables.Count > 0)
            {
                return ds.Tables[0];
            }

            return null;
        }

        public string DirectPrintDataTable(DataTable data, int pageMediaSize, double topMargin, double bottomMargin, double leftMargin, double rightMargin, int lanscape, int scale) {
            // The null and the empty string let callers tell a skipped print (null or no rows)
            // apart from one that was handed on ("").
            if (data == null || data.Rows.Count == 0)
            {
                return null;
            }
            // pageMediaSize is cast to PageMediaSizeName without a range check. lanscape 0 selects
            // Landscape and any other value selects Portrait, so 1 or 2 both print in portrait.
            _breportScript.PrintDataTable(data, topMargin, bottomMargin, leftMargin, rightMargin, (PageMediaSizeName)pageMediaSize, lanscape == 0 ? PageOrientation.Landscape : PageOrientation.Portrait, scale);
            return "";
        }

        public string DirectPrintTemplateForPath(string path, int pageMediaSize, double topMargin, double bottomMargin, double leftMargin, double rightMargin, int lanscape, int scale)
        {
            // Uses the same orientation rule as DirectPrintDataTable, but with no guard, so it
            // always returns "" once the script call returns.
            _breportScript.DirectPrintReport(path, topMargin, bottomMargin, leftMargin, rightMargin, (PageMediaSizeName)pageMediaSize, lanscape == 0 ? PageOrientation.Landscape : PageOrientation.Portrait, scale);
            return "";
        }

        public void ExportHistoryDataByTemplate(String templateName, string excelFilePath)
        {
            _breportScript.SplitBatchExcelExport(templateName, excelFilePath);
        }

        /// <summary>
        /// Returns the array fetched in Start as it is, or null when the server returned nothing.
        /// </summary>
        public string[] GetReportNames()
        {
            return strReportTemplates;
        }

        /// <summary>
        /// Creates or updates the sheet's QueryTime. An existing entry keeps its start and interval
        /// and only its end time changes.
        /// </summary>
        public void SetWorkSheetEndTime(int sheetIndex, DateTime endTime) {
            try
            {
                QueryTime tempQueryTime = new QueryTime();
                // The object allocated above is replaced by TryGetValue; the branch then reads the
                // entry again through the indexer.
                if (_breportScript.WorkBookTime.TryGetValue(sheetIndex, out tempQueryTime))
                {
                    // Passing the time through ToString and DateTime.Parse drops fractions of a
                    // second, so 12:00:00.750 is stored as 12:00:00.
                    _breportScript.WorkBookTime[sheetIndex].EndTime = DateTime.Parse(endTime.ToString());
                }
                else
                {
                    _breportScript.WorkBookTime.Add(sheetIndex, new QueryTime() { EndTime = DateTime.Parse(endTime.ToString()) });
                }
            }
            catch { }
        }

        /// <summary>
        /// Works like the end-time setter but has no try/catch, so errors here reach the caller.
        /// The interval value is stored without any conversion.
        /// </summary>
        public void SetWorkSheetInternelTime(int sheetIndex, Int64 internelTimeValue) {
                QueryTime tempQueryTime = new QueryTime();
                if (_breportScript.WorkBookTime.TryGetValue(sheetIndex, out tempQueryTime))
                {
                    _breportScript.WorkBookTime[sheetIndex].InternelTime = internelTimeValue;
                }
                else {
                    _breportScript.WorkBookTime.Add(sheetIndex, new QueryTime() { InternelTime = internelTimeValue });
            }
        }

        /// <summary>
        /// Works like the end-time setter for the start time, with the same whole-second rounding
        /// from ToString and Parse, and the same swallowed exceptions.
        /// </summary>
        public void SetWorkSheetStartTime(int sheetIndex, DateTime startTime)
        {
            try
            {
                QueryTime tempQueryTime = new QueryTime();
                if (_breportScript.WorkBookTime.TryGetValue(sheetIndex, out tempQueryTime))
                {
                    _breportScript.WorkBookTime[sheetIndex].StartTime = DateTime.Parse(startTime.ToString());
                }
                else {
                    _breportScript.WorkBookTime.Add(sheetIndex, new QueryTime() { StartTime = DateTime.Parse(startTime.ToString()) });
                }
            }catch
            {
            }
        }

        /// <summary>
        /// imageBytes is passed on as a string, unchanged.
        /// </summary>
        public void ExportDataByTemplate(string fileName,string templateName,string imageBytes) {
            _breportScript.ExportDataByTemplate(fileName, templateName, imageBytes);
        }

        public void ExportDataByTemplate(string fileName, string templateName, DataTable dt, string imageBytes) {
            _breportScript.ExportDataByTemplate(fileName, templateName, dt, imageBytes);
        }

        public void ReadCsvFileByTemplate(string templatePath,string csvFilePath) {
            _breportScript.ReadCsvFileByTemplate(templatePath,csvFilePath);
        }

        public void ExportDataTableToExcelTemplate(DataTable dt, int sheetIndex, int rowIndex, int colIndex, bool isShowColumnName, bool isInsert) {
            _breportScript.ExportDataTableToExcelTemplate(dt, sheetIndex, rowIndex, colIndex, isShowColumnName, isInsert);
        }

        /// <summary>
        /// Returns the script object's result unchanged.
        /// </summary>
        public bool OpenWorkbook(string templateName) {
            return _breportScript.OpenWorkbook(templateName);
        }

        public void SetCellValue(int sheetIndex, int rowIndex, int colIndex,string value) {
            _breportScript.SetCellValue(sheetIndex, rowIndex, colIndex,value);
        }

        public void SaveAndCloseWorkbook(string fileName) {
            _breportScript.SaveAndCloseWorkbook(fileName);
        }


        #endregion
    }

    /// <summary>
    /// The object registered as "ReportCmd". Its [ScriptVisible] methods are the ones exposed to
    /// scripts, and each one forwards to the applet it was built with.
    /// </summary>
    public class ReportCommand
    {
        #region Private variables
        private readonly ReportApplet _reportApplet;
        #endregion

        #region Constructor & destructor
        /// <summary>
        /// Holds the owning applet; ReportApplet.ReportCommand passes itself in here.
        /// </summary>
        public ReportCommand(ReportApplet reportApplet)
        {
            _reportApplet = reportApplet;
        }
        #endregion

        #region Script function
        #region Export
        [ScriptVisible]
        public void ExportDataTableToExcel(string fileName, DataTable dt, int sheetIndex, int rowIndex, int colIndex, bool overwrite)
        {
            // This is the only wrapper that checks its input: a blank file name or a null table
            // returns before the applet is called.
            if (string.IsNullOrWhiteSpace(fileName) || dt == null) return;
            _reportApplet.ExportDataTableToExcel(fileName, dt, sheetIndex, rowIndex, colIndex, overwrite);
        }
        #endregion

        #region Print
        [ScriptVisible]
        public string DirectPrintTemplateForPath(string path, int pageMediaSize, double topMargin, double bottomMargin, double leftMargin, double rightMargin, int lanscape, int scale) {
            return _reportApplet.DirectPrintTemplateForPath(path, pageMediaSize, topMargin, bottomMargin, leftMargin, rightMargin, lanscape, scale);
        }
        #endregion

        #region Import
        [ScriptVisible]
        public DataTable DirectImportToDataTable(string excelFilePath)
        {
            return _reportApplet.DirectImportToDataTable(excelFilePath);
        }

        #endregion

        #region Print
        [ScriptVisible]
        public string DirectPrintDataTable(DataTable data, int pageMediaSize, double topMargin, double bottomMargin, double leftMargin, double rightMargin, int lanscape, int scale) {
            return _reportApplet.DirectPrintDataTable(data, pageMediaSize, topMargin, bottomMargin, leftMargin, rightMargin, lanscape, scale);
        }

        #endregion

        #region 历史数据导出
        [ScriptVisible]
        public void ExportHistoryDataByTemplate(String templateName, string excelFilePath)
        {
            _reportApplet.ExportHistoryDataByTemplate(templateName, excelFilePath);
        }

        #endregion

        #region 直接把dataTable保存为excel，保留表格内数据原有的格式。
        [ScriptVisible]
        public void DirectExportDataToExcel(DataTable data, string excelFilePath, int version)
        {
            _reportApplet.DirectExportDataToExcel(data, excelFilePath, version);
        }

        #endregion

        #region set work book Time.
        [ScriptVisible]
        public void SetWorkSheetEndTime(int sheetIndex, DateTime endTime)
        {
            _reportApplet.SetWorkSheetEndTime(sheetIndex, endTime);
        }
        /// <summary>
        /// The script-facing name says Interval, but it calls the applet's
        /// SetWorkSheetInternelTime.
        /// </summary>
        [ScriptVisible]
        public void SetWorkSheetIntervalTime(int sheetIndex, Int64 internelTime)
        {
            _reportApplet.SetWorkSheetInternelTime(sheetIndex, internelTime);
        }
        [ScriptVisible]
        public void SetWorkSheetStartTime(int sheetIndex, DateTime startTime)
        {
            _reportApplet.SetWorkSheetStartTime(sheetIndex, startTime);
        }
        #endregion

        #region 模板导出
        [ScriptVisible]
        public void ExportDataByTemplate(string fileName, string templateName, DataTable dt, string imageBytes) {
            _reportApplet.ExportDataByTemplate(fileName, templateName, dt, imageBytes);
        }
        [ScriptVisible]
        public void ExportDataByTemplate(string fileName, string templateName, string imageBytes) {
            _reportApplet.ExportDataByTemplate(fileName, templateName, imageBytes);
        }
        #endregion

        #region 另外一种 import
        /// <summary>
        /// Shares its name with the one-argument import above, but calls DirectImportToDataTable1
        /// with the header and row-range arguments.
        /// </summary>
        [ScriptVisible]
        public DataTable DirectImportToDataTable(string excelFilePath, int rowHeaderIndex, int startRowIndex, int endRowIndex) {
            return _reportApplet.DirectImportToDataTable1(excelFilePath,rowHeaderIndex,startRowIndex,endRowIndex);
        }
        #endregion

        #region 模板打开csv文件
        [ScriptVisible]
        public void ReadCsvFileByTemplate(string templatePath, string csvFilePath) {
            _reportApplet.ReadCsvFileByTemplate(templatePath,csvFilePath);
        }
        #endregion

        #region ExportDataTableToExcelTemplate
        [ScriptVisible]
        public void ExportDataTableToExcelTemplate(DataTable dt, int sheetIndex, int rowIndex, int colIndex, bool isShowColumnName, bool isInsert) {
            _reportApplet.ExportDataTableToExcelTemplate(dt,sheetIndex,rowIndex,colIndex,isShowColumnName,isInsert);
        }
        #endregion

        #region 打开excel模板
        [ScriptVisible]
        public bool OpenWorkbook(string templateName) {
            return _reportApplet.OpenWorkbook(templateName);
        }
        #endregion

        #region set excle sheet cell value
        [ScriptVisible]
        public void SetCellValue(int sheetIndex, int rowIndex, int colIndex,string value) {
            _reportApplet.SetCellValue(sheetIndex, rowIndex, colIndex,value);
        }
        #endregion

        #region 模板存储关闭
        [ScriptVisible]
        public void SaveAndCloseWorkbook(string fileName) {
            _reportApplet.SaveAndCloseWorkbook(fileName);
        }
        #endregion



        #endregion
    }
}
