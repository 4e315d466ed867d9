/*
 * Fills one workbook with history data from a report template. It reads the template's sheet
 * models and walks them in order. For each sheet whose zero-based position has an entry in the
 * query-time dictionary, it collects distinct field/type pairs from the formula cells in the first
 * data row, queries the applet service over that sheet's time window, and writes the table into
 * the same sheet. The template is opened and the service's data source is set before any sheet is
 * queried. The result is saved as a workbook or exported as PDF.
 */
using LantaDex.HMI.DataSources.Interface;
using LantaDex.IOC.BB;
using LantaDex.ReportComponent.Behavior;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.GridFormulas;
using LantaDex.ReportComponent.Helper;
using LantaDex.ReportComponent.SerializeTemplate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;

namespace LantaDex.HMI.Report
{
    public class ExcelExportData
    {
        private const int exportCount = 1000;
        private DateTime startTime;
        private int rowSpan = 1;
        private int firstRowIndex;
        private List<string> conditions;
        /// <summary>
        /// Keys are zero-based sheet positions matching the order of the template's sheet models.
        /// </summary>
        private Dictionary<int, DIAView.Common.Helpers.QueryTime> qt;

        public ExcelExportData(Dictionary<int, DIAView.Common.Helpers.QueryTime> queryTimes)
        {
            qt = queryTimes;
        }

        /// <summary>
        /// 按照给定的起始和终止时间，时间间隔来一次性导出一个表格的历史记录数据
        /// </summary>
        /// <param name="excelTempate"></param>
        /// <param name="filename"></param>
        /// <param name="path"></param>
        /// <param name="intervalUnit"></param>
        /// <param name="service"></param>
        public void SplitBatchExcelExport(string excelTempate, string filename, string path, string intervalUnit, IAppletService service, DIAView.Common.Helpers.IGetData data)
        {
            List<ModelObject> mo = ReportTemplateSerializer.DeserializeReportTemplateConfig(path).SheetModelObjects;

            // With no sheet models the method returns before the template is opened, so no output
            // file is produced.
            if (mo == null || mo.Count == 0) return;

            // Advanced at the top of each pass, so a skipped sheet still moves to the next index.
            int sheetIndex = -1;
            var exp = new GridHistoryData();

            // Opened once, so every sheet below writes into this one workbook.
            exp.OpenExcelTemplate(excelTempate, filename);
            service.Data = data;

            foreach (ModelObject item in mo)
            {
                sheetIndex++;
                DIAView.Common.Helpers.QueryTime q = new DIAView.Common.Helpers.QueryTime();

                if (qt.TryGetValue(sheetIndex, out q))
                {
                    // An inverted window skips the sheet, so it receives no data.
                    if (q.StartTime > q.EndTime) continue;

                    // An end time in the future is cut back to now. For example, a window ending
                    // tomorrow is queried only up to the current time.
                    if (q.EndTime > DateTime.Now)
                        q.EndTime = DateTime.Now;

                    // Only cells in the sheet's FirstDataIndex row define what is queried. FindAll
                    // returns an empty list rather than null when nothing matches.
                    List<CellInfo> cellInfos = item.Cells.FindAll((w) => { return w.RowIndex == item.FirstDataIndex; });

                    if (cellInfos == null || cellInfos.Count == 0) continue;

                    CellInfo firstCell = cellInfos[0];

                    // For example, Top 4 and Bottom 6 give a span of 2. A single-row cell whose
                    // Top equals its Bottom gives 0, which is raised to 1.
                    rowSpan = firstCell.Bottom - firstCell.Top;

                    if (rowSpan == 0) rowSpan = 1;

                    firstRowIndex = firstCell.RowIndex;

                    List<QueryConditionSetting> list = new List<QueryConditionSetting>();

                    foreach (CellInfo inf in cellInfos)
                    {
                        if (inf.Value == null || inf.Value.Length < 1) continue;

                        // Only cells starting with "=" or "#" are treated as field expressions.
                        // The prefix character is stripped before the engine resolves the field
                        // name and its type.
                        if (inf.Value.StartsWith("=") || inf.Value.StartsWith("#"))
                        {
                            string condition = HistoryFunctionEngine.GetInstance().GetField(inf.Value.Substring(1));
                            string type = HistoryFunctionEngine.GetInstance().GetFieldType(inf.Value.Substring(1));

                            // Duplicates are removed on the pair, not on the field alone. Two "=A"
                            // cells give one entry, but the same field with two types gives two.
                            if (!list.Exists((w) => { return w.Conditon == condition && w.Types == type; }))
                                list.Add(new QueryConditionSetting { Conditon = condition, Types = type });
                        }
                    }

                    // Both sequences are projected from the same list, so their positions line up.
                    // Joined with commas, they give parallel strings such as "T1,T2" and
                    // "avg,max".
                    var cond = from tt in list select tt.Conditon;
                    var types = from tt in list select tt.Types;

                    conditions = cond.ToList();

                    startTime = qt[sheetIndex].StartTime;
                    // The same unit is applied before every sheet's query.
                    service.SetQueryUnit(intervalUnit);

                    // Uses q.EndTime after the clamp above, not the raw value from the dictionary.
                    DataTable dtable = service.GetTable(q.StartTime, q.EndTime, q.InternelTime, string.Join(",", conditions), q.RuleName, string.Join(",", types.ToArray()));

                    // Data goes to the sheet at the same index its query time was looked up by.
                    exp.OpenDataTemplateForDataTable(sheetIndex, dtable, item);
                }
                else
                {
                    continue;
                }
            }

            // The extension test is case-insensitive because of ToLower. Saving returns early, so
            // no PDF is produced.
            if (filename.ToLower().EndsWith(ConstStatic.Xls) || filename.ToLower().EndsWith(ConstStatic.Xlsx))
            {
                exp.SaveWorkbookToXls();
                return;
            }

            // Page size, margin and column count come only from the first sheet model, whatever
            // the other sheets define.
            exp.ExportPdf(filename, 0, new SizeF(mo[0].PdfSizeWidth, mo[0].PdfSizeHeight), mo[0].PdfSizeMargin, mo[0].ColumCount - 1);
        }
    }

}
