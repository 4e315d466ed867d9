/*
 * Adapts the project's ICommonConversion service to the report component's IExternDataSource
 * shapes. Real-time variables are copied into report Node objects: groups are copied as whole
 * trees and source entries only at their top level. History variable dictionaries become
 * HistoryVariableEntity collections, and group DataTables become HistoryVariableGroupEntity lists.
 * Several members pass service results through unchanged. Empty-input handling differs by member:
 * one returns null while the shared parsers return empty collections.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Windows;
using DIAView.Common;
using LantaDex.HMI.Core.Core;
using LantaDex.ReportComponent;
using LantaDex.ReportComponent.Interfaces;
using HistoryVariableEntity = LantaDex.ReportComponent.Interfaces.HistoryVariableEntity;

namespace LantaDex.HMI.Report
{
    public class ExternData : IExternDataSource
    {
        /// <summary>
        /// Every member reads through this service, and no results are cached between calls.
        /// </summary>
        private readonly ICommonConversion _commononversion;

        public ExternData(ICommonConversion commonversion)
        {
            _commononversion = commonversion;
        }

        private string ProjectDirectory()
        {
            return _commononversion.GetProjectPath();
        }

        public ExternVariableInfo GetExternRealTimeVariables()
        {
            var eh = new ExternVariableInfo();

            CoreExternVariableInfo cexvar = _commononversion.GetVaraiblesForProject();

            // When the service returns null, neither list is assigned and eh is returned as it was
            // constructed.
            if (cexvar != null)
            {
                eh.SourceChilds = new List<Node>();
                eh.GroupNames = new List<Node>();

                // Only the top-level fields of source entries are copied. Their child nodes are
                // not walked, unlike the groups below.
                cexvar.SourceChilds.ForEach((w) =>
                {
                    eh.SourceChilds.Add(new Node { Name = w.Name, Level = w.Level, ParentPath = w.ParentPath, AbsolutePath = w.AbsolutePath, ParentName = w.ParentName });
                });

                cexvar.GroupNames.ForEach((w) =>
                {
                    var d = new Node { Name = w.Name, AbsolutePath = w.AbsolutePath, ParentName = w.ParentName, Level = w.Level };
                    // Group nodes get no ParentPath, but their descendants do through the
                    // recursive copy.
                    RecurveChildPaths(d, w);
                    eh.GroupNames.Add(d);
                });
            }

            return eh;
        }
        /// <summary>
        /// Builds a depth-first copy of the tree. Each child is filled completely before it is
        /// appended, so children A (holding A1) and B come out as A(A1), B in source order.
        /// Recursion stops at nodes with an empty Nodes list or a null sourceRef, and stack depth
        /// grows with tree depth.
        /// </summary>
        private void RecurveChildPaths(Node paths, CoreNode sourceRef)
        {
            if (sourceRef != null && sourceRef.Nodes.Count > 0)
            {
                foreach (CoreNode p in sourceRef.Nodes)
                {
                    var dp = new Node { Name = p.Name, ParentPath = p.ParentPath, AbsolutePath = p.AbsolutePath, ParentName = p.ParentName, Level = p.Level };
                    RecurveChildPaths(dp, p);
                    paths.Nodes.Add(dp);
                }
            }
        }

        public ObservableCollection<HistoryVariableEntity> GetExternHistoryDataVars()
        {
            var tableNames = _commononversion.GetHistoryVarsForProject();

            // A null or empty result gives null here, whereas the parser used by the other
            // variable methods returns an empty collection.
            if (tableNames != null && tableNames.Count > 0)
            {
                var variables = new ObservableCollection<HistoryVariableEntity>();

                foreach (var item in tableNames)
                {
                    // Dictionary keys become history names and values become column names.
                    var he = new HistoryVariableEntity { HistoryName = item.Key, ColumnName = item.Value };
                    variables.Add(he);
                }

                return variables;
            }

            return null;
        }

        public ObservableCollection<string> GetDatabaseAccessObject()
        {
            return _commononversion.GetDatabaseAccessObject();
        }

        public List<HistoryVariableGroupEntity> GetHistoryVariableGroups()
        {
            List<DataTable> dt = _commononversion.GetHistoryVariableGroups();

            return ParseHistoryVariableGroups(dt);
        }
        public ObservableCollection<string> GetTableForColumnNames(string dataAccess)
        {
            return _commononversion.GetTableForColumnNames(dataAccess);
        }

        public ObservableCollection<HistoryVariableEntity> GetExternNewHistoryDataVars()
        {
            var dt = _commononversion.GetHistoryNewVarsForProject();

            return ParseHistoryVariables(dt);
        }

        /// <summary>
        /// Returns the service's GetVarType value for the record name, unchanged.
        /// </summary>
        public int GetHasSelectedHistoryVariables(string varRecordname)
        {
            return _commononversion.GetVarType(varRecordname);
        }

        public string[] GetReportTemplateNames()
        {
            return _commononversion.GetReportTemplateNames();
        }

        /// <summary>
        /// Uses the same table parsing as the parameterless overload. Only the source query is
        /// filtered by type.
        /// </summary>
        public List<HistoryVariableGroupEntity> GetHistoryVariableGroups(string type)
        {
            List<DataTable> dt = _commononversion.GetHistoryVariableGroups(type);
            return ParseHistoryVariableGroups(dt);
        }

        public ObservableCollection<HistoryVariableEntity> GetHistoryVariables(string type)
        {
            var dt = _commononversion.GetHistoryVarsForProject(type);
            return ParseHistoryVariables(dt);
        }


        /// <summary>
        /// Never returns null. For example, {"T1":"col1"} gives one entity with HistoryName T1 and
        /// ColumnName col1, and a null dictionary gives an empty collection.
        /// </summary>
        private ObservableCollection<HistoryVariableEntity> ParseHistoryVariables(Dictionary<string, string> dicVars)
        {
            var allVariables = new ObservableCollection<HistoryVariableEntity>();

            if (dicVars != null && dicVars.Count > 0)
            {
                foreach (KeyValuePair<string, string> pair in dicVars)
                {
                    var hve = new HistoryVariableEntity { HistoryName = pair.Key, ColumnName = pair.Value };
                    allVariables.Add(hve);
                }
            }
            return allVariables;
        }

        /// <summary>
        /// Each non-empty table becomes one group named after its TableName. Null or row-less
        /// tables are skipped, so there can be fewer groups than tables.
        /// </summary>
        private List<HistoryVariableGroupEntity> ParseHistoryVariableGroups(List<DataTable> dts)
        {
            var dataGroups = new List<HistoryVariableGroupEntity>();

            if (dts == null || dts.Count == 0)
                return dataGroups;

            foreach (var item in dts)
            {
                if (item == null || item.Rows.Count == 0)
                    continue;

                var hvg = new HistoryVariableGroupEntity();

                hvg.GroupName = item.TableName;

                foreach (DataRow dr in item.Rows)
                {
                    // Columns are read by position: 0 is the history name, 1 the column name and 2
                    // the variable name. Each table therefore needs at least three columns, and a
                    // DBNull cell becomes an empty string.
                    hvg.HistoryVariableList.Add(new HistoryVariableEntity
                    {
                        HistoryName = dr[0].ToString(),
                        ColumnName = dr[1].ToString(),
                        VariableName = dr[2].ToString()
                    });
                }

                dataGroups.Add(hvg);
            }

            return dataGroups;
        }
    }
}
