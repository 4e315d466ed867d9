/*
 * Builds a sheet's table from a comma-separated list of variables and a matching list of types.
 * The returned task must be started by the caller. It cleans both lists, checks that they pair up,
 * asks the report service for the table over the query time range and stores the result in the
 * sheet's model.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using LantaDex.HMI.Core.Common;
using LantaDex.IOC.BB.Model;
using LantaDex.RENNOTIX.BB.Interface;
using LantaDex.ReportComponent.ViewModel;

namespace LantaDex.RENNOTIX.BB.Query
{
    class ExternalVariablesQuery : DataQueryBase
    {
        public ExternalVariablesQuery(IReportDataService reportDataService, SheetModel sheetModel)
            : base(reportDataService, sheetModel)
        {
        }

        public override Task QueryDataTask()
        {
            return new Task(() =>
            {
                if (QueryTime == null)
                {
                    CoreLogger.Warn(SheetModel.SheetName + ":QueryTime is null");
                    return;
                }

                DataTable dt = null;
                var model = SheetModel.ExternalData as ExternalVariablesExternalDataModel;

                // Spaces are stripped and empty entries dropped, so "a, b,,c" yields a, b and c.
                string vars = model.Variables.Replace(" ", "");
                string types = model.Types.Replace(" ", "");
                string[] varsStr = vars.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                string[] typesStr = types.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);

                // Each variable needs exactly one type. Three variables with two types, or an
                // empty list, ends the task without touching DtStorage.
                if (varsStr.Length == 0 || typesStr.Length == 0 || varsStr.Length != typesStr.Length)
                {
                    return;
                }

                // The cleaned lists are rejoined with commas and passed along with the interval,
                // rule name, interval unit and OrderIndex.
                dt = ReportDataService.GetTable(QueryTime.StartTime, QueryTime.EndTime, QueryTime.InternelTime,
                    string.Join(",", varsStr), string.Join(",", typesStr), QueryTime.RuleName, model.IntervalUnit, OrderIndex);
                // A null service result is stored as an empty table instead.
                if (dt == null)
                {
                    dt = new DataTable();
                }
                model.DtStorage = dt;
            });
        }
    }
}
