using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using LantaDex.RTDB.DatabaseAccess.Model;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;

namespace SCADA.RTDB.Model.Database
{
    /// <summary>
    /// The settings of a database connection.
    /// </summary>
    public class DbConn
    {
        public DatabaseType DatabaseType { get; set; }

        /// <summary>
        /// The ADO.NET provider invariant name.
        /// </summary>
        public string ProviderName { get; set; } = "System.Data.SqlClient";

        /// <summary>
        /// The server, or the file of a file database.
        /// </summary>
        public string DataSource { get; set; } = string.Empty;

        public string Database { get; set; } = string.Empty;

        public bool IntegratedSecurity { get; set; } = true;

        public string User { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public int Port { get; set; }

        /// <summary>
        /// Seconds before a connection attempt fails.
        /// </summary>
        public int ConnectTimeout { get; set; } = 15;

        public bool AttachedTable { get; set; }

        public string TableSpace { get; set; } = string.Empty;

        /// <summary>
        /// The connection string these settings give.
        /// </summary>
        [JsonIgnore]
        public string ConnectionString
        {
            get
            {
                var builder = new DbConnectionStringBuilder();
                switch (DatabaseType)
                {
                    case DatabaseType.SQLite:
                    case DatabaseType.SQLCE:
                    case DatabaseType.Firebird:
                        builder["Data Source"] = DataSource;
                        if (!string.IsNullOrEmpty(Password))
                        {
                            builder["Password"] = Password;
                        }
                        break;
                    default:
                        builder["Data Source"] = Port > 0 ? DataSource + "," + Port : DataSource;
                        if (!string.IsNullOrEmpty(Database))
                        {
                            builder["Initial Catalog"] = Database;
                        }
                        if (IntegratedSecurity)
                        {
                            builder["Integrated Security"] = "True";
                        }
                        else
                        {
                            builder["User ID"] = User;
                            builder["Password"] = Password;
                        }
                        builder["Connect Timeout"] = ConnectTimeout;
                        break;
                }
                return builder.ConnectionString;
            }
        }

        public DbConn Clone()
        {
            return (DbConn)MemberwiseClone();
        }
    }

    /// <summary>
    /// A database connection user scripts query through.
    /// </summary>
    public class DbItem : INamedObject
    {
        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public DbConn DbConn { get; set; } = new DbConn();

        public bool IsPaging { get; set; }

        public int MaxPagingCount { get; set; } = 50;

        public DbGroup ParentGroup { get; set; }

        /// <summary>
        /// The kind of database, as its name is shown ("SQL Server", "SQL Server Compact", "Oracle", "MySql").
        /// </summary>
        [JsonIgnore]
        public string Provider
        {
            get
            {
                switch (DbConn.DatabaseType)
                {
                    case LantaDex.RTDB.DatabaseAccess.Model.DatabaseType.SQLCE:
                        return "SQL Server Compact";
                    case LantaDex.RTDB.DatabaseAccess.Model.DatabaseType.Oracle:
                        return "Oracle";
                    case LantaDex.RTDB.DatabaseAccess.Model.DatabaseType.MySQL:
                        return "MySql";
                    case LantaDex.RTDB.DatabaseAccess.Model.DatabaseType.SQLite:
                        return "SQLite";
                    default:
                        return "SQL Server";
                }
            }
        }

        private DbProviderFactory Factory
        {
            get { return DbProviderFactories.GetFactory(DbConn.ProviderName); }
        }

        /// <summary>
        /// Runs the query; null (the error given to onError) when it fails.
        /// </summary>
        public DataTable ExecuteDataTable(string sql, Action<string> onError)
        {
            try
            {
                return ExecuteDataTable(sql, new object[0]);
            }
            catch (Exception ex)
            {
                if (onError != null)
                {
                    onError(ex.Message);
                }
                return null;
            }
        }

        /// <summary>
        /// Runs the query for one value; null (the error given to onError) when it fails.
        /// </summary>
        public object ExecuteScalar(string sql, Action<string> onError)
        {
            try
            {
                return ExecuteScalar(sql, new object[0]);
            }
            catch (Exception ex)
            {
                if (onError != null)
                {
                    onError(ex.Message);
                }
                return null;
            }
        }

        /// <summary>
        /// Runs the query, its values given as parameters (@p0, @p1...), and returns the rows.
        /// </summary>
        public DataTable ExecuteDataTable(string sql, params object[] values)
        {
            using (var connection = Open())
            using (var command = CreateCommand(connection, sql, values))
            using (var adapter = Factory.CreateDataAdapter())
            {
                adapter.SelectCommand = command;
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        /// <summary>
        /// Runs the query, its values given as parameters, and returns the first value.
        /// </summary>
        public object ExecuteScalar(string sql, params object[] values)
        {
            using (var connection = Open())
            using (var command = CreateCommand(connection, sql, values))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// The schema collection of that name ("Tables", "Columns") of the item's database.
        /// </summary>
        public DataTable GetSchema(string collectionName)
        {
            using (var connection = Open())
            {
                return connection.GetSchema(collectionName);
            }
        }

        private DbConnection Open()
        {
            var connection = Factory.CreateConnection();
            connection.ConnectionString = DbConn.ConnectionString;
            connection.Open();
            return connection;
        }

        private static DbCommand CreateCommand(DbConnection connection, string sql, object[] values)
        {
            var command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < (values == null ? 0 : values.Length); i++)
            {
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i] ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }
    }

    /// <summary>
    /// The database connections of a project.
    /// </summary>
    public class DbGroup : INamedObject
    {
        private DbAppletContext _context;

        public DbGroup()
        {
            ChildDbItems = new NamedCollection<DbItem>(i => i.ParentGroup = this, null);
        }

        public string Name { get; set; } = "DbAccess";

        public NamedCollection<DbItem> ChildDbItems { get; }

        /// <summary>
        /// The database item of that name; null when there is none.
        /// </summary>
        public DbItem this[string name]
        {
            get { return ChildDbItems[name]; }
        }

        [JsonIgnore]
        public DbAppletContext DbAppletContext
        {
            get { return _context; }
            internal set { _context = value; }
        }
    }

    public class DbApplet : ServerApplet
    {
        public DbApplet()
        {
            Context = new DbAppletContext(this);
        }

        public DbGroup RootGroup { get; set; } = new DbGroup();

        [JsonIgnore]
        public DbAppletContext Context { get; }

        protected internal override void OnLoaded()
        {
            RootGroup.DbAppletContext = Context;
        }
    }

    public class DbAppletContext
    {
        public DbAppletContext(DbApplet applet)
        {
            DbApplet = applet;
        }

        public DbApplet DbApplet { get; }
    }
}
