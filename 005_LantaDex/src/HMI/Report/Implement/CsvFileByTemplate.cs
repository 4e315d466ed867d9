/*
 * Reads a CSV file into a DataTable and writes selected values from it into runtime variables
 * through IGetData. The report template, deserialized into sheet models, decides which values are
 * copied. Each non-empty template cell is turned into a variable name, and the CSV value at that
 * cell's row and column is set on that variable. All sheet models read the same CSV table.
 */
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.SerializeTemplate;
using DIAView.Common.Helpers;
using LantaDex.ReportComponent.GridFormulas;
using System;
using System.Collections.Generic;
using LantaDex.ReportComponent.XlsIo;
using System.Data;
namespace LantaDex.HMI.Report.Implement
{
    class CsvFileByTemplate
    {
        public void UpdateVariableValueByTemplate(string fileName, string templateName, IGetData data)
        {
            List<ModelObject> objs = ReportTemplateSerializer.DeserializeReportTemplateConfig(templateName).SheetModelObjects;
            if (objs != null && objs.Count > 0)
            {
                // Any exception ends the whole update and reaches the caller. Variables already
                // written keep their new values.
                try
                {
                    DataTable dt = GridModelCvsExportExtension.ImportFromCSV(fileName);
                    if (dt == null || dt.Rows.Count == 0)
                    {
                        return;
                    }
                    foreach (var model in objs)
                    {
                        foreach (var cell in model.Cells)
                        {
                            if (string.IsNullOrEmpty(cell.Value) || cell.Value.Length < 1)
                            {
                                continue;
                            }
                            // The first character of the cell text is dropped and the rest goes to
                            // the function engine for a variable name; an empty answer skips the
                            // cell.
                            string variable = RTVFunctionEngine.GetInstance().GetObjectField(cell.Value.Substring(1));
                            // Template positions are 1-based and the DataTable is 0-based, so row
                            // 3, column 2 reads dt.Rows[2][1]; cells beyond the CSV's extent are
                            // skipped.
                            if (!string.IsNullOrEmpty(variable) && dt.Rows.Count > cell.RowIndex - 1
                                && dt.Columns.Count > cell.ColumnIndex - 1)
                            {
                                object obj = dt.Rows[cell.RowIndex - 1][cell.ColumnIndex - 1];
                                if (obj != null)
                                {
                                    // An empty CSV field comes back as DBNull rather than null, so
                                    // it is written too.
                                    data.SetVariableValue(variable, obj);
                                }
                            }

                        }
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
    }
}
