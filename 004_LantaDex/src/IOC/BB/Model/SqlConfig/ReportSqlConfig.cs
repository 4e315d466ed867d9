using System;
using System.Collections.Generic;
using System.Linq;

namespace LantaDex.IOC.BB.Model.SqlConfig
{
    /// <summary>
    /// A saved SQL query of the reports: the table and the columns, filters, groups and order it
    /// was built from, its SQL text, and the report cells it fills.
    /// </summary>
    public class ReportSqlConfig
    {
        public ReportSqlConfig()
        {
            Id = Guid.NewGuid().ToString();
            Columns = new List<SqlColumnConfig>();
            Filters = new List<SqlFilterConfig>();
            Orders = new List<SqlOrderConfig>();
            ReportRefs = new List<ReportSqlReference>();
        }

        public string Id { get; set; }

        /// <summary>The unique name of the query.</summary>
        public string Name { get; set; }

        /// <summary>The SQL text.</summary>
        public string Sql { get; set; }

        /// <summary>The table queried.</summary>
        public string TableName { get; set; }

        /// <summary>The database access the table belongs to.</summary>
        public string DataAccess { get; set; }

        public List<SqlColumnConfig> Columns { get; set; }

        public List<SqlFilterConfig> Filters { get; set; }

        public List<SqlOrderConfig> Orders { get; set; }

        /// <summary>The Group By text.</summary>
        public string Groups { get; set; }

        /// <summary>The report cells the query fills.</summary>
        public List<ReportSqlReference> ReportRefs { get; set; }

        /// <summary>
        /// Links a report cell to the query.
        /// </summary>
        public void AddRef(ReportSqlReference reference)
        {
            reference.SqlConfigId = Id;
            ReportRefs.RemoveAll(r => r.ReportId == reference.ReportId);
            ReportRefs.Add(reference);
        }

        /// <summary>
        /// Unlinks the report of the reference from the query.
        /// </summary>
        public void DeleteRef(ReportSqlReference reference)
        {
            ReportRefs.RemoveAll(r => r == reference || r.ReportId == reference.ReportId);
            reference.SqlConfigId = null;
        }

        /// <summary>
        /// True when a report the provider knows has a sheet the query fills.
        /// </summary>
        public bool AssociatedWithReport(IReportInfoProvider provider)
        {
            if (provider == null || ReportRefs.Count == 0)
            {
                return false;
            }
            List<ReportInfo> reports = provider.GetReportInfos() ?? new List<ReportInfo>();
            return ReportRefs.Any(r => reports.Any(report => report.Id == r.ReportId && report.SheetInfos.Any(s => s.Id == r.SheetId)));
        }
    }

    /// <summary>A selected column of a query.</summary>
    public class SqlColumnConfig
    {
        public string ColumnName { get; set; }

        public string Alias { get; set; }

        /// <summary>The SQL function applied, or empty.</summary>
        public string SqlFunction { get; set; }
    }

    /// <summary>A filter of a query.</summary>
    public class SqlFilterConfig
    {
        public string ColumnName { get; set; }

        public string SqlOperator { get; set; }

        public string Value { get; set; }

        /// <summary>And/Or joining the filter to the one before.</summary>
        public string Condition { get; set; }
    }

    /// <summary>An order column of a query.</summary>
    public class SqlOrderConfig
    {
        public string ColumnName { get; set; }

        /// <summary>Asc or Desc.</summary>
        public string OrderType { get; set; }
    }

    /// <summary>
    /// The report cell a query fills: report, sheet and the 1-based top-left cell.
    /// </summary>
    public class ReportSqlReference
    {
        /// <summary>The query; empty until the reference is added to one.</summary>
        public string SqlConfigId { get; set; }

        public string ReportId { get; set; }

        public string SheetId { get; set; }

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }
    }

    /// <summary>
    /// The saved queries of a project.
    /// </summary>
    public class ReportSqlConfigData
    {
        private List<ReportSqlConfig> sqlConfigs;

        public List<ReportSqlConfig> SqlConfigs
        {
            get { return sqlConfigs ?? (sqlConfigs = new List<ReportSqlConfig>()); }
            set { sqlConfigs = value; }
        }

        /// <summary>
        /// Removes the query; true when it was there.
        /// </summary>
        public bool DeleteSql(ReportSqlConfig config)
        {
            return SqlConfigs.RemoveAll(c => c == config || c.Id == config.Id) > 0;
        }
    }

    /// <summary>
    /// A query as one runtime report uses it: its place in the report and a copy of the query.
    /// </summary>
    public class HmiClientReportSqlConfig
    {
        /// <summary>True when the runtime changed the query.</summary>
        public bool IsChanged { get; set; }

        public bool IsSelected { get; set; }

        public string SheetId { get; set; }

        public int RowIndex { get; set; }

        public int ColumnIndex { get; set; }

        /// <summary>True writes the column names above the data.</summary>
        public bool IsShowColumnName { get; set; }

        public ReportSqlConfig SqlConfig { get; set; }
    }

    /// <summary>
    /// A query was saved.
    /// </summary>
    public class SqlConfigSavedEventArgs : EventArgs
    {
        public SqlConfigSavedEventArgs(ReportSqlConfig sqlConfig)
        {
            SqlConfig = sqlConfig;
        }

        public ReportSqlConfig SqlConfig { get; private set; }
    }

    /// <summary>
    /// A report template of the project and its sheets.
    /// </summary>
    public class ReportInfo
    {
        public ReportInfo()
        {
            SheetInfos = new List<SheetInfo>();
        }

        public string Id { get; set; }

        public string Name { get; set; }

        public List<SheetInfo> SheetInfos { get; set; }
    }

    /// <summary>
    /// A sheet of a report template.
    /// </summary>
    public class SheetInfo
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
