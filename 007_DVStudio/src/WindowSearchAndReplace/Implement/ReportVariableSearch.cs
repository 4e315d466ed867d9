/*
 * Builds cross-reference trees for the Search and Replace window: one root node with a child for
 * each report template file that uses variables or history-storage references, then sheet nodes,
 * then cell nodes. Each public search method collects report controls in the same way. It takes
 * the controls already open through SearchAndReplaceHelper.OpenedReportControl, adds a freshly
 * loaded control for each other template path the Report applet lists whose file exists, and then
 * asks CommandHelper which names each control uses. The private builders turn CommandHelper's
 * sheet-to-cells dictionaries into node subtrees, which are passed to
 * SearchAndReplaceHelper.MergeTreeHelper with the report node.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LantaDex.HMI.Core.Core;
using DIAView.Common.CrossReferenceModel.Model;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Commands;
using LantaDex.ReportComponent.Interfaces;
using LantaDex.ReportComponent.SerializeTemplate;
using DVStudio.WindowSearchAndReplace.Helper;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.Report;
using DVStudio.WindowSearchAndReplace.Interface;
using LantaDex.HMI.Report;
using LantaDex.HMI.Core.Common;
using DVStudio.Resources;

namespace DVStudio.WindowSearchAndReplace.Implement
{
    /// <summary>
    /// Holds no fields, so every call rebuilds its tree from the current project and open editors,
    /// and calls share no state.
    /// </summary>
    public class ReportVariableSearch : ISearch
    {
        public ReportVariableSearch()
        {

        }

        /// <summary>
        /// Makes the per-template node, using the file name without directory or extension as both
        /// Name and DisplayName; for example, a path ending in Monthly.tpl gives "Monthly".
        /// </summary>
        private CrossRefModel CreateCrossModel(string name)
        {
            return new CrossRefModel()
            {
                Name = Path.GetFileNameWithoutExtension(name),
                ModelInfo = new ModelInfo()
                {
                    IsObj = true,
                    TypeInfo = new TypeInfo()
                    {
                        DisplayName = Path.GetFileNameWithoutExtension(name),
                        DisplayType = "Report",
                        CrossRefType = CrossRefType.Report
                    }
                }
            };
        }
        /// <summary>
        /// Runs the same steps as SearchVariable, line for line, returning the variable tree, or
        /// null when any step throws.
        /// </summary>
        public CrossRefModel Search()
        {
            try
            {
                // Starts empty so that, without a Report applet, only the already opened report
                // controls are searched.
                Dictionary<string, string> relations = new Dictionary<string, string>();
                // The as cast yields null when the "Report" entry is not a ReportApplet, which the
                // check below handles.
                ReportApplet reportApp = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Report"] as
                    ReportApplet;
                if (reportApp != null)
                {
                    relations = reportApp.GetReportTemplates();
                }
                // Open editors come first in reportControls, and their paths are kept so the same
                // template is not loaded a second time.
                List<string> openPath = new List<string>();
                List<DiaViewMainControl> reportControls = new List<DiaViewMainControl>();
                foreach (DiaViewMainControl control in SearchAndReplaceHelper.OpenedReportControl)
                {
                    openPath.Add(control.OpenFileName);
                    reportControls.Add(control);
                }
                foreach (KeyValuePair<string, string> kvp in relations)
                {
                    // Only the dictionary values (file paths) are used; Contains is an exact
                    // string comparison, so a template counts as already open only when its path
                    // string is identical to an open control's OpenFileName.
                    if (!openPath.Contains(kvp.Value) && File.Exists(kvp.Value))
                    {
                        // The data source is attached before OpenFileForDataTemplate loads the
                        // template into this new, unshown control.
                        DiaViewMainControl control = new DiaViewMainControl();
                        control.OpenFileName = kvp.Value;
                        control.SetExternDataSource(new ExternData(HmiManager.GetInstance().CommonConversion));
                        CommandHelper.OpenFileForDataTemplate(control, kvp.Value);
                        reportControls.Add(control);
                    }
                }
                // Name stays the fixed "Report" while the shown DisplayName comes from the
                // localized resource.
                CrossRefModel root = new CrossRefModel()
                {
                    Name = "Report",
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo()
                        {
                            CrossRefType = CrossRefType.Report,
                            DisplayName = Resource.DVStudio_SearchAndReplace_Report,
                            DisplayType = "ReportRoot"
                        }
                    }
                };
                foreach (DiaViewMainControl control in reportControls)
                {
                    // The one-argument overload returns the list of variable names used in the
                    // template. A null list skips the template, while an empty list still adds a
                    // report node with no children.
                    List<string> variables = CommandHelper.HasOpenTemplateForVariable(control);
                    if (variables != null)
                    {
                        CrossRefModel reportModel = CreateCrossModel(control.OpenFileName);
                        // Distinct means a variable referenced in several cells is queried and
                        // merged only once.
                        foreach (string va in variables.Distinct())
                        {
                            // The two-argument overload returns, for this variable, a dictionary
                            // from sheet name to the cells that reference it.
                            Dictionary<string, List<CellInfo>> cellInfos = CommandHelper.HasOpenTemplateForVariable(control, va);
                            CrossRefModel variableModel = GetReportVariableModel(cellInfos);
                            // GetReportVariableModel never returns null, but its Children is empty
                            // when the dictionary was null or empty, and then nothing is merged.
                            if (variableModel != null && variableModel.Children.Count != 0)
                            {
                                foreach (CrossRefModel m in variableModel.Children)
                                {
                                    // Each sheet node is passed to MergeTreeHelper with the report
                                    // node as target, so sheets found for different variables are
                                    // combined there, not appended blindly.
                                    SearchAndReplaceHelper.MergeTreeHelper(m, reportModel);
                                }
                            }
                        }
                        root.Children.Add(reportModel);
                    }
                }
                // The root is returned even when no template matched, in which case it has no
                // children.
                return root;
            }
            catch (Exception e)
            {
                // Any exception is logged and null is returned, discarding the partly built tree;
                // callers must handle a null result.
                CoreLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Wraps one sheet node per dictionary key in a throwaway container node; only the
        /// container's Children are used by callers.
        /// </summary>
        private CrossRefModel GetReportVariableModel(Dictionary<string, List<CellInfo>> cellInfos)
        {
            CrossRefModel cross = new CrossRefModel();
            if (cellInfos != null && cellInfos.Count > 0)
            {
                foreach (KeyValuePair<string, List<CellInfo>> kvp in cellInfos)
                {
                    // A sheet node is added even when its cell list is null or empty, in which
                    // case it has no children.
                    CrossRefModel sheetModel = new CrossRefModel() { Name = kvp.Key, ModelInfo = new ModelInfo() { IsObj = true, TypeInfo = new TypeInfo() { DisplayName = kvp.Key, DisplayType = "Sheet", CrossRefType = CrossRefType.Report } } };
                    cross.Children.Add(sheetModel);
                    // The cell builder returns null for a null or empty list, which the check
                    // below treats as no cells.
                    CrossRefModel vaModel = GetReportVariableModelByCellInfo(kvp.Value);
                    if (vaModel != null && vaModel.Children.Count != 0)
                    {
                        foreach (CrossRefModel m in vaModel.Children)
                        {
                            sheetModel.Children.Add(m);
                        }
                    }
                }
            }
            return cross;
        }

        /// <summary>
        /// Same as GetReportVariableModel except that it builds cells through
        /// GetReportHistStorgeVarModelByCellInfo; its result is used only by SearchHistStorage.
        /// </summary>
        private CrossRefModel GetReportHistStorgeVarModel(Dictionary<string, List<CellInfo>> cellInfos)
        {
            CrossRefModel cross = new CrossRefModel();
            if (cellInfos != null && cellInfos.Count > 0)
            {
                foreach (KeyValuePair<string, List<CellInfo>> kvp in cellInfos)
                {
                    CrossRefModel sheetModel = new CrossRefModel() { Name = kvp.Key, ModelInfo = new ModelInfo() { IsObj = true, TypeInfo = new TypeInfo() { DisplayName = kvp.Key, DisplayType = "Sheet", CrossRefType = CrossRefType.Report } } };
                    cross.Children.Add(sheetModel);
                    CrossRefModel vaModel = GetReportHistStorgeVarModelByCellInfo(kvp.Value);
                    if (vaModel != null && vaModel.Children.Count != 0)
                    {
                        foreach (CrossRefModel m in vaModel.Children)
                        {
                            sheetModel.Children.Add(m);
                        }
                    }
                }
            }
            return cross;
        }

        /// <summary>
        /// Turns each CellInfo into a leaf node. Unlike sheet and report nodes, leaf nodes have
        /// IsObj false and CrossRefType.Value, and the cell's content is carried in Text.
        /// </summary>
        private CrossRefModel GetReportVariableModelByCellInfo(List<CellInfo> cellInfos)
        {
            if (cellInfos != null && cellInfos.Count > 0)
            {
                CrossRefModel cross = new CrossRefModel();
                foreach (CellInfo info in cellInfos)
                {
                    // Name and DisplayName are "(" + RowIndex + "," + NumberToChar(ColumnIndex) +
                    // ")"; for RowIndex 3 the result starts "(3," and ends ")", with
                    // NumberToChar's output between them.
                    CrossRefModel m = new CrossRefModel()
                    {
                        Name = "(" + info.RowIndex + "," + SearchAndReplaceHelper.NumberToChar(info.ColumnIndex) + ")",
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = info.Value,
                            TypeInfo = new TypeInfo()
                            {
                                DisplayName = "(" + info.RowIndex + "," + SearchAndReplaceHelper.NumberToChar(info.ColumnIndex) + ")",
                                DisplayType = "Cell",
                                CrossRefType = CrossRefType.Value
                            }
                        }
                    };
                    cross.Children.Add(m);
                }
                return cross;
            }

            // Null rather than an empty node, so callers must check for null before reading
            // Children.
            return null;
        }

        /// <summary>
        /// Builds the same cell nodes as GetReportVariableModelByCellInfo, and also returns null
        /// for a null or empty list.
        /// </summary>
        private CrossRefModel GetReportHistStorgeVarModelByCellInfo(List<CellInfo> cellInfos)
        {
            if (cellInfos != null && cellInfos.Count > 0)
            {
                CrossRefModel cross = new CrossRefModel();
                foreach (CellInfo info in cellInfos)
                {
                    CrossRefModel m = new CrossRefModel()
                    {
                        Name = "(" + info.RowIndex + "," + SearchAndReplaceHelper.NumberToChar(info.ColumnIndex) + ")",
                        ModelInfo = new ModelInfo()
                        {
                            IsObj = false,
                            Text = info.Value,
                            TypeInfo = new TypeInfo()
                            {
                                DisplayName = "(" + info.RowIndex + "," + SearchAndReplaceHelper.NumberToChar(info.ColumnIndex) + ")",
                                DisplayType = "Cell",
                                CrossRefType = CrossRefType.Value
                            }
                        }
                    };
                    cross.Children.Add(m);
                }
                return cross;
            }

            return null;
        }

        /// <summary>
        /// Builds the history-storage tree with the same control collection and the same root as
        /// Search. It is stricter about which templates it keeps, and it also merges each sheet
        /// node's GetOeeCross result.
        /// </summary>
        public CrossRefModel SearchHistStorage()
        {
            try
            {
                Dictionary<string, string> relations = new Dictionary<string, string>();
                ReportApplet reportApp = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Report"] as
                    ReportApplet;
                if (reportApp != null)
                {
                    relations = reportApp.GetReportTemplates();
                }
                List<string> openPath = new List<string>();
                List<DiaViewMainControl> reportControls = new List<DiaViewMainControl>();
                foreach (DiaViewMainControl control in SearchAndReplaceHelper.OpenedReportControl)
                {
                    openPath.Add(control.OpenFileName);
                    reportControls.Add(control);
                }
                foreach (KeyValuePair<string, string> kvp in relations)
                {
                    if (!openPath.Contains(kvp.Value) && File.Exists(kvp.Value))
                    {
                        DiaViewMainControl control = new DiaViewMainControl();
                        control.OpenFileName = kvp.Value;
                        control.SetExternDataSource(new ExternData(HmiManager.GetInstance().CommonConversion));
                        CommandHelper.OpenFileForDataTemplate(control, kvp.Value);
                        reportControls.Add(control);
                    }
                }
                CrossRefModel root = new CrossRefModel()
                {
                    Name = "Report",
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo()
                        {
                            CrossRefType = CrossRefType.Report,
                            DisplayName = Resource.DVStudio_SearchAndReplace_Report,
                            DisplayType = "ReportRoot"
                        }
                    }
                };
                // Open controls are searched first, then the controls loaded above from template
                // files.
                foreach (DiaViewMainControl control in reportControls)
                {
                    // The history-storage overload is used here instead of
                    // HasOpenTemplateForVariable.
                    List<string> variables = CommandHelper.HasOpenTemplateForHisStorage(control);
                    // Unlike Search, an empty list skips the template, so no empty report node is
                    // added.
                    if (variables != null && variables.Count != 0)
                    {
                        // The template is kept only if at least one returned name is not null,
                        // empty or whitespace. A list such as ["", " "] leaves emptyFlag true and
                        // the template is skipped.
                        bool emptyFlag = true;
                        foreach (var item in variables)
                        {
                            if (!string.IsNullOrWhiteSpace(item))
                            {
                                emptyFlag = false;
                            }
                        }
                        if (!emptyFlag)
                        {
                            CrossRefModel reportModel = CreateCrossModel(control.OpenFileName);
                            // Blank names that survived the check above are still queried here;
                            // only exact duplicates are removed.
                            foreach (var va in variables.Distinct())
                            {
                                // Returns, for this history-storage name, a dictionary from sheet
                                // name to the cells that use it.
                                Dictionary<string, List<CellInfo>> cellInfos = CommandHelper.HasOpenTemplateForHisStorage(control, va);
                                CrossRefModel histStorgeVarModel = GetReportHistStorgeVarModel(cellInfos);
                                if (histStorgeVarModel != null && histStorgeVarModel.Children.Count != 0)
                                {
                                    foreach (CrossRefModel m in histStorgeVarModel.Children)
                                    {
                                        SearchAndReplaceHelper.MergeTreeHelper(m, reportModel);
                                    }
                                }
                            }
                            // Runs after every name has been merged, so it iterates the report
                            // node's final children and passes each child's Name to GetOeeCross.
                            foreach (var va in reportModel.Children)
                            {
                                CrossRefModel model = CommandHelper.GetOeeCross(control, va.Name);
                                // A null result means nothing is merged into that child.
                                if (model != null)
                                {
                                    SearchAndReplaceHelper.MergeTreeHelper(model, va);
                                }
                            }
                            // The report node is added even if the merges above gave it no
                            // children, as long as the name list passed the blank check.
                            root.Children.Add(reportModel);
                        }
                    }
                }
                return root;
            }
            catch (Exception e)
            {
                // As in Search, the exception is logged and null is returned instead of a partial
                // tree.
                CoreLogger.Error(e);
                return null;
            }
        }

        /// <summary>
        /// Gives the same result as Search, from an identical body; changing one without the other
        /// makes the two entry points return different trees.
        /// </summary>
        public CrossRefModel SearchVariable()
        {
            try
            {
                // Stays empty when the Report applet is absent, so only open controls are
                // searched.
                Dictionary<string, string> relations = new Dictionary<string, string>();
                ReportApplet reportApp = ProjectManager.CreateInstance().CurrentProject.ServerApplets["Report"] as
                    ReportApplet;
                if (reportApp != null)
                {
                    relations = reportApp.GetReportTemplates();
                }
                List<string> openPath = new List<string>();
                List<DiaViewMainControl> reportControls = new List<DiaViewMainControl>();
                foreach (DiaViewMainControl control in SearchAndReplaceHelper.OpenedReportControl)
                {
                    openPath.Add(control.OpenFileName);
                    reportControls.Add(control);
                }
                foreach (KeyValuePair<string, string> kvp in relations)
                {
                    // The same exact-path check as in Search keeps an open template from being
                    // loaded twice.
                    if (!openPath.Contains(kvp.Value) && File.Exists(kvp.Value))
                    {
                        DiaViewMainControl control = new DiaViewMainControl();
                        control.OpenFileName = kvp.Value;
                        control.SetExternDataSource(new ExternData(HmiManager.GetInstance().CommonConversion));
                        CommandHelper.OpenFileForDataTemplate(control, kvp.Value);
                        reportControls.Add(control);
                    }
                }
                CrossRefModel root = new CrossRefModel()
                {
                    Name = "Report",
                    ModelInfo = new ModelInfo()
                    {
                        IsObj = true,
                        TypeInfo = new TypeInfo()
                        {
                            CrossRefType = CrossRefType.Report,
                            DisplayName = Resource.DVStudio_SearchAndReplace_Report,
                            DisplayType = "ReportRoot"
                        }
                    }
                };
                foreach (DiaViewMainControl control in reportControls)
                {
                    List<string> variables = CommandHelper.HasOpenTemplateForVariable(control);
                    // Only null skips a template here, so a template with an empty variable list
                    // still gets a childless report node.
                    if (variables != null)
                    {
                        CrossRefModel reportModel = CreateCrossModel(control.OpenFileName);
                        foreach (string va in variables.Distinct())
                        {
                            // Returns the sheet-to-cells dictionary for this variable; a null or
                            // empty result adds no sheets.
                            Dictionary<string, List<CellInfo>> cellInfos = CommandHelper.HasOpenTemplateForVariable(control, va);
                            CrossRefModel variableModel = GetReportVariableModel(cellInfos);
                            if (variableModel != null && variableModel.Children.Count != 0)
                            {
                                foreach (CrossRefModel m in variableModel.Children)
                                {
                                    SearchAndReplaceHelper.MergeTreeHelper(m, reportModel);
                                }
                            }
                        }
                        root.Children.Add(reportModel);
                    }
                }
                return root;
            }
            catch (Exception e)
            {
                // Logs the exception and returns null, so the caller receives no tree at all.
                CoreLogger.Error(e);
                return null;
            }
        }

    }
}
