/*
 * Fills report data into an NPOI workbook sheet, either all at once, returning DataRow formatters,
 * or page by page after CalculateMaxPages.
 */
using LantaDex.RENNOTIX.BB.XlsIo.Export;
using NPOI.SS.UserModel;
using System.Collections.Generic;
using System.Data;

namespace LantaDex.RENNOTIX.BB.Interface
{
    /// <summary>
    /// 填充数据
    /// </summary>
    internal interface IFillData
    {
        IWorkbook Workbook { get; set; }
        ExportSheetModel SheetModel { get; }
        string DateFormat { get; set; }

        List<ReportComponent.ExcelFormat.ComplexFormatter<DataRow>> FillDataToSheet();

        int CalculateMaxPages(int pageRows);

        void FillDataToSheet(int page);
    }
}
