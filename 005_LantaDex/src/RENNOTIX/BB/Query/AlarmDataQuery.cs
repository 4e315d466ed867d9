/*
 * Builds the alarm table for one report sheet. The returned task is not started, so the caller
 * must start it. When it runs, it fetches alarm rows for the query time range and blanks
 * timestamps that are very old. It then localizes one text column, hands the date columns to the
 * base helper, and stores the table in the sheet's external data.
 */
using System;
using System.Data;
using System.Threading.Tasks;
using LantaDex.HMI.Core.Common;
using LantaDex.IOC.BB.Model;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.ReportComponent.ViewModel;

namespace LantaDex.RENNOTIX.BB.Query
{
    class AlarmDataQuery : DataQueryBase
    {
        public AlarmDataQuery(IReportDataService reportDataService, SheetModel sheetModel)
            : base(reportDataService, sheetModel)
        {
        }

        public override Task QueryDataTask()
        {
            return new Task(() =>
            {
                // Without a time range, the task logs a warning and leaves DtStorage as it was.
                if (QueryTime == null)
                {
                    CoreLogger.Warn(SheetModel.SheetName + ":QueryTime is null");
                    return;
                }

                DataTable dt = null;
                var model = SheetModel.ExternalData;

                dt = ReportDataService.Service.GetAlarmData(QueryTime.StartTime, QueryTime.EndTime, model.DateTimeFormat);
                if (dt != null)
                {
                    for (int r = 0; r < dt.Rows.Count; r++)
                    {
                        // Columns 2 and 3 are read as timestamps. A non-null value earlier than
                        // ten years before now (DateTime.MinValue, for example) is replaced by an
                        // empty string.
                        if (dt.Rows[r][2] != System.DBNull.Value)
                        {
                            if (Convert.ToDateTime(dt.Rows[r][2]) < DateTime.Now.AddYears(-10))
                            {
                                dt.Rows[r][2] = "";
                            }
                        }
                        if (dt.Rows[r][3] != System.DBNull.Value)
                        {
                            if (Convert.ToDateTime(dt.Rows[r][3]) < DateTime.Now.AddYears(-10))
                            {
                                dt.Rows[r][3] = "";
                            }
                        }
                        // A DBNull cell reaches the helper as an empty string, because
                        // DBNull.ToString() returns "".
                        dt.Rows[r][7] = MultiLanguageHelper.GetValueOrResource(dt.Rows[r][7].ToString());
                    }

                    // This runs after the row loop, so columns 1, 2 and 3 reach
                    // GetDateTimeTypeDataTable with old timestamps already blanked.
                    dt = GetDateTimeTypeDataTable(dt, new int[] { 1, 2, 3 });
                }
              
                // A null result becomes an empty table, so a run that gets this far never leaves
                // DtStorage null.
                if (dt == null)
                {
                    dt = new DataTable();
                }

                model.DtStorage = dt;
            });
        }
    }
}
