/*
 * Prepares and runs report queries for a workbook view. ParseReportContent scans each sheet
 * model's formula cells and stores de-duplicated query fields and types, rule names and a show
 * flag on the model. GetTable then joins those lists into an applet service query and keeps the
 * result in Data. The Query methods fill Data from system events, operations or alarms and push it
 * to the view as a sheet. The other helpers list templates, rewrite a cell's variable path,
 * compute column statistics and put current values into template formulas. The applet service is
 * created lazily and reused.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System;
using DIAView.Common;
using DIAView.Common.ModelConfig.ValueType.History;
using LantaDex.HMI.DataSources.Applet;
using LantaDex.ReportComponent;
using LantaDex.HMI.Core.Common;
using LantaDex.HMI.Report.Interface;
using System.Windows;
using LantaDex.ReportComponent.SerializeTemplate;
using LantaDex.ReportComponent.Commands;
using LantaDex.HMI.DataSources.Interface;
using System.Text.RegularExpressions;
using LantaDex.RENNOTIX.BB;

namespace LantaDex.HMI.Report.Implement
{

    /// <summary>
    /// Holds the view it works for and the last table it fetched; methods that read the view must
    /// not run after Dispose clears it.
    /// </summary>
    internal class DataLogic : LantaDex.HMI.Report.Interface.IDataLogic
    {
        private IAppletService _service;
        private IWorkBookOperate _viewAction;
        public IAppletService Service
        {
            get { return _service ?? (_service = ServiceFactory.GetServiceFactory().GetAppletService()); }
        }
        public DataLogic(IWorkBookOperate action)
        {
            _viewAction = action;
        }

        public void Dispose()
        {
            _viewAction = null;
        }

        /// <summary>
        /// Last table produced by GetTable or a Query method; the model-based GetTable leaves it
        /// unchanged when the service returns null.
        /// </summary>
        public DataTable Data{get;set;}
        public void ParseReportContent(List<ModelObject> reportBindModel)
        {
            if (reportBindModel == null || reportBindModel.Count == 0)
            {
                return;
            }
            for (int i = 0; i < reportBindModel.Count; i++)
            {
                ParseReportContent(reportBindModel[i]);
            }
        }
        public void ParseReportContent(ModelObject mo)
        {
            if (mo == null)
            {
                return;
            }
            List<QueryConditionSetting> conditions = new List<QueryConditionSetting>();
            List<string> rulers = new List<string>();
            // Starts at 1 and, because it is combined with &=, drops to 0 for good once any
            // VarRecord condition is added; fields "A.x" then "VarRecord.T.v" give 1, 1, 0, so
            // IsShowFlag ends false.
            int flag = 1;
            foreach (var cell in mo.Cells)
            {
                if (!string.IsNullOrEmpty(cell.Value) && cell.Value.Length >= 1)
                {
                    string condition = string.Empty, firstChr = cell.Value.Substring(0, 1);
                    if (firstChr == "=" || firstChr == "#")
                    {
                        condition = ParseHistoryVariableUtil.GetFieldFromTag(cell.Value.Substring(1));
                        string cType = ParseHistoryVariableUtil.GetFieldTypeFromTag(cell.Value.Substring(1));
                        // A cell counts only when both a field and a type can be read from the
                        // text after its first character.
                        if (!string.IsNullOrEmpty(condition) && !string.IsNullOrEmpty(cType))
                        {
                            if (condition.StartsWith("VarRecord."))
                            {
                                // Takes the second dot-separated segment, so
                                // "VarRecord.Tank.Level" gives "Tank".
                                string varPath = condition.Split('.')[1];
                                string ruleName = Service.GetAllRulesbyVar(varPath);
                                // Rule names come back comma-separated and are gathered only for
                                // non-BOOL variables; duplicates are removed when the model is
                                // filled.
                                if (Service.GetVarType(varPath) != VarType.BOOL && !string.IsNullOrEmpty(ruleName))
                                {
                                    rulers.AddRange(ruleName.Split(','));
                                }
                            }


                            // De-duplicates by the field and type pair, so one field with two
                            // types gives two entries; the show flag changes only for new entries.
                            if (!conditions.Exists(w => w.Conditon == condition && w.Types == cType))
                            {
                                conditions.Add(new QueryConditionSetting { Conditon = condition, Types = cType });
                                flag &= condition.StartsWith("VarRecord.") ? 0 : 1;
                            }
                        }
                    }
                }
            }
            // Conditions and Types are parallel lists, where index i of one belongs with index i
            // of the other, and GetTable keeps that order when it joins them.
            mo.Conditions = conditions.Select(tt => tt.Conditon).ToList();
            mo.Types = conditions.Select(tt => tt.Types).ToList();
            mo.Rulers = rulers.Distinct().ToList();
			mo.IsShowFlag = flag > 0;
        }

        /// <summary>
        /// Needs a model already run through ParseReportContent, since the query is built from its
        /// Conditions and Types lists.
        /// </summary>
        public DataTable GetTable(ModelObject reportBindModel, DateTime startTime, DateTime endTime, long intervalTime,
            string others)
        {
            if (reportBindModel == null)
            {
                return null;
            }
            DateTime now = DateTime.Now;
            CoreLogger.Trace("### HMI GetTable Start");

            // The view's current sort order is applied to the service before every query.
            this.Service.SetQueryOrder(_viewAction.OrderIndex);
            List<string> variablePathList = new List<string>(reportBindModel.Conditions);
            List<string> variableTypeList = new List<string>(reportBindModel.Types);
            var dt = Service.GetTable(startTime, endTime, intervalTime, string.Join(",", variablePathList.ToArray()),
                others, string.Join(",", variableTypeList.ToArray()));
            CoreLogger.Trace("### HMI GetTable End" + (DateTime.Now - now).TotalMilliseconds + "ms");
            if (dt == null)
            {
                return null;
            }
            dt.TableName = reportBindModel.SheetName;
            Data = dt;
            return dt;
        }

        /// <summary>
        /// Takes ready-made comma lists instead of a model; the unit is also set, and Data is
        /// overwritten even by a null result.
        /// </summary>
        public DataTable GetTable(DateTime startTime, DateTime endTime, long intervalTime, string variablePaths,string variableType, string others,string unit)
        {
            DateTime now = DateTime.Now;
            CoreLogger.Trace("### HMI GetTable Start");
            this.Service.SetQueryOrder(_viewAction.OrderIndex);
            this.Service.SetQueryUnit(unit);
            Data = Service.GetTable(startTime, endTime, intervalTime, variablePaths,
                others,variableType);
            CoreLogger.Trace("### HMI GetTable End" + (DateTime.Now - now).TotalMilliseconds + "ms");
            return Data;
        }

        public void QuerySystemEvent(DateTime start, DateTime end)
        {
            // Each Query method replaces Data and then writes it to the view through
            // DataTableToXls.
            Data = Service.GetSystemEvent(start, end, _viewAction.DateTimeFormat);
            _viewAction.DataTableToXls(Data);
        }

        public void QueryHistoryOperation(DateTime start, DateTime end, string opVarialbePath)
        {
            Data = Service.GetHistoryOperation(start, end, opVarialbePath, "");
            _viewAction.DataTableToXls(Data);
        }

        public void QueryAlarmData(DateTime start, DateTime end)
        {
            Data = Service.GetAlarmData(start, end, _viewAction.DateTimeFormat);
            if (Data != null)
            {
                for (int i = 0; i < Data.Rows.Count; i++)
                {
                    // Columns 2 and 3 are read by position as date-times; a value earlier than ten
                    // years before now is replaced by an empty string, and DBNull is left as it
                    // is.
                    if (Data.Rows[i][2] != DBNull.Value)
                    {
                        if (Convert.ToDateTime(Data.Rows[i][2]) < DateTime.Now.AddYears(-10))
                        {
                            Data.Rows[i][2] = "";
                        }

                    }
                    if (Data.Rows[i][3] != DBNull.Value)
                    {
                        if (Convert.ToDateTime(Data.Rows[i][3]) < DateTime.Now.AddYears(-10))
                        {
                            Data.Rows[i][3] = "";
                        }
                    }
					// Column 7 is converted to text and passed through
					// MultiLanguageHelper.GetValueOrResource before export.
					Data.Rows[i][7] = MultiLanguageHelper.GetValueOrResource(Data.Rows[i][7].ToString());
                }
            }
            _viewAction.DataTableToXls(Data);

        }

        public string GetProjectReportTemplates()
        {
            string names = string.Empty;
            string[] reportNames = Service.GetReportNames();
            if (reportNames == null || reportNames.Length == 0)
            {
                return "";
            }
            foreach (string name in reportNames)
            {
                names += (name + ",");
            }
            // Names are joined with a trailing comma that is then cut off: {"A","B"} gives "A,B,"
            // and returns "A,B"; no names gives an empty string.
            return names.Substring(0, names.Length - 1);
        }

        public void ChangeVariablePath(List<ModelObject> reportBindModel, int rowIndex, int columnIndex, string variablePath)
        {
            // Only the model of the view's active sheet is changed; an active index past the end
            // of the list makes the call do nothing.
            if (_viewAction.ActiveSheet > reportBindModel.Count - 1)
            {
                return;
            }
            ModelObject mo = reportBindModel[_viewAction.ActiveSheet];
            CellInfo cell = mo.Cells.Find(w => w.RowIndex == rowIndex && w.ColumnIndex == columnIndex);
            if (cell != null && !string.IsNullOrEmpty(cell.Value))
            {
                string firstChr = cell.Value.Substring(0, 1);
                if (firstChr == "=" || firstChr == "#")
                {
                    string field = ParseHistoryVariableUtil.GetFieldFromTag(cell.Value.Substring(1));
                    if (!string.IsNullOrEmpty(field))
                    {
                        // Replace changes every occurrence of the old text in the cell, not just
                        // the first.
                        cell.Value = cell.Value.Replace(field, variablePath);
                    }
                    // The updated text is examined again through GetVariablePathFromTag, and
                    // whatever that returns is replaced as well.
                    field = ParseHistoryVariableUtil.GetVariablePathFromTag(cell.Value);
                    if (!string.IsNullOrEmpty(field))
                    {
                        cell.Value = cell.Value.Replace(field, variablePath);
                    }
                }
            }
            // Reparsing refreshes the model's Conditions, Types, Rulers and show flag; it runs
            // even when no cell matched.
            ParseReportContent(mo);
        }

        /// <summary>
        /// Column and function lists are comma-separated and paired by position. For example,
        /// "Temp,1" with "avg,max" gives something like "21.5,3.2". A column whose value fails gives
        /// an empty entry. Null is returned when no listed column is found.
        /// </summary>
        public string GetDataColumnStaticsValue(DataTable dt, string columName, string functionName)
        {
            if (string.IsNullOrEmpty(columName) || dt == null || dt.Rows.Count == 0)
            {
                return null;
            }
            // Spaces are stripped from both lists, so "Temp, 1" and "Temp,1" are the same request.
            columName = columName.Replace(" ", "");
            functionName = functionName.Replace(" ", "");
            string[] columNames = columName.Split(',');
            string[] functionNames = functionName.Split(',');
            if (columNames.Length == 0 || functionNames.Length == 0 || columNames.Length != functionNames.Length)
            {
                return null;
            }
            List<string> r = new List<string>();

            object result = new object();
            for (int i = 0; i < columNames.Length; i++)
            {
                string columnName = columNames[i];
                if (string.IsNullOrEmpty(columnName))
                {
                    continue;
                }
                int colIndex = -1;
                // A token that parses as an in-range index is mapped to that column's name first,
                // so "1" means the second column even if some column is named "1"; a token that
                // names no column adds nothing to the result.
                if (int.TryParse(columnName, out colIndex) && colIndex >= 0 && colIndex < dt.Columns.Count)
                {
                    columnName = dt.Columns[colIndex].ColumnName;
                }
                if (dt.Columns.Contains(columnName))
                {
                    try
                    {
                        if (dt.Columns[columnName].DataType == typeof(string))
                        {
                            // Text columns drop "--" entries and parse the rest as double; a value
                            // that won't parse, or Min, Max or Average over no values, throws into
                            // the catch below, while Sum over no values gives 0.
                            List<double> dv = dt.AsEnumerable().Select(d => d.Field<string>(columnName))
                                .ToList().Where(ee => ee != "--").Select(ee => double.Parse(ee)).ToList();
                            // An unknown function name ends the whole call with null, even when
                            // earlier columns already produced values.
                            switch (functionNames[i].ToLower())
                            {
                                case "min":
                                    result = dv.Min();
                                    break;
                                case "max":
                                    result = dv.Max();
                                    break;
                                case "avg":
                                    result = dv.Average();
                                    break;
                                case "sum":
                                    result = dv.Sum();
                                    break;
                                default:
                                    return null;

                            }
                        }
                        else
                        {
                            switch (functionNames[i].ToLower())
                            {
                                case "min":
                                    // Typed columns use DataTable.Compute; the name is wrapped in
                                    // brackets so names with spaces or symbols still parse.
                                    result = dt.Compute("min([" + columnName + "])", "");
                                    break;
                                case "max":
                                    result = dt.Compute("max([" + columnName + "])", "");
                                    break;
                                case "avg":
                                    result = dt.Compute("avg([" + columnName + "])", "");
                                    break;
                                case "sum":
                                    result = dt.Compute("sum([" + columnName + "])", "");
                                    break;
                                default:
                                    return null;
                            }
                        }


                        // Compute gives DBNull for a column with no values, which adds an empty
                        // entry because DBNull prints as an empty string.
                        if (result != null)
                        {
                            r.Add(result.ToString());
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failed column is reported in a message box and keeps its position in
                        // the result with an empty value, so later values stay paired.
                        MessageBox.Show(ex.Message);
                        r.Add(string.Empty);
                    }
                }

            }
            if (r.Count > 0)
            {
                return string.Join(",", r);
            }
            return null;
        }

        public List<ModelObject> ReplaceCellVariableToControl()
        {
            // Reads the template from the view's TemplateFullPath and returns its sheet models
            // with placeholders replaced, or null when it has no sheets.
            var m = ReportTemplateSerializer.DeserializeReportTemplateConfig(_viewAction.TemplateFullPath).SheetModelObjects;
            if (m == null || m.Count == 0)
            {
                return null;
            }
            foreach (ModelObject obj in m)
            {
                foreach (CellInfo cell in obj.Cells)
                {
                    string cellText = cell.Value;
                    if (string.IsNullOrEmpty(cellText) || cellText.Length < 1)
                    {
                        continue;
                    }

                    if (cellText.StartsWith("=") || cellText.StartsWith("#"))
                    {
                        // Matches one or more = or # signs followed by GetNumValue with a quoted
                        // argument containing no =; the whole call text is captured as "type" so
                        // it can be replaced.
                        MatchCollection matches = new Regex(@"(?<type>[=#]+GetNumValue\((['""]+)([^=]+)(['""]+)\))").Matches(cellText);
                        foreach (Match match in matches)
                        {
                            string type = match.Groups["type"].Value;

                            string variableValue = ParseHistoryVariableUtil.GetVariablePathFromTag(type);
                            if (variableValue == "TriggerTime")
                            {
                                // An empty format gives the current year minus 1911 followed by a
                                // two-digit month and a two-digit day; otherwise the view's format
                                // string is used.
                                if (_viewAction.DateTimeFormat == "")
                                {
                                    cellText = cellText.Replace(type,
                                        (DateTime.Now.Year - 1911).ToString() + DateTime.Now.Month.ToString().PadLeft(2, '0') +
                                        DateTime.Now.Day.ToString().PadLeft(2, '0'));
                                }
                                else
                                {
                                    cellText = cellText.Replace(type,
                                        DateTime.Now.ToString(_viewAction.DateTimeFormat));
                                }

                            }
                            else
                            {
                                // Any other path is replaced by its current value; when the
                                // service returns null, the call text stays in the cell.
                                object currentValue = Service.GetCurrentData(variableValue);
                                
                                if (currentValue != null)
                                {
                                    cellText = cellText.Replace(type, currentValue.ToString());
                                }
                            }
                        }
                        // Only cells starting with = or # are written back; Replace swaps every
                        // copy of a matched call, so a repeated call is fully handled by its first
                        // match.
                        cell.Value =cellText;
                    }
                }
            }
            return m;
        }
    }
}
