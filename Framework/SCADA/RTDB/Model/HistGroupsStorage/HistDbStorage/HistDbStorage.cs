using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using LantaDex.RTDB.DatabaseAccess.Model;
using SCADA.RTDB.Model.Database;

namespace SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage
{
    /// <summary>
    /// The unit of the age after which stored rows are purged.
    /// </summary>
    public enum DbClearUnit
    {
        Hour,
        Day,
        Week,
        Month,
        Year
    }

    /// <summary>
    /// How long the rows of a storage group are kept.
    /// </summary>
    public class HistDbClear
    {
        public bool IsEnabled { get; set; }

        public int StorageNums { get; set; } = 30;

        public DbClearUnit DbClearUnit { get; set; } = DbClearUnit.Year;
    }

    /// <summary>
    /// The database a storage group writes to.
    /// </summary>
    public class HistDbConn
    {
        public DbConn DbConnStr { get; set; } = new DbConn();

        /// <summary>
        /// The most value columns a table of that server takes (its column limit less the time column).
        /// </summary>
        public int GetDbTableMaxColumnsCount(DatabaseType databaseType)
        {
            switch (databaseType)
            {
                case DatabaseType.SQLite:
                    return 1999;
                case DatabaseType.SQLCE:
                    return 1023;
                case DatabaseType.MySQL:
                    return 1016;
                case DatabaseType.Oracle:
                    return 999;
                case DatabaseType.Firebird:
                    return 1499;
                default:
                    return 1023;
            }
        }
    }

    /// <summary>
    /// The message of a table change.
    /// </summary>
    public class HistDbOperEventArgs : EventArgs
    {
        public HistDbOperEventArgs(string operMessage)
        {
            OperMessage = operMessage;
        }

        public string OperMessage { get; set; }
    }

    /// <summary>
    /// Tells the outcome of the table changes of a storage group.
    /// </summary>
    public class HistDbOper
    {
        public event EventHandler<HistDbOperEventArgs> OperEvent;

        internal void Raise(string message)
        {
            OperEvent?.Invoke(this, new HistDbOperEventArgs(message));
        }
    }

    /// <summary>
    /// The column names of stored items: a five-character prefix telling the value type, then the name.
    /// </summary>
    public static class HistDbRegularHelper
    {
        private static readonly Dictionary<string, string> Prefixes = new Dictionary<string, string>
        {
            { typeof(double).FullName, "DBL__" },
            { typeof(bool).FullName, "BOOL_" },
            { typeof(string).FullName, "TEXT_" }
        };

        /// <summary>
        /// The column name of an item of that name and value type (a CLR type full name); a name that already
        /// carries a prefix gets the type's prefix instead.
        /// </summary>
        public static string GetRealName(string name, string valueType)
        {
            string prefix;
            if (!Prefixes.TryGetValue(valueType ?? string.Empty, out prefix))
            {
                prefix = Prefixes[typeof(double).FullName];
            }
            if (name != null && name.Length >= 5 && Prefixes.Values.Contains(name.Substring(0, 5)))
            {
                name = name.Substring(5);
            }
            return prefix + name;
        }

        /// <summary>
        /// The SQL type of a column of that value type.
        /// </summary>
        public static string GetSqlType(string valueType, DatabaseType databaseType)
        {
            if (valueType == typeof(bool).FullName)
            {
                return databaseType == DatabaseType.Oracle ? "NUMBER(1)" : "SMALLINT";
            }
            if (valueType == typeof(string).FullName)
            {
                return databaseType == DatabaseType.Oracle ? "NVARCHAR2(255)" : "NVARCHAR(255)";
            }
            return databaseType == DatabaseType.Oracle ? "BINARY_DOUBLE" : "FLOAT";
        }
    }
}
