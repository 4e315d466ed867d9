using LantaDex.RTDB.DatabaseAccess.Model;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;
using SCADA.RTDB.Model.Database;

namespace LantaDex.RTDB.Config.Common
{
    /// <summary>
    /// Carries a connection's settings to the database settings panel and back.
    /// </summary>
    internal static class DbConnMapping
    {
        /// <summary>
        /// Fills the panel's settings of the connection's server kind and chooses that kind.
        /// </summary>
        public static void ToViewModel(DbConn dbConn, DataBaseConfigViewModel configViewModel)
        {
            var vm = configViewModel.GetBaseViewModelIndex(dbConn.DatabaseType);
            if (vm == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(dbConn.ProviderName))
            {
                vm.ProviderNameString = dbConn.ProviderName;
            }
            vm.DataSource = dbConn.DataSource;
            vm.DatabaseName = dbConn.Database;
            vm.IsWindowsAuthentication = dbConn.IntegratedSecurity;
            vm.UserName = dbConn.User;
            vm.Password = dbConn.Password;
            vm.Port = dbConn.Port;
            vm.ConnectionTimeout = dbConn.ConnectTimeout;
            vm.TableSpace = dbConn.TableSpace;
            configViewModel.CurrentDbType = dbConn.DatabaseType;
        }

        /// <summary>
        /// Writes the panel's settings of that server kind into the connection.
        /// </summary>
        public static void FromViewModel(DatabaseType databaseType, ViewModelBase vm, DbConn dbConn)
        {
            dbConn.DatabaseType = databaseType;
            dbConn.ProviderName = vm.ProviderNameString;
            dbConn.DataSource = vm.DataSource;
            dbConn.Database = vm.DatabaseName;
            dbConn.IntegratedSecurity = vm.IsWindowsAuthentication;
            dbConn.User = vm.UserName;
            dbConn.Password = vm.Password;
            dbConn.Port = vm.Port;
            dbConn.ConnectTimeout = vm.ConnectionTimeout;
            dbConn.TableSpace = vm.TableSpace;
        }
    }
}
