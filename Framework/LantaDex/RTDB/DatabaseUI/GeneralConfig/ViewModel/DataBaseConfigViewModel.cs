using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Delta.Windows.ControlCommon;
using LantaDex.RTDB.DatabaseAccess.Model;

namespace LantaDex.RTDB.DatabaseUI.GeneralConfig.ViewModel
{
    /// <summary>
    /// The window the database settings are shown in (what the panel offers depends on it).
    /// </summary>
    public enum DisplayWindow
    {
        Config,
        RecordAccess,
        Electronic,
        Electronic_Comment,
        OtherConfigItem
    }

    /// <summary>
    /// The settings of a connection to one kind of database server.
    /// </summary>
    public class ViewModelBase : NotificationObject
    {
        private string _dataSource = string.Empty;
        private string _databaseName = string.Empty;
        private string _userName = string.Empty;
        private string _password = string.Empty;
        private bool _isWindowsAuthentication = true;
        private int _port;
        private int _connectionTimeout = 15;
        private string _tableSpace = string.Empty;

        public ViewModelBase(DatabaseType databaseType, string displayName, string providerName, string constDbServerName)
        {
            DatabaseType = databaseType;
            DisplayName = displayName;
            ProviderNameString = providerName;
            ConstDbServerName = constDbServerName;
            _dataSource = constDbServerName;
        }

        public DatabaseType DatabaseType { get; }

        public string DisplayName { get; }

        /// <summary>
        /// The ADO.NET provider invariant name.
        /// </summary>
        public string ProviderNameString { get; set; }

        /// <summary>
        /// The server offered at first (a file database has none).
        /// </summary>
        public string ConstDbServerName { get; }

        /// <summary>
        /// True for a database kept in a file (its DataSource is the file).
        /// </summary>
        public bool IsFileDatabase
        {
            get { return DatabaseType == DatabaseType.SQLite || DatabaseType == DatabaseType.SQLCE || DatabaseType == DatabaseType.Firebird; }
        }

        public string DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value ?? string.Empty; RaisePropertyChanged("DataSource"); }
        }

        public string DatabaseName
        {
            get { return _databaseName; }
            set { _databaseName = value ?? string.Empty; RaisePropertyChanged("DatabaseName"); }
        }

        public string UserName
        {
            get { return _userName; }
            set { _userName = value ?? string.Empty; RaisePropertyChanged("UserName"); }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value ?? string.Empty; RaisePropertyChanged("Password"); }
        }

        public bool IsWindowsAuthentication
        {
            get { return _isWindowsAuthentication; }
            set { _isWindowsAuthentication = value; RaisePropertyChanged("IsWindowsAuthentication"); }
        }

        public int Port
        {
            get { return _port; }
            set { _port = value; RaisePropertyChanged("Port"); }
        }

        /// <summary>
        /// Seconds before a connection attempt fails.
        /// </summary>
        public int ConnectionTimeout
        {
            get { return _connectionTimeout; }
            set { _connectionTimeout = value; RaisePropertyChanged("ConnectionTimeout"); }
        }

        public string TableSpace
        {
            get { return _tableSpace; }
            set { _tableSpace = value ?? string.Empty; RaisePropertyChanged("TableSpace"); }
        }

        /// <summary>
        /// The server may be on another computer (its service is not checked locally).
        /// </summary>
        public bool IsCheckServiceRemote { get; set; }

        /// <summary>
        /// The connection string of these settings.
        /// </summary>
        public string ConnectionString
        {
            get
            {
                var builder = new DbConnectionStringBuilder();
                if (IsFileDatabase)
                {
                    builder["Data Source"] = DataSource;
                    if (!string.IsNullOrEmpty(Password))
                    {
                        builder["Password"] = Password;
                    }
                    return builder.ConnectionString;
                }
                builder["Data Source"] = Port > 0 ? DataSource + "," + Port : DataSource;
                if (!string.IsNullOrEmpty(DatabaseName))
                {
                    builder["Initial Catalog"] = DatabaseName;
                }
                if (IsWindowsAuthentication)
                {
                    builder["Integrated Security"] = "True";
                }
                else
                {
                    builder["User ID"] = UserName;
                    builder["Password"] = Password;
                }
                builder["Connect Timeout"] = ConnectionTimeout;
                return builder.ConnectionString;
            }
            set
            {
                var builder = new DbConnectionStringBuilder();
                try
                {
                    builder.ConnectionString = value ?? string.Empty;
                }
                catch (ArgumentException)
                {
                    return;
                }
                object v;
                if (builder.TryGetValue("Data Source", out v))
                {
                    string source = Convert.ToString(v);
                    int comma = IsFileDatabase ? -1 : source.LastIndexOf(',');
                    int port;
                    if (comma > 0 && int.TryParse(source.Substring(comma + 1), out port))
                    {
                        Port = port;
                        source = source.Substring(0, comma);
                    }
                    DataSource = source;
                }
                if (builder.TryGetValue("Initial Catalog", out v) || builder.TryGetValue("Database", out v))
                {
                    DatabaseName = Convert.ToString(v);
                }
                IsWindowsAuthentication = builder.TryGetValue("Integrated Security", out v) && string.Equals(Convert.ToString(v), "True", StringComparison.OrdinalIgnoreCase);
                if (builder.TryGetValue("User ID", out v))
                {
                    UserName = Convert.ToString(v);
                }
                if (builder.TryGetValue("Password", out v))
                {
                    Password = Convert.ToString(v);
                }
                int timeout;
                if (builder.TryGetValue("Connect Timeout", out v) && int.TryParse(Convert.ToString(v), out timeout))
                {
                    ConnectionTimeout = timeout;
                }
            }
        }

        /// <summary>
        /// The settings are complete enough to connect with.
        /// </summary>
        public virtual bool IsValid(bool checkDbName)
        {
            return !string.IsNullOrWhiteSpace(DataSource) && (!checkDbName || IsFileDatabase || !string.IsNullOrWhiteSpace(DatabaseName))
                && ConnectionTimeout > 0;
        }
    }

    /// <summary>
    /// The settings of every kind of database server, and the kind chosen.
    /// </summary>
    public class DataBaseConfigViewModel : NotificationObject
    {
        private DatabaseType _currentDbType = DatabaseType.MSSQL;
        private string _dbServerName = string.Empty;

        public DataBaseConfigViewModel()
        {
            foreach (var vm in new[]
            {
                new ViewModelBase(DatabaseType.MSSQL, "SQL Server", "System.Data.SqlClient", @"(local)\SQLEXPRESS"),
                new ViewModelBase(DatabaseType.SQLite, "SQLite", "System.Data.SQLite", string.Empty),
                new ViewModelBase(DatabaseType.SQLCE, "SQL Server Compact", "System.Data.SqlServerCe.4.0", string.Empty),
                new ViewModelBase(DatabaseType.MySQL, "MySQL", "MySql.Data.MySqlClient", "127.0.0.1"),
                new ViewModelBase(DatabaseType.Oracle, "Oracle", "Oracle.DataAccess.Client", "127.0.0.1"),
                new ViewModelBase(DatabaseType.Firebird, "Firebird", "FirebirdSql.Data.FirebirdClient", string.Empty),
                new ViewModelBase(DatabaseType.Postgres, "PostgreSQL", "Npgsql", "127.0.0.1")
            })
            {
                ViewModels.Add(vm.DatabaseType, vm);
            }
            SelectableTypes = ViewModels.Keys.ToList();
        }

        /// <summary>
        /// The settings of each kind of server.
        /// </summary>
        public Dictionary<DatabaseType, ViewModelBase> ViewModels { get; } = new Dictionary<DatabaseType, ViewModelBase>();

        /// <summary>
        /// The kinds the user may choose.
        /// </summary>
        public List<DatabaseType> SelectableTypes { get; private set; }

        public DatabaseType CurrentDbType
        {
            get { return _currentDbType; }
            set
            {
                _currentDbType = value;
                RaisePropertyChanged("CurrentDbType");
                RaisePropertyChanged("CurrentViewModel");
            }
        }

        /// <summary>
        /// The settings of the chosen kind.
        /// </summary>
        public ViewModelBase CurrentViewModel
        {
            get { return GetBaseViewModelIndex(CurrentDbType); }
        }

        public string DbServerName
        {
            get { return _dbServerName; }
            set { _dbServerName = value; RaisePropertyChanged("DbServerName"); }
        }

        /// <summary>
        /// Whether the database name may be left empty (1 and up: not checked).
        /// </summary>
        public int SkipDbNameCheck { get; private set; }

        public void SetSkipDbNameCheck(int value)
        {
            SkipDbNameCheck = value;
        }

        /// <summary>
        /// The settings of that kind of server; null when the kind isn't offered.
        /// </summary>
        public ViewModelBase GetBaseViewModelIndex(DatabaseType type)
        {
            ViewModelBase vm;
            return ViewModels.TryGetValue(type, out vm) ? vm : null;
        }

        /// <summary>
        /// Fills the settings of that kind from a connection string and chooses it.
        /// </summary>
        public void RefreshDbConfigData(string connectionString, DatabaseType type)
        {
            var vm = GetBaseViewModelIndex(type);
            if (vm != null)
            {
                vm.ConnectionString = connectionString;
                CurrentDbType = type;
            }
        }

        /// <summary>
        /// Offers only the kinds of those names (their display names or type names).
        /// </summary>
        public void SetSelectableDbType(params string[] names)
        {
            var types = ViewModels.Values.Where(v => names.Any(n => string.Equals(n, v.DisplayName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(n, v.DatabaseType.ToString(), StringComparison.OrdinalIgnoreCase))).Select(v => v.DatabaseType).ToList();
            SelectableTypes = types.Count > 0 ? types : ViewModels.Keys.ToList();
            if (!SelectableTypes.Contains(CurrentDbType))
            {
                CurrentDbType = SelectableTypes[0];
            }
            RaisePropertyChanged("SelectableTypes");
        }

        /// <summary>
        /// True when the chosen settings are complete.
        /// </summary>
        public bool Validate()
        {
            var vm = CurrentViewModel;
            return vm != null && vm.IsValid(SkipDbNameCheck == 0);
        }
    }
}
