using System.Collections.Generic;
using LantaDex.HMI.Core.Core;

namespace LantaDex.HMI.Core.HMI.DataInterface
{
    /// <summary>
    /// The project's database accesses.
    /// </summary>
    public interface IDataBaseApplet
    {
        List<string> GetDbItemNameList();

        List<string> GetTableForColumnNames(string dataAccess);

        List<TableItem> GetDatabaseAccessTables();

        List<TableColumnItem> GetTableColumnItems(string dataAccess);

        /// <summary>The rows a query gives on a database access (by its name).</summary>
        System.Data.DataTable ExecuteDataTable(string name, string sql);
    }
}
