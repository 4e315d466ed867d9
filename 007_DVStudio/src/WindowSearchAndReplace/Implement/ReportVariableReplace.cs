/*
 * Applies variable-reference replacements from a cross-reference tree to report templates. The
 * first terminal named "Report" (case-insensitive) is flattened into dictionaries keyed by report
 * name, then sheet name, holding cell variable values and, for Replace, OEE settings. Reports open
 * in an editor are changed through their control, saved, and removed from the dictionaries. The
 * entries left over are applied to the stored templates fetched from the "Report" server applet.
 * ReplaceHistRecord follows the same path for cell variables only and saves with SaveTemplate
 * instead of SaveTemplateNoGen.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DVStudio.WindowSearchAndReplace.Interface;
using DIAView.Common.CrossReferenceModel.Model;
using DVStudio.WindowSearchAndReplace.Helper;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.SerializeTemplate;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Report;
using LantaDex.ReportComponent.Commands;
using SCADA.RTDB.Model;
using LantaDex.IOC.BB.Model;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    public class ReportVariableReplace : IReplace
    {
        public bool Replace(IList<CrossRefModel> terminals)
        {
            // Both dictionaries start empty, so when no terminal is named "Report" the count check
            // below sees zero and the method returns false.
            Dictionary<string, Dictionary<string, List<CellInfo>>> replaceModel = new Dictionary<string, Dictionary<string, List<CellInfo>>>();
            Dictionary<string, Dictionary<string, OeeReportModel>> oeeModels = new Dictionary<string, Dictionary<string, OeeReportModel>>();
            foreach (CrossRefModel crossModel in terminals)
            {
                // Only the first matching terminal is used because of the break below; any later
                // "Report" terminals are ignored.
                if (String.Equals(crossModel.Name, "Report", StringComparison.OrdinalIgnoreCase))
                {
                    replaceModel = ConvertFromTreeNodeToDictionary(crossModel);
                    oeeModels = GetOeeModel(crossModel);

                    break;
                }
            }
            // Zero means either no Report terminal or one with no report children; a report whose
            // sheets hold no cells still counts and continues.
            if (replaceModel.Count == 0)
            {
                return false;
            }
            //替换已经打开的报表文件内容
            int count = SearchAndReplaceHelper.OpenedReportControl.Count;
            for (int i = 0; i < count; i++)
            {
                DiaViewMainControl report = SearchAndReplaceHelper.OpenedReportControl[i];
                // Open editors are matched by file name without extension, so a file opened as
                // "Daily.ext" matches a report child named "Daily".
                if (replaceModel.Count > 0 && replaceModel.ContainsKey(Path.GetFileNameWithoutExtension(report.OpenFileName)))
                {
                    CommandHelper.ReplaceHasOpenForVariable(report,
                        replaceModel[Path.GetFileNameWithoutExtension(report.OpenFileName)]);
                    // Both dictionaries get an entry for every report child, so this nested check
                    // is reached for each open report that matched; it is skipped only when that
                    // report has no entry.
                    if (oeeModels.Count > 0 && oeeModels.ContainsKey(Path.GetFileNameWithoutExtension(report.OpenFileName)))
                    {
                        CommandHelper.ReplaceHasOpenForOEE(report,oeeModels[Path.GetFileNameWithoutExtension(report.OpenFileName)]);
                        // Removing handled reports keeps the stored-template loops below from
                        // applying the same replacement a second time.
                        oeeModels.Remove(Path.GetFileNameWithoutExtension(report.OpenFileName));
                    }
                    report.SaveTemplateNoGen();
                    // Removal happens after saving so the loops below only see reports that are
                    // not open.
                    replaceModel.Remove(Path.GetFileNameWithoutExtension(report.OpenFileName));
                }
            }
            // If the applet under "Report" is missing or not a ReportApplet, AllReportTemplates
            // keeps whatever it held before.
            ReportApplet reportApplet =
                ProjectManager.CreateInstance().CurrentProject.ServerApplets["Report"] as
                    ReportApplet;
            if (reportApplet != null)
            {
                SearchAndReplaceHelper.AllReportTemplates =
                    reportApplet.GetReportTemplates();
            }
            // Report names with no stored template of the same key are skipped without any error
            // or change to the return value.
            foreach (KeyValuePair<string, Dictionary<string, List<CellInfo>>> p in replaceModel)
            {
                if (SearchAndReplaceHelper.AllReportTemplates.ContainsKey(p.Key))
                {
                    ShreadSheetMainFuncs.ReplaceVaraiblePath(SearchAndReplaceHelper.AllReportTemplates[p.Key], p.Value);

                }
            }
            // OEE entries left here belong to reports that were not open; they are applied to
            // stored templates in the same way as cell variables.
            foreach (KeyValuePair<string, Dictionary<string, OeeReportModel>> p in oeeModels)
            {
                if (SearchAndReplaceHelper.AllReportTemplates.ContainsKey(p.Key))
                {
                    ShreadSheetMainFuncs.ReplaceOeeModel(SearchAndReplaceHelper.AllReportTemplates[p.Key], p.Value);

                }
            }
            // True only means replacement data existed; it does not report how many templates were
            // actually matched or changed.
            return true;
        }

        /// <summary>
        /// replaceInfo is not used; the call behaves exactly like Replace(terminals).
        /// </summary>
        public bool Replace(IList<CrossRefModel> terminals, ReplaceInfoModel replaceInfo)
        {
            return Replace(terminals);

        }

        /// <summary>
        /// Same flow as Replace, but without OEE handling, and open reports are saved with
        /// SaveTemplate rather than SaveTemplateNoGen.
        /// </summary>
        public bool ReplaceHistRecord(IList<CrossRefModel> terminals)
        {
            Dictionary<string, Dictionary<string, List<CellInfo>>> replaceModel = new Dictionary<string, Dictionary<string, List<CellInfo>>>();
            foreach (CrossRefModel crossModel in terminals)
            {
                if (String.Equals(crossModel.Name, "Report", StringComparison.OrdinalIgnoreCase))
                {
                    replaceModel = ConvertFromTreeNodeToDictionary(crossModel);

                    break;
                }
            }
            if (replaceModel.Count == 0)
            {
                return false;
            }
            //替换已经打开的报表文件内容
            int count = SearchAndReplaceHelper.OpenedReportControl.Count;
            for (int i = 0; i < count; i++)
            {
                DiaViewMainControl report = SearchAndReplaceHelper.OpenedReportControl[i];
                if (replaceModel.Count > 0 && replaceModel.ContainsKey(Path.GetFileNameWithoutExtension(report.OpenFileName)))
                {
                    CommandHelper.ReplaceHasOpenForVariable(report,
                        replaceModel[Path.GetFileNameWithoutExtension(report.OpenFileName)]);
                    // This is the only difference from Replace in how open reports are persisted.
                    report.SaveTemplate();
                    replaceModel.Remove(Path.GetFileNameWithoutExtension(report.OpenFileName));
                }
            }
            ReportApplet reportApplet =
                ProjectManager.CreateInstance().CurrentProject.ServerApplets["Report"] as
                    ReportApplet;
            if (reportApplet != null)
            {
                SearchAndReplaceHelper.AllReportTemplates =
                    reportApplet.GetReportTemplates();
            }
            foreach (KeyValuePair<string, Dictionary<string, List<CellInfo>>> p in replaceModel)
            {
                if (SearchAndReplaceHelper.AllReportTemplates.ContainsKey(p.Key))
                {
                    ShreadSheetMainFuncs.ReplaceVaraiblePath(SearchAndReplaceHelper.AllReportTemplates[p.Key], p.Value);

                }
            }
            return true;
        }

        /// <summary>
        /// Walks three levels: report children, their sheet children, then sheet items, keeping
        /// only items whose DisplayType is exactly "Cell". Every sheet gets an entry, even with an
        /// empty list. Duplicate report names, or duplicate sheet names under one report, make
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        private Dictionary<string, Dictionary<string, List<CellInfo>>> ConvertFromTreeNodeToDictionary(CrossRefModel reportCrossRefModel)
        {
            Dictionary<string, Dictionary<string, List<CellInfo>>> result =
                new Dictionary<string, Dictionary<string, List<CellInfo>>>();
            foreach (CrossRefModel child in reportCrossRefModel.Children)
            {
                Dictionary<string, List<CellInfo>> sheetItem = new Dictionary<string, List<CellInfo>>();
                foreach (CrossRefModel sheetChild in child.Children)
                {
                    List<CellInfo> cellInfo = new List<CellInfo>();
                    foreach (CrossRefModel cellItem in sheetChild.Children)
                    {
                        if (cellItem.ModelInfo.TypeInfo.DisplayType.Equals("Cell"))
                        {
                            // The cell name is split into two strings. The first is read as the
                            // row with Convert.ToInt32, which throws on non-numeric text. The
                            // second goes through GetInt32 as the column.
                            string[] cellIndex = SearchAndReplaceHelper.ConvertToCellInfo(cellItem.Name);
                            CellInfo cell = new CellInfo
                            {
                                RowIndex = Convert.ToInt32(cellIndex[0]),
                                ColumnIndex = SearchAndReplaceHelper.GetInt32(cellIndex[1]),
                                Value = cellItem.ModelInfo.Text
                            };
                            cellInfo.Add(cell);
                        }
                    }
                    sheetItem.Add(sheetChild.Name, cellInfo);
                }
                result.Add(child.Name, sheetItem);
            }
            return result;
        }
/// <summary>
        /// 提取报表里面已经被静态化过的OEE，用以替换
/// </summary>
/// <param name="reportCrossRefModel"></param>
/// <returns></returns>
        private Dictionary<string, Dictionary<string, OeeReportModel>> GetOeeModel(CrossRefModel reportCrossRefModel)
        {
            // Every report child gets an entry, even if empty, but a sheet gets one only when it
            // holds an "OEE" item. A second OEE item on the same sheet makes Add throw for the
            // duplicate sheet key.
            Dictionary<string, Dictionary<string, OeeReportModel>> result =
                new Dictionary<string, Dictionary<string, OeeReportModel>>();
            foreach (CrossRefModel child in reportCrossRefModel.Children)
            {
                Dictionary<string, OeeReportModel> sheetItem=new Dictionary<string, OeeReportModel>();
                foreach (CrossRefModel sheetChild in child.Children)
                {
                    foreach (CrossRefModel cellItem in sheetChild.Children)
                    {
                        if (cellItem.ModelInfo.TypeInfo.DisplayType.Equals("OEE"))
                        {
                            OeeReportModel oeeReport = new OeeReportModel();
                            oeeReport.PlanList=new List<PlanItem>();
                            oeeReport.UnPlanList=new List<PlanItem>();
                            // Five null slots are added first so plan entries can be assigned by
                            // index. Valid indices are therefore 0 to 4; any other index throws
                            // ArgumentOutOfRangeException.
                            for (int i = 0; i < 5; i++)
                            {
                                oeeReport.PlanList.Add(null);
                                oeeReport.UnPlanList.Add(null);
                            }
                            foreach (CrossRefModel itemProperty in cellItem.Children)
                            {
                                // Each property child is matched by exact, case-sensitive name.
                                // Unrecognised names are ignored, and a repeated name overwrites
                                // the earlier value.
                                if ("TotalTime".Equals(itemProperty.Name))
                                {
                                    oeeReport.TotalPlanWorkTime = itemProperty.ModelInfo.Text;
                                }
                                if ("TaktTime".Equals(itemProperty.Name))
                                {
                                    oeeReport.ProuctionCycle = itemProperty.ModelInfo.Text;
                                }
                                if ("PassedNum".Equals(itemProperty.Name))
                                {
                                    oeeReport.QuantityOfQualifiedProduct = itemProperty.ModelInfo.Text;
                                }
                                if ("FailedNum".Equals(itemProperty.Name))
                                {
                                    oeeReport.QuantityOfNonconformingProducts = itemProperty.ModelInfo.Text;
                                }
                                if ("TimeUtilization".Equals(itemProperty.Name))
                                {
                                    oeeReport.TimeVibrationRateName = itemProperty.ModelInfo.Text;
                                }
                                if ("PerformanceUtilization".Equals(itemProperty.Name))
                                {
                                    oeeReport.PerformanceVibrationRateName = itemProperty.ModelInfo.Text;
                                }
                                if ("PassedYield".Equals(itemProperty.Name))
                                {
                                    oeeReport.YieldRateName = itemProperty.ModelInfo.Text;
                                }
                                if ("OEE".Equals(itemProperty.Name))
                                {
                                    oeeReport.OeeName = itemProperty.ModelInfo.Text;
                                }
                                if ("PlanList".Equals(itemProperty.Name))
                                {
                                    foreach (CrossRefModel plan in itemProperty.Children)
                                    {
                                        // int.Parse throws FormatException when a plan child's
                                        // name is not a number.
                                        int index = int.Parse(plan.Name);

                                        // For example, a child named "2" with text T sets
                                        // PlanList[2] to a PlanItem whose PlanTime is T. Slots
                                        // with no matching child stay null.
                                        oeeReport.PlanList[index] = new PlanItem { PlanTime = plan.ModelInfo.Text};
                                    }
                                }

                                if ("UnPlanList".Equals(itemProperty.Name))
                                {
                                    foreach (CrossRefModel plan in itemProperty.Children)
                                    {
                                        int index = int.Parse(plan.Name);
                                        // Filled the same way as PlanList, in its own five-slot
                                        // list.
                                        oeeReport.UnPlanList[index] = new PlanItem{PlanTime = plan.ModelInfo.Text};
                                    }
                                }

                            }
                            // Keyed by sheet name, so each sheet can carry at most one OEE model.
                            sheetItem.Add(sheetChild.Name, oeeReport);
                        }
                    }
                }
                // Added even when the dictionary is empty, so the key set covers every report
                // child, the same set ConvertFromTreeNodeToDictionary produces.
                result.Add(child.Name,sheetItem);
            }
            return result;
        }
    }
}
