using LantaDex.RTDB.DatabaseAccess.Model;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.View;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.History;
using SCADA.RTDB.StorageHistoryData;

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

        /// <summary>
        /// Writes the chosen server and the buffering settings to the project's history applet (the
        /// reverse of InitialConfigUI); false when there is no server chosen or no history applet.
        /// </summary>
        public bool Save(DataBaseConfigView dbConfigView)
        {
            var project = ProjectManager.CreateInstance().CurrentProject;
            var history = project == null ? null : (project.ServerApplets["History"] ?? project.AddApplet("History", "", false, false, false)) as HistoryApplet;
            var database = dbConfigView.DataBaseConfigViewModel.CurrentViewModel;
            if (history == null || database == null)
            {
                return false;
            }
            var configuration = history.AppletConfiguration as DataAccessConfiguration ?? new DataAccessConfiguration();
            configuration.DataAccessConfig.ProviderName = database.ProviderNameString;
            configuration.DataAccessConfig.ConnectionString = database.ConnectionString;
            configuration.DataAccessConfig.OracleTableSpaceName = database.TableSpace;
            configuration.DataAccessConfig.BufferLength = BufferLength;
            configuration.DataAccessConfig.IntervalTime = IntervalTime;
            configuration.DataAccessConfig.StorageMode = StorageMode;
            history.AppletConfiguration = configuration;
            history.OnSave();
            return true;
        }
    }
}
