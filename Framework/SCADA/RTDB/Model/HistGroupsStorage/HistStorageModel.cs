using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Newtonsoft.Json;
using SCADA.RTDB.Framework;
using SCADA.RTDB.Model.HistGroupsStorage.HistCondition;
using SCADA.RTDB.Model.HistGroupsStorage.HistDbStorage;

namespace SCADA.RTDB.Model.HistGroupsStorage
{
    /// <summary>
    /// How a value is stored: as it is, or as its change since the last row.
    /// </summary>
    public enum StoredMode
    {
        GeneralStore,
        SubtractStore
    }

    /// <summary>
    /// A column of a storage group: an expression whose value is written.
    /// </summary>
    public class HistStorageItem : INamedObject
    {
        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public string Expression { get; set; } = string.Empty;

        /// <summary>
        /// The column name (<see cref="HistDbRegularHelper.GetRealName"/>).
        /// </summary>
        public string RealColName { get; set; }

        /// <summary>
        /// The CLR full name of the value type.
        /// </summary>
        public string StoredValueTypeStr { get; set; } = typeof(double).FullName;

        public StoredMode StoredValueMode { get; set; }

        public HistStorageGroup ParentGroup { get; set; }
    }

    /// <summary>
    /// A table of history: its columns, when rows are written, where, and how long they are kept.
    /// </summary>
    public class HistStorageGroup : INamedObject
    {
        public HistStorageGroup()
        {
            ChildHistRecordItems = new NamedCollection<HistStorageItem>(i => i.ParentGroup = this, null);
        }

        public HistStorageGroup(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public string Description { get; set; } = string.Empty;

        public string TableName { get; set; } = string.Empty;

        public NamedCollection<HistStorageItem> ChildHistRecordItems { get; }

        /// <summary>The item of that name; null when there is none.</summary>
        public HistStorageItem this[string name]
        {
            get { return ChildHistRecordItems[name]; }
        }

        public HistStorageConditions HistConditions { get; set; } = new HistStorageConditions();

        public HistDbConn HistDbConn { get; set; } = new HistDbConn();

        public HistDbClear HistDbClear { get; set; } = new HistDbClear();

        [JsonIgnore]
        public HistDbOper HistDbOper { get; } = new HistDbOper();

        public HistStorageGroups ParentGroup { get; set; }

        /// <summary>
        /// Makes the group's table in its database match the group: creates it with a time column and a column
        /// per item, or adds the columns it lacks. The names were checked when they were set; the outcome is told
        /// through <see cref="HistDbOper"/>.
        /// </summary>
        public void ModifyTable()
        {
            var conn = HistDbConn.DbConnStr;
            try
            {
                var factory = DbProviderFactories.GetFactory(conn.ProviderName);
                using (var connection = factory.CreateConnection())
                {
                    connection.ConnectionString = conn.ConnectionString;
                    connection.Open();
                    var existing = GetColumns(connection);
                    var items = ChildHistRecordItems.Where(i => !string.IsNullOrEmpty(i.RealColName)).ToList();
                    string sql;
                    if (existing == null)
                    {
                        sql = "CREATE TABLE " + TableName + " (RecordTime DATETIME NOT NULL" + string.Concat(items.Select(i =>
                            ", " + i.RealColName + " " + HistDbRegularHelper.GetSqlType(i.StoredValueTypeStr, conn.DatabaseType))) + ")";
                        Execute(connection, sql);
                    }
                    else
                    {
                        foreach (var item in items.Where(i => !existing.Contains(i.RealColName, StringComparer.OrdinalIgnoreCase)))
                        {
                            Execute(connection, "ALTER TABLE " + TableName + " ADD " + item.RealColName + " "
                                + HistDbRegularHelper.GetSqlType(item.StoredValueTypeStr, conn.DatabaseType));
                        }
                    }
                }
                HistDbOper.Raise(null);
            }
            catch (Exception ex)
            {
                HistDbOper.Raise(ex.Message);
            }
        }

        private List<string> GetColumns(DbConnection connection)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT * FROM " + TableName + " WHERE 1 = 0";
                try
                {
                    using (var reader = command.ExecuteReader())
                    {
                        return Enumerable.Range(0, reader.FieldCount).Select(reader.GetName).ToList();
                    }
                }
                catch (DbException)
                {
                    return null;
                }
            }
        }

        private static void Execute(DbConnection connection, string sql)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// The storage groups of a project.
    /// </summary>
    public class HistStorageGroups : INamedObject
    {
        private HistGroupsStorageAppletContext _context;

        public HistStorageGroups()
        {
            ChildHistRecordGroupCollection = new NamedCollection<HistStorageGroup>(g => g.ParentGroup = this, null);
        }

        public string Name { get; set; } = "HistGroupsStorage";

        public NamedCollection<HistStorageGroup> ChildHistRecordGroupCollection { get; }

        /// <summary>The group of that name; null when there is none.</summary>
        public HistStorageGroup this[string name]
        {
            get { return ChildHistRecordGroupCollection[name]; }
        }

        [JsonIgnore]
        public HistGroupsStorageAppletContext HistGroupsStorageAppletContext
        {
            get { return _context; }
            internal set { _context = value; }
        }
    }

    public class HistGroupsStorageApplet : ServerApplet
    {
        public HistGroupsStorageApplet()
        {
            Context = new HistGroupsStorageAppletContext(this);
        }

        public HistStorageGroups RootGroup { get; set; } = new HistStorageGroups();

        [JsonIgnore]
        public HistGroupsStorageAppletContext Context { get; }

        protected internal override void OnLoaded()
        {
            RootGroup.HistGroupsStorageAppletContext = Context;
        }
    }

    public class HistGroupsStorageAppletContext
    {
        public HistGroupsStorageAppletContext(HistGroupsStorageApplet applet)
        {
            HistGroupsStorageApplet = applet;
        }

        public HistGroupsStorageApplet HistGroupsStorageApplet { get; }
    }
}
