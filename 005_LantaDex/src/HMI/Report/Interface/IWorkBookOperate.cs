/*
 * Declares workbook operations for a report sheet. They write a DataTable into the worksheet,
 * optionally with per-column variable paths and types, refresh the whole UI, one cell or one row,
 * and open a data template into models. The interface also exposes template path, date format,
 * order index and per-index query times.
 */
using DIAView.Common.Helpers;
using LantaDex.ReportComponent;
using System.Collections.Generic;
using System.Data;

namespace LantaDex.HMI.Report.Interface
{
    interface IWorkBookOperate
    {
        void DataTableToXls(DataTable dt);
        void RefreshUI();
        void DataTableToXls(DataTable dt, List<string> variablePaths, List<string> variableTypes);
        void SetRowCount(int rowCount);
        int ActiveSheet { get; }
        ReportExcelWorksheet Excelsheet { get; }
        string TemplateFullPath { get; }
        string DateTimeFormat { get; }
        int OrderIndex { get; }
        Dictionary<int, QueryTime> WorkBookTime { get; }
        void RefreshVisualCell(int rowIndex, int columnIndex);
        void RefreshVisiableRow(int rowIndex, bool isUpatePause);
        List<LantaDex.ReportComponent.SerializeTemplate.ModelObject> Models { get; }
        List<LantaDex.ReportComponent.SerializeTemplate.ModelObject> OpenDataTemplate();
        /// <summary>
        /// Opens the template at the given path for a specific sheet index, rather than for the
        /// active sheet.
        /// </summary>
        List<LantaDex.ReportComponent.SerializeTemplate.ModelObject> OpenDataTemplate(int sheetIndex, string templatePath);
    }
}
