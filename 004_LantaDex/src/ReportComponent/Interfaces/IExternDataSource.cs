using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LantaDex.ReportComponent.Interfaces
{
    /// <summary>
    /// What the host gives the report dialogs: variables, history records, database accesses and
    /// report templates of the project.
    /// </summary>
    public interface IExternDataSource
    {
        /// <summary>The real-time variables, by group.</summary>
        ExternVariableInfo GetExternRealTimeVariables();

        /// <summary>The variables of the history records.</summary>
        ObservableCollection<HistoryVariableEntity> GetExternHistoryDataVars();

        /// <summary>The variables of the new history records.</summary>
        ObservableCollection<HistoryVariableEntity> GetExternNewHistoryDataVars();

        /// <summary>The database accesses.</summary>
        ObservableCollection<string> GetDatabaseAccessObject();

        /// <summary>The history record groups.</summary>
        List<HistoryVariableGroupEntity> GetHistoryVariableGroups();

        /// <summary>The history record groups of a kind.</summary>
        List<HistoryVariableGroupEntity> GetHistoryVariableGroups(string type);

        /// <summary>The history variables of a kind.</summary>
        ObservableCollection<HistoryVariableEntity> GetHistoryVariables(string type);

        /// <summary>The column names of a database access's table.</summary>
        ObservableCollection<string> GetTableForColumnNames(string dataAccess);

        /// <summary>The kind of a history record.</summary>
        int GetHasSelectedHistoryVariables(string varRecordname);

        /// <summary>The names of the report templates.</summary>
        string[] GetReportTemplateNames();
    }

    /// <summary>
    /// A history record group and its variables.
    /// </summary>
    public class HistoryVariableGroupEntity
    {
        public HistoryVariableGroupEntity()
        {
            HistoryVariableList = new List<HistoryVariableEntity>();
        }

        public string GroupName { get; set; }

        public List<HistoryVariableEntity> HistoryVariableList { get; set; }
    }

    /// <summary>
    /// Pages through records: the sheets of a report.
    /// </summary>
    public interface IPageControlContract
    {
        /// <summary>Number of records.</summary>
        uint GetTotalCount();

        /// <summary>The records from StartingIndex on, at most NumberOfRecords.</summary>
        ICollection<object> GetRecordsBy(uint StartingIndex, uint NumberOfRecords, object FilterTag);
    }

    /// <summary>
    /// Data a sheet scrolls through page by page.
    /// </summary>
    public interface IDataScrollQuery
    {
    }

    /// <summary>
    /// Rows of history data a report reads.
    /// </summary>
    public interface IHistoryDataSource
    {
        /// <summary>Number of groups (rows) of data.</summary>
        int GroupCount { get; }

        /// <summary>The values of a row as text.</summary>
        List<string> GetRowData(int row);

        /// <summary>A value as text.</summary>
        string GetCellData(int row, int column);
    }
}
