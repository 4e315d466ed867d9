using System.Collections.Generic;
using LantaDex.HMI.Core.Core;

namespace LantaDex.IOC.BB.Model.SqlConfig
{
  /// <summary>
  /// Base of IDbAccessOperator, so every operator that runs SQL must also supply table, column,
  /// function and operator lists.
  /// </summary>
  public interface IDbSchemaProvider
  {
    /// <summary>
    /// Get Tables
    /// </summary>
    List<TableItem> GetTables();

    /// <summary>
    /// Get Table Columns
    /// </summary>
    List<TableColumnItem> GetTableColumns(string dataAccess);

    /// <summary>
    /// Get Sql Functions
    /// </summary>
    List<string> GetSqlFunctions();

    /// <summary>
    /// Get Sql Operators
    /// </summary>
    List<string> GetSqlOperators();
  }
}
