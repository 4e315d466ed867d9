/*
 * Manages the SQL query configurations of an HMI client's report templates. The constructor points
 * the shared SqlConfigOptions save path at the template's folder, then creates a shared config
 * repository, a database schema provider and a per-client repository keyed by the id.
 * GetSqlConfigs and IsSqlTemplate reload the shared configs on each call and filter or merge them
 * for this client id. OpenSqlConfigWindow edits the configurations in a modal dialog.
 */
extern alias ns2;
using LantaDex.HMI.Core.Core;
using LantaDex.IOC.BB.Model.SqlConfig;
using LantaDex.RENNOTIX.BB.Model;
using LantaDex.RENNOTIX.BB.ViewModels;
using LantaDex.RENNOTIX.BB.Views;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;

namespace LantaDex.RENNOTIX.BB.Manager
{
    public class HMIClientSqlManager
    {
        private ISqlConfigRepository _configRepository;
        private IDbSchemaProvider _dbSchemaProvider;
        private IHmiClientSqlConfigRepository _modelRepository;

        public HMIClientSqlManager(string id, string templatePath, IEnumerable<HmiClientSheetInfo> sheetInfos)
        {
            var templateDirectory = Path.GetDirectoryName(templatePath);
            // SqlConfigOptions.Instance is a single shared object, so the last manager constructed
            // sets the path for all of its users.
            SqlConfigOptions.Instance.SqlConfigSaveBasePath = templateDirectory;
            _configRepository = new SqlConfigJsonReporitory();
            _dbSchemaProvider = new DefaultDbSchemaProvider(HMI.Core.Core.HmiManager.GetInstance().CommonConversion);
            ID = id;
            SheetInfos = sheetInfos;
            _modelRepository = new HmiClientSqlConfigJsonReporitory(id, templateDirectory);
        }

        #region Properties

        public string ID
        {
            get;
            private set;
        }

        public IEnumerable<HmiClientSheetInfo> SheetInfos
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Gets the I sql configs.
        /// </summary>
        /// <returns></returns>
        public List<HmiClientReportSqlConfig> GetSqlConfigs()
        {
            // With no shared configs the result is an empty list, and the client's runtime data is
            // not read.
            var configs = _configRepository.Load();
            if (configs == null)
            {
                return new List<HmiClientReportSqlConfig>();
            }
            var loadData = _modelRepository.RunTimeLoad();
            // A missing runtime load passes null to the merge through the null-conditional.
            return HmiClientReportSqlConfigData.UpdateRunTimeConfig(ID, configs.SqlConfigs, loadData?.HmiClientSqlConfigs)
                .HmiClientSqlConfigs;
        }

        /// <summary>
        /// Opens the sql configuration window.
        /// </summary>
        public List<HmiClientReportSqlConfig> OpenSqlConfigWindow()
        {
            var viewModel = new HmiClientSqlConfigManagerViewModel(_configRepository, _dbSchemaProvider, _modelRepository, ID, SheetInfos);
            var win = new HmiClinetSqlConfigManagerView(viewModel);
            // Owning the dialog by the main window needs Application.Current, so this must run on
            // the UI thread.
            win.Owner = Application.Current.MainWindow;
            var dialogResult = win.ShowDialog();
            // ShowDialog returns bool?, so cancel or close (false or null) both return null.
            if (dialogResult == true)
            {
                return viewModel.Model.HmiClientSqlConfigs;
            }
            return null;
        }

        /// <summary>
        /// If the sql template.
        /// </summary>
        /// <param name="sheetId">The sheet identifier.</param>
        /// <returns></returns>
        public bool IsSqlTemplate(string sheetId)
        {
            var configs = _configRepository.Load();
            // Missing shared configs are treated as an empty list, which makes the result false.
            var data = HmiClientReportSqlConfigData.FindSqlConfigs(ID, configs == null ? new List<ReportSqlConfig>() : configs.SqlConfigs);
            return data.HmiClientSqlConfigs.Exists(x => x.SheetId == sheetId);
        }

        /// <summary>
        /// Gets the description of a table.
        /// </summary>
        /// <param name="table">The table name.</param>
        /// <returns></returns>
        public string GetTableDescription(string table)
        {
            // The table list is fetched on every call; an unknown name returns null.
            return _dbSchemaProvider.GetTables().FirstOrDefault(x => x.TableName == table)?.TableDescription;
        }
    }
}
