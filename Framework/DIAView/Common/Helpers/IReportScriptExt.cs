using System.Collections.Generic;
using System.Data;
using System.Printing;

namespace DIAView.Common.Helpers
{
    /// <summary>
    /// The report functions user scripts call (ReportCmd): Excel export and import, and printing. The HMI
    /// client loads the implementation from the report library by name.
    /// </summary>
    public interface IReportScriptExt
    {
        /// <summary>The query time of each sheet of the open workbook, by sheet index.</summary>
        Dictionary<int, QueryTime> WorkBookTime { get; }

        void ExportDataTableToExcel(string fileName, DataTable dt, int sheetIndex, int rowIndex, int colIndex, bool overwrite);

        void ExportDirectDataTableForOthers(DataSet dt, string fileName, int version);

        DataSet ImportExcelToDataSet(string filename);

        DataSet ImportExcelToDataSet(string filename, int rowHeaderIndex, int startRowIndex, int endRowIndex);

        void PrintDataTable(DataTable dt, double topMargin, double bottomMargin, double leftMargin, double rightMargin,
            PageMediaSizeName pageSize, PageOrientation orient, int scale);

        void DirectPrintReport(string path, double topMargin, double bottomMargin, double leftMargin, double rightMargin,
            PageMediaSizeName pageSize, PageOrientation orient, int scale);

        void SplitBatchExcelExport(string filename, string path);

        void ExportDataByTemplate(string fileName, string templateName, string imageBytes);

        void ExportDataByTemplate(string fileName, string templateName, DataTable dt, string imageBytes);

        void ReadCsvFileByTemplate(string templatePath, string csvFilePath);

        void ExportDataTableToExcelTemplate(DataTable dt, int sheetIndex, int rowIndex, int colIndex, bool isShowColumnName, bool isInsert);

        bool OpenWorkbook(string templateName);

        void SetCellValue(int sheetIndex, int rowIndex, int colIndex, string value);

        void SaveAndCloseWorkbook(string fileName);
    }
}
