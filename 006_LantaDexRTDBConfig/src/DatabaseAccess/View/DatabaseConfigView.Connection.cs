using LantaDex.RTDB.Config.Common;
using LantaDex.RTDB.DatabaseAccess.Model;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;
using SCADA.RTDB.Model.Database;

namespace LantaDex.RTDB.Config.DatabaseAccess.View
{
    public partial class DatabaseConfigView
    {
        /// <summary>
        /// Shows the connection's settings in the panel.
        /// </summary>
        private void InitialdbConfigViewModel(DbConn dbConn)
        {
            DbConnMapping.ToViewModel(dbConn, DataBaseConfigView.DataBaseConfigViewModel);
        }

        /// <summary>
        /// Keeps the panel's settings of the chosen server kind in the connection.
        /// </summary>
        private void dbConfigViewModelSetting(DatabaseType databaseType, ViewModelBase viewModel)
        {
            DbConnMapping.FromViewModel(databaseType, viewModel, _dbConn);
        }
    }
}
