using LantaDex.RTDB.DatabaseAccess.Model;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;

namespace LantaDex.RTDB.Config.HistoryVariable.ViewModel
{
    public partial class DbConfigViewModel
    {
        /// <summary>
        /// Fills a server kind's settings from a connection string (none: the settings stay as they are) and its
        /// Oracle table space.
        /// </summary>
        private void InitialDbConfig(DatabaseType databaseType, ViewModelBase viewModel, string dataSource, string tableSpace)
        {
            if (viewModel == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(dataSource))
            {
                viewModel.ConnectionString = dataSource;
            }
            viewModel.TableSpace = tableSpace ?? string.Empty;
        }
    }
}
