using LantaDex.RTDB.Config.Common;
using SCADA.RTDB.Model.Database;

namespace LantaDex.RTDB.Config.HistGroupsStorage.View
{
    public partial class HistDbConfig
    {
        /// <summary>
        /// Shows the storage group's connection in the panel.
        /// </summary>
        private void DbConnConfigInit(DbConn dbConn)
        {
            DbConnMapping.ToViewModel(dbConn, DataBaseConfigView.DataBaseConfigViewModel);
        }

        /// <summary>
        /// The connection the panel holds; null when its settings are incomplete or its database file is another
        /// group's.
        /// </summary>
        private DbConn DbConnConfigSave()
        {
            var configViewModel = DataBaseConfigView.DataBaseConfigViewModel;
            var viewModel = configViewModel.GetBaseViewModelIndex(configViewModel.CurrentDbType);
            if (viewModel == null || !CheckCompactFileUnique(configViewModel.CurrentDbType, viewModel.DataSource))
            {
                return null;
            }
            var dbConn = new DbConn();
            DbConnMapping.FromViewModel(configViewModel.CurrentDbType, viewModel, dbConn);
            return dbConn;
        }
    }
}
