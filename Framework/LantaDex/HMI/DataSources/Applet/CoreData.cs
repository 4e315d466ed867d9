using System.Data;
using LantaDex.HMI.Core.Core;
using LantaDex.HMI.DataSources.Interface;

namespace LantaDex.HMI.DataSources.Applet
{
    /// <summary>
    /// Runs report queries through the client's database applet held by HmiManager.
    /// </summary>
    public class CoreData : ICoreData
    {
        public DataTable ExecuteSqlByDbAccess(string dbAccess, string sql)
        {
            return HmiManager.GetInstance().DataManager.IDataBaseApplet?.ExecuteDataTable(dbAccess, sql);
        }
    }
}
