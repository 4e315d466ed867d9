/*
 * Runs SQL against the database item that a table's TableDescription names in the database applet
 * and reports the outcome in an ExecuteQueryResult instead of throwing. It also maps that item's
 * provider text to a DbProvider value.
 */
using System;
using LantaDex.HMI.Core.Core;
using LantaDex.IOC.BB.Model.SqlConfig;
using SCADA.RTDB.Model.Database;

namespace DVStudio.ViewModel.SqlConfig
{
  public class DbAccessOperator : DefaultDbSchemaProvider, IDbAccessOperator
  {
    private readonly DbApplet _dbApplet;
    public DbAccessOperator(ICommonConversion commonConversion, DbApplet dbApplet)
      : base(commonConversion)
    {
      this._dbApplet = dbApplet;
    }
    public ExecuteQueryResult ExecuteQuery(TableItem tableItem, string sql)
    {
      ExecuteQueryResult res = new ExecuteQueryResult();
      try
      {
        DbItem dbItem = _dbApplet.RootGroup[tableItem.TableDescription];
        // IsSuccess is set true after the call whenever the item exists and a table comes back;
        // the error callback records the message, and a missing item leaves the result as created.
        if (dbItem != null && dbItem.ExecuteDataTable(sql, delegate(string err)
        {
          res.IsSuccess = false;
          res.Error = err;
        }) != null)
        {
          res.IsSuccess = true;
        }
      }
      catch (Exception ex)
      {
        res.IsSuccess = false;
        res.Error = ex.Message;
      }
      return res;
    }
    public ExecuteQueryResult ExecuteScalar(TableItem tableItem, string sql)
    {
      ExecuteQueryResult res = new ExecuteQueryResult();
      try
      {
        DbItem dbItem = _dbApplet.RootGroup[tableItem.TableDescription];
        if (dbItem != null)
        {
          object result = dbItem.ExecuteScalar(sql, delegate(string err)
          {
            res.IsSuccess = false;
            res.Error = err;
          });
          string val = result?.ToString();
          int resultcount;
          // Success needs the scalar to parse as an int: 42 gives ResultCount 42, while null or
          // "abc" never sets IsSuccess to true.
          if (int.TryParse(val, out resultcount))
          {
            res.IsSuccess = true;
            res.ResultCount = resultcount;
          }
        }
      }
      catch (Exception ex)
      {
        res.IsSuccess = false;
        res.Error = ex.Message;
      }
      return res;
    }
    public DbProvider GetDbProvider(TableItem tableItem)
    {
      DbItem dbItem = _dbApplet.RootGroup[tableItem.TableDescription];
      if (dbItem != null)
      {
        // The provider text must match exactly; any other text, or a missing item, gives
        // DbProvider.None.
        switch (dbItem.Provider)
        {
          case "SQL Server Compact":
            return DbProvider.SqlCompact;
          case "SQL Server":
            return DbProvider.SqlServer;
          case "Oracle":
            return DbProvider.Oracle;
          case "MySql":
            return DbProvider.Mysql;

        }
      }
      return DbProvider.None;
    }
  }
}
