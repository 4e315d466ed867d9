/*
 * Applies default settings to a newly created history storage group. The existing connection
 * object is pointed at a local SQL Server Express instance using integrated security and a fixed
 * database name. Expired-data cleanup is enabled and set to keep 30 years.
 */
using DIAView.Common.Log;
using LantaDex.RTDB.DatabaseAccess.Model;
using SCADA.RTDB.Model.Database;
using SCADA.RTDB.Model.HistGroupsStorage;
using SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage;

namespace LantaDex.RTDB.Config.HistGroupsStorage.ViewModel
{
    public class HistStorageGroupsCall
    {
        public static void HistStorageGroupCreated(HistStorageGroup histStorageGroup)
        {
            // A null group is logged at debug level and ignored, with no exception thrown.
            if (histStorageGroup == null)
            {
                Logger.Debug("Parameter histStorageGroup is empty");
                return;
            }

            SetDefaultDbConnection(histStorageGroup.HistDbConn);
            histStorageGroup.HistDbClear.IsEnabled = true;
            histStorageGroup.HistDbClear.DbClearUnit = DbClearUnit.Year;
            histStorageGroup.HistDbClear.StorageNums = 30;
        }

        #region Private Methods

        private static void SetDefaultDbConnection(HistDbConn histDbConn)
        {
            // Changes the existing connection object in place, so settings not assigned here, such
            // as user, password, port and timeout, keep their earlier values.
            var dbConn = histDbConn.DbConnStr;

            dbConn.DatabaseType = DatabaseType.SqlServer;
            dbConn.ProviderName = "System.Data.SqlClient";
            dbConn.DataSource = @"(local)\SQLEXPRESS";
            dbConn.IntegratedSecurity = true;
            dbConn.Database = "GroupHistoryDB";
        }

        #endregion
    }
}
