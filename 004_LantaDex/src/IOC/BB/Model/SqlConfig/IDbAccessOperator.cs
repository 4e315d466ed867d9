using LantaDex.HMI.Core.Core;

namespace LantaDex.IOC.BB.Model.SqlConfig
{
  /// <summary>
  /// Execute sql operator
  /// </summary>
  public interface IDbAccessOperator: IDbSchemaProvider
  {
    /// <summary>
    /// Returns valule that are calculated by sql function.
    /// </summary>
    /// <param name="tableItem">Target database</param>
    /// <param name="sql">SQL</param>
    /// <returns>sql statement result</returns>
    ExecuteQueryResult ExecuteScalar(TableItem tableItem,string sql);

      /// <summary>
      /// Returns a result set of list.
      /// </summary>
      /// <param name="tableItem">Target database</param>
      /// <param name="sql">SQL</param>
      /// <returns>sql statement result</returns>
    ExecuteQueryResult ExecuteQuery(TableItem tableItem,string sql);

    /// <summary>
    /// return database provider
    /// </summary>
    DbProvider GetDbProvider(TableItem tableItem);
  }
}
