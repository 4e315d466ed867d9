using System.Data;

namespace LantaDex.HMI.DataSources.Interface
{
    /// <summary>
    /// The project's databases, as reports query them.
    /// </summary>
    public interface ICoreData
    {
        /// <summary>Runs a query on the database access of the name and gives its rows (null on failure).</summary>
        DataTable ExecuteSqlByDbAccess(string dbAccess, string sql);
    }
}
