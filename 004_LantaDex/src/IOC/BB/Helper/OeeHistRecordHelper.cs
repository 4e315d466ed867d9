using System.Collections.Generic;
using System.Linq;
using LantaDex.IOC.BB.Model;
using LantaDex.ReportComponent.GridFormulas;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HistGroupsStorage;

namespace LantaDex.IOC.BB.Helper
{
    /// <summary>
    /// Writes the OEE results of an OEE sheet as history records: each result the sheet shows becomes
    /// a record whose expression is computed from the expressions of the records it was set up from.
    /// </summary>
    public class OeeHistRecordHelper
    {
        private readonly OeeReportModel model;

        public OeeHistRecordHelper(OeeReportModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// Adds (or updates) the time utilization, performance, yield and OEE records that the sheet
        /// shows. Availability = (planned time - unplanned stops) / planned time, where planned time
        /// is the total planned work time less the planned stops; performance = cycle * products /
        /// operating time; yield = qualified / products; OEE = their product.
        /// </summary>
        public void GenerateVar()
        {
            HistStorageGroups root = GetRootGroup();
            if (model == null || root == null || string.IsNullOrEmpty(model.TotalPlanWorkTime))
            {
                return;
            }
            string total = GetExpression(root, model.TotalPlanWorkTime);
            if (total == null)
            {
                return;
            }
            string planTime = "((" + total + ")" + Stops(root, model.PlanList) + ")";
            string operating = "(" + planTime + Stops(root, model.UnPlanList) + ")";
            string availability = "(" + operating + "/" + planTime + ")";
            string qualified = GetExpression(root, model.QuantityOfQualifiedProduct);
            string nonconforming = GetExpression(root, model.QuantityOfNonconformingProducts);
            string cycle = GetExpression(root, model.ProuctionCycle);
            string products = qualified != null && nonconforming != null ? "((" + qualified + ")+(" + nonconforming + "))" : null;
            string performance = products != null && cycle != null ? "((" + cycle + ")*" + products + "/" + operating + ")" : null;
            string yield = products != null ? "((" + qualified + ")/" + products + ")" : null;

            if (model.DisplayTimeVibrationRate)
            {
                SetRecord(root, model.TimeVibrationRateName, availability);
            }
            if (model.DisplayPerformanceVibrationRate)
            {
                SetRecord(root, model.PerformanceVibrationRateName, performance);
            }
            if (model.DisplayYieldRate)
            {
                SetRecord(root, model.YieldRateName, yield);
            }
            if (model.DisplayAvargeOEE && performance != null && yield != null)
            {
                SetRecord(root, model.OeeName, availability + "*" + performance + "*" + yield);
            }
        }

        private static HistStorageGroups GetRootGroup()
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            if (project == null || !project.ServerApplets.ContainsKey("HistGroupsStorage"))
            {
                return null;
            }
            var applet = project.ServerApplets["HistGroupsStorage"] as HistGroupsStorageApplet;
            return applet != null ? applet.RootGroup : null;
        }

        /// <summary>" - (stop)" for each stop that has a time.</summary>
        private static string Stops(HistStorageGroups root, List<PlanItem> items)
        {
            if (items == null)
            {
                return string.Empty;
            }
            return string.Concat(items.Where(i => !string.IsNullOrEmpty(i.PlanTime))
                .Select(i => GetExpression(root, i.PlanTime))
                .Where(e => e != null)
                .Select(e => "-(" + e + ")"));
        }

        /// <summary>
        /// The group and record named by a cell expression such as
        /// #GetHisData("HistRecord.Group.Name,Value"); null when it names none.
        /// </summary>
        private static string[] GetRecordPath(string cellExpression)
        {
            if (string.IsNullOrEmpty(cellExpression) || cellExpression.Length < 2)
            {
                return null;
            }
            string field = HistoryFunctionEngine.GetInstance().GetField(cellExpression.Substring(1));
            string[] parts = field == null ? null : field.Split('.');
            return parts != null && parts.Length >= 3 ? new[] { parts[1], parts[parts.Length - 1] } : null;
        }

        /// <summary>The expression of the record a cell expression names; null when there is none.</summary>
        private static string GetExpression(HistStorageGroups root, string cellExpression)
        {
            string[] path = GetRecordPath(cellExpression);
            HistStorageGroup group = path == null ? null : root[path[0]];
            HistStorageItem item = group == null ? null : group[path[1]];
            return item == null || string.IsNullOrEmpty(item.Expression) ? null : item.Expression;
        }

        /// <summary>Sets the expression of the named record, adding the record when it is new.</summary>
        private static void SetRecord(HistStorageGroups root, string cellExpression, string expression)
        {
            string[] path = GetRecordPath(cellExpression);
            HistStorageGroup group = path == null ? null : root[path[0]];
            if (group == null || expression == null)
            {
                return;
            }
            HistStorageItem item = group[path[1]];
            if (item == null)
            {
                item = new HistStorageItem { Name = path[1] };
                group.ChildHistRecordItems.Add(item);
            }
            item.Expression = expression;
        }
    }
}
