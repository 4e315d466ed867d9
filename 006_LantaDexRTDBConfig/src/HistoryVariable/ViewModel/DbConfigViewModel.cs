/*
 * Holds the history storage settings for a configuration screen (buffer length, interval time and
 * storage mode) and loads them from the current project's "History" applet. InitialConfigUI first
 * sets defaults. It then finds the applet's data access configuration and maps the provider name
 * to a database type. InitialAllSetting resets every provider view model with empty values, and
 * InitialDbConfig then fills the selected provider with the stored connection string. Finally the
 * stored values are copied into this object and into the view's view model. If any lookup fails,
 * loading stops and the defaults stay.
 */
using System.Collections.Generic;
using LantaDex.RTDB.DatabaseAccess.Model;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel;
using LantaDex.RTDB.DatabaseUI.GeneralConfig.View;
using SCADA.RTDB.Model.History;
using SCADA.RTDB.Framework;
using SCADA.RTDB.StorageHistoryData;
using Delta.Windows.ControlCommon;
using System.Windows.Forms;

namespace LantaDex.RTDB.Config.HistoryVariable.ViewModel
{
    public partial class DbConfigViewModel : NotificationObject
    {


        /// <summary>
        /// Kept between 100 and 100000 by BufferLength.
        /// </summary>
        private int _bufferLength;//内存容量
        /// <summary>
        /// Kept between 1 and 3600 by IntervalTime.
        /// </summary>
        private int _intervalTime;//时间间隔

        public int IntervalTime
        {
            get
            {
                // The getter clamps and writes the field back, so the field's initial 0 reads as
                // 1, and a field value of 5000 reads as 3600.
                if (_intervalTime < 1)
                    _intervalTime = 1;
                else if (_intervalTime > 3600)
                    _intervalTime = 3600;
                return _intervalTime;
            }
            set
            {
                // Values outside 1–3600 are silently ignored with no change notification. For
                // example, setting 0 keeps the previous value.
                if (value >= 1 && value <= 3600)
                {
                    _intervalTime = value;
                    this.RaisePropertyChanged("IntervalTime");
                }
            }
        }

        public int BufferLength
        {
            get
            {
                // The initial 0 reads as 100. The field is clamped and stored back when read.
                if (_bufferLength < 100)
                    _bufferLength = 100;
                else if (_bufferLength > 100000)
                    _bufferLength = 100000;
                return _bufferLength;
            }
            set
            {
                // Values outside 100–100000 are ignored without notification. For example, setting
                // 200000 leaves the old length.
                if (value >= 100 && value <= 100000)
                {
                    _bufferLength = value;
                    this.RaisePropertyChanged("BufferLength");
                }
            }
        }

        /// <summary>
        /// Web-客户端或HMI模式
        /// </summary>
        public HistoryStorageMode StorageMode { get; set; }

        internal string StoredPassword { get; set; }

        private Dictionary<string, string> _serverInstanceDictionary;

        /// <summary>
        /// Sql数据库实例
        /// </summary>
        public Dictionary<string, string> ServerInstanceDictionary
        {
            get { return _serverInstanceDictionary; }
            set
            {
                _serverInstanceDictionary = value;
                this.RaisePropertyChanged("ServerInstanceDictionary");
            }
        }

        private static string _errorInfo;
        public static Dictionary<string, string> StaticServerInstanceDictionary;


        public void InitialConfigUI(DataBaseConfigView dbConfigViewIndex, DataBaseConfigViewModel dbConfigViewModelIndex)
        {
            ViewModelBase dbProviderConfigViewModelIndex = null;

            //获取数据库连接设置
            DatabaseType databaseType = DatabaseType.Sqlserverce;

            // These defaults are set before any early return, so a project without a usable
            // History applet still shows UnLimited, 20000 and 10.
            StorageMode = HistoryStorageMode.UnLimited;

            BufferLength = 20000;

            IntervalTime = 10;

            Project currentProject = ProjectManager.CreateInstance().CurrentProject;

            if (!currentProject.ServerApplets.ContainsKey("History"))
            {
                return;
            }

            var his = currentProject.ServerApplets["History"] as HistoryApplet;

            if (his == null)
            {
                return;
            }

            // With dynamic, the member accesses below are bound at runtime. The as cast gives null
            // when the configuration is of another type.
            dynamic configuration = his.AppletConfiguration as DataAccessConfiguration;


            if (configuration == null)
            {
                return;
            }

            //DataSource获取设置
            string datasource = configuration.DataAccessConfig.ConnectionString;


            //DataBaseType
            if (configuration.DataAccessConfig.ProviderName == "MySql.Data.MySqlClient")
            {
                // Provider names are compared exactly. A name matching none of these branches
                // keeps the Sqlserverce default.
                databaseType = DatabaseType.MySql;
            }
            else if (configuration.DataAccessConfig.ProviderName == "System.Data.SqlClient")
            {
                databaseType = DatabaseType.Sqlserver;
            }
            else if (configuration.DataAccessConfig.ProviderName == "System.Data.SqlServerCe.4.0")
            {
                databaseType = DatabaseType.Sqlserverce;
            }
            else if (configuration.DataAccessConfig.ProviderName == "Oracle.DataAccess.Client")
            {
                databaseType = DatabaseType.Oracle;
            }
            else if (configuration.DataAccessConfig.ProviderName == "System.Data.SQLite")
            {
                databaseType = DatabaseType.Sqlite;
            }

            // The resolved type selects which provider view model receives the stored connection
            // string and Oracle tablespace name.
            dbProviderConfigViewModelIndex = dbConfigViewModelIndex.GetBaseViewModelIndex(databaseType);

            if (dbProviderConfigViewModelIndex == null)
            {
                return;
            }

            //初始化UI所有配置
            if (!this.InitialAllSetting(dbConfigViewIndex))
            {
                // InitialAllSetting must run before the selected provider is initialised, because
                // its blanket pass with empty strings would otherwise overwrite the stored
                // connection string.
                return;
            }

            //初始化选中的数据库设置
            this.InitialDbConfig(databaseType, dbProviderConfigViewModelIndex, datasource, configuration.DataAccessConfig.OracleTableSpaceName);

            // Stored values pass through the range-checked setters. An out-of-range stored value
            // is dropped, and the default set above remains.
            BufferLength = configuration.DataAccessConfig.BufferLength;

            IntervalTime = configuration.DataAccessConfig.IntervalTime;

            StorageMode = configuration.DataAccessConfig.StorageMode;

            dbConfigViewIndex.DataBaseConfigViewModel.CurrentDbType = databaseType;

            // The server name comes from the selected provider view model's ConstDbServerName.
            dbConfigViewIndex.DataBaseConfigViewModel.DbServerName = dbProviderConfigViewModelIndex.ConstDbServerName;
        }

        /// <summary>
        /// 在View加载的时候添加所有数据库配置信息
        /// </summary>
        /// <returns></returns>
        private bool InitialAllSetting(DataBaseConfigView dbConfigViewIndex)
        {
            ViewModelBase dbProviderConfigViewModelIndex = null;

            foreach (KeyValuePair<DatabaseType, ViewModelBase> keyValue in dbConfigViewIndex.ViewModelBaseDic)
            {



                // The view model is looked up through DataBaseConfigViewModel by key, rather than
                // taken from the dictionary's value.
                dbProviderConfigViewModelIndex = dbConfigViewIndex.DataBaseConfigViewModel.GetBaseViewModelIndex(keyValue.Key);

                if (dbProviderConfigViewModelIndex == null)
                {
                    // The first missing view model aborts with false. Providers already reset
                    // earlier in the loop stay reset.
                    return false;
                }



                // Empty strings clear the data source and tablespace for every provider before one
                // is filled.
                this.InitialDbConfig(keyValue.Key, dbProviderConfigViewModelIndex, "", "");
            }

            return true;
        }
    }
}
