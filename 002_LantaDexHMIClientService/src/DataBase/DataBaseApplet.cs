/*
 * Client-side database access that forwards each request to the server as a remote call and keeps
 * the project's configured database items locally. Start must run first. It creates the name
 * dictionary and loads the DbItems published by the project service into a DbGroup. When a project
 * instance exists, it also registers a DataBaseCommand wrapper and that group with the project's
 * script interface. Most Execute-style methods pack their arguments into an object array and call
 * RPCInvoke with the DbAccessCmd command and the method's own name. They then map an empty reply
 * to a fixed value such as -1, false or null. SetProperty lets other code change a property of a
 * loaded item, found by its object path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Interface;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Model;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using LantaDex.HMI.ClientService.Service;

namespace LantaDex.HMI.ClientService.DataBase
{
    /// <summary>
    /// 与服务器上的数据库进程连接并传递命令，对数据库进行动态配置和在线监控。
    /// </summary>
    public class DataBaseApplet : IServiceApplet
    {
        /// <summary>
        /// Shared singleton used for every remote call and for the startup object query; it is
        /// taken when the applet is constructed, not when Start runs.
        /// </summary>
        private readonly Service.ProjectService _projectService = Service.ProjectService.GetInstance();

        /// <summary>
        /// Group built by Start and searched by SetProperty; before Start it is null, and
        /// SetProperty's catch then makes that call do nothing.
        /// </summary>
        private DbGroup _dbGroup;
        /// <summary>
        /// Script-facing wrapper created in Start with a back reference to this applet, so each of
        /// its calls comes back into the methods below.
        /// </summary>
        private DataBaseCommand _databaseCommand;

        /// <summary>
        /// DbItem字典
        /// </summary>
        public Dictionary<string, DbItem> DbItemDictionary { get; private set; }

        /// <summary>
        /// 启动本客户端服务小程序
        /// </summary>
        public void Start()
        {
            // Created before GetDbGroup runs because GetDbGroup fills it; calling Start again
            // replaces both the dictionary and the group before reloading.
            DbItemDictionary = new Dictionary<string, DbItem>();
            _databaseCommand = new DataBaseCommand(this);

            _dbGroup = GetDbGroup();

            var project = Service.Project.GetInstance();
            // Registration only happens when a project instance exists; otherwise the items are
            // still loaded but nothing is registered.
            if (project != null)
            {
                // The wrapper goes in as a Cmd object and the already loaded group as the DbAccess
                // object, so the group must be built before this point.
                project.UserProgramInterface.RegisterProgramerObject("DbAccessCmd", _databaseCommand, ScriptType.Cmd, "DbAccess", true);
                project.UserProgramInterface.RegisterProgramerObject("DbAccess", _dbGroup, ScriptType.DbAccess, "DbAccess", true);
            }
        }

        /// <summary>
        /// Builds the group from the project service's objects. The query pattern matches names
        /// that start with DbAccess followed by dots or word characters. A missing or empty reply
        /// gives an empty group.
        /// </summary>
        private DbGroup GetDbGroup()
        {
            var dbGroup = new DbGroup();

            var projectObjectInfos = _projectService.GetObjects(new List<string> { "DbAccess[\\.\\w]+" }, null);

            if (projectObjectInfos == null || projectObjectInfos.Length == 0) return dbGroup;

            // Find returns only the first entry whose TypeName is DbItem; any further DbItem
            // entries in the reply are ignored.
            var tempTransferItem = projectObjectInfos.ToList().Find(w => w.TypeName == "DbItem");
            if (tempTransferItem != null)
            {
                foreach (var jsonStr in tempTransferItem.ObjectInfos)
                {
                    var dbItem = Helper.DataConvert.DeserializeJsonToObject<DbItem>(jsonStr);

                    // Entries that deserialize to null are skipped, so the remaining strings are
                    // still loaded.
                    if (dbItem != null)
                    {
                        // Each item is marked initialized and given a back reference to this
                        // applet before it is stored.
                        dbItem.IsInited = true;
                        dbItem.DataBaseApplet = this;
                        dbGroup.ChildDbItems.Add(dbItem);
                        // Duplicate names: the list keeps every copy but the dictionary keeps the
                        // last one. For example, two items named Tank1 give two list entries and
                        // one dictionary entry pointing at the second. FindDbItem therefore
                        // returns the second Tank1, while the group's indexer returns the first.
                        if (DbItemDictionary.ContainsKey(dbItem.Name))
                        {
                            DbItemDictionary.Remove(dbItem.Name);
                        }
                        DbItemDictionary.Add(dbItem.Name, dbItem);
                    }

                }
            }

            return dbGroup;
        }


        /// <summary>
        /// 停止运行本客户端服务小程序
        /// </summary>
        public void Stop()
        {
        }

        /// <summary>
        /// 执行SQL语句Execute Scalar命令
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="sql">执行的SQL语句</param>
        /// <returns></returns>
        public object ExecuteScalar(string connInfo, string providerName, string sql)
        {
            // The server's reply is returned unchanged, so a null reply simply comes back as null.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteScalar", new object[] { connInfo, providerName, sql });
            if (obj != null)
            {
                return obj;
            }
            return null;
        }

        /// <summary>
        /// 根据提供的dt，执行SQL语句Create,Save命令
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">DataTable</param>
        /// <returns></returns>
        public int ExecuteCreateSave(string connInfo, string providerName, DataTable dt)
        {
            // A non-null reply is unboxed as int, so a reply of another type throws
            // InvalidCastException; no reply maps to -1.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteCreateSave", new object[] { connInfo, providerName, dt });
            if (obj != null)
            {
                return (int)obj;
            }
            return -1;
        }


        /// <summary>
        /// 获取表名列表
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="userName">用户名</param>
        /// <returns></returns>
        public string[] GetTablesNameList(string connInfo, string providerName, string userName)
        {
            // The reply is cast to a string array; a null reply maps to null.
            var resultObject = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "GetTablesNameList", new object[] { connInfo, providerName, userName });
            if (resultObject != null)
            {
                return (string[])resultObject;
            }
            return null;
        }

        /// <summary>
        /// 执行SQL语句Non Query命令
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="sql">执行的SQL语句</param>
        /// <returns></returns>
        public int ExecuteNonQuery(string connInfo, string providerName, string sql)
        {
            // -1 signals no reply, which stays distinct from a real count of 0 affected rows.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteNonQuery", new object[] { connInfo, providerName, sql });
            if (obj != null)
            {
                return (int)obj;
            }
            return -1;
        }

        /// <summary>
        /// 按dt中的数据执行SQL语句
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">Datatable表格</param>
        /// <param name="sql">要执行的sql语句</param>
        /// <returns></returns>
        public bool ExecuteNonQueryDT(string connInfo, string providerName, DataTable dt, string sql)
        {
            // The DataTable is sent as it is here, while ExecuteSave and the create and insert
            // methods wrap it in a DataTableContainer.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteNonQueryDT", new object[] { connInfo, providerName, dt, sql });
            // false covers both no reply and a server answer of false; a non-bool reply throws
            // InvalidCastException.
            return (obj != null && (bool)obj);
        }

        /// <summary>
        /// 按dt中的数据执行SQL语句
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">Datatable表格</param>
        /// <param name="isRemoveRepeater">是否删除重复的行</param>
        /// <param name="sql">要执行的sql语句</param>
        /// <returns></returns>
        public bool ExecuteNonQueryDT(string connInfo, string providerName, DataTable dt, bool isRemoveRepeater, string sql)
        {
            // Uses the same remote method name as the four-argument overload; the extra bool
            // element in the argument array is what differs.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteNonQueryDT", new object[] { connInfo, providerName, dt, isRemoveRepeater, sql });
            return (obj != null && (bool)obj);
        }

        /// <summary>
        /// 执行SQL语句Datatable命令
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="sql">执行的SQL语句</param>
        /// <returns></returns>
        public DataTable ExecuteDataTable(string connInfo, string providerName, string sql)
        {
            // Only a DataTableContainer reply is unwrapped; null or any other type gives null
            // rather than an exception.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteDataTable", new object[] { connInfo, providerName, sql });
            if (obj != null && obj is DataTableContainer)
            {
                return (obj as DataTableContainer).DataTable;
            }
            return null;
        }

        /// <summary>
        /// 执行SQL语句Datatable命令
        /// </summary>
        /// <param name="name">Name属性，非表名</param>
        /// <param name="sql">执行的SQL语句</param>
        /// <returns></returns>
        public DataTable ExecuteDataTable(string name, string sql)
        {
            // Sends two elements, the item name and the SQL, to the same remote method name as the
            // three-element overload.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteDataTable", new object[] { name, sql });
            if (obj != null && obj is DataTableContainer)
            {
                return (obj as DataTableContainer).DataTable;
            }
            return null;
        }

        /// <summary>
        /// 按dt执行保存到数据库中
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">datatable</param>
        /// <returns></returns>
        public int ExecuteSave(string connInfo, string providerName, DataTable dt)
        {
            // The table is wrapped in a DataTableContainer before sending. The reply is cast
            // straight to int with no null mapping, so an empty reply raises an exception here.
            // DataBaseCommand.ExecuteSave catches that exception and returns -1.
            return (int)_projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteSave", new object[] { connInfo, providerName, new DataTableContainer { DataTable = dt } });
        }

        /// <summary>
        /// 按dt执行保存到数据库中
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">datatable</param>
        /// <param name="columnNames">指定按dt中的哪些列，来更新数据</param>
        /// <returns></returns>
        public int ExecuteSave(string connInfo, string providerName, DataTable dt, string columnNames)
        {
            // Same as the three-argument overload, with columnNames appended as a fourth element.
            return (int)_projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteSave", new object[] { connInfo, providerName, new DataTableContainer { DataTable = dt }, columnNames });
        }

        /// <summary>
        /// 根据名称查找dbitem
        /// </summary>
        /// <param name="name">dbitem的名称</param>
        /// <returns></returns>
        public object FindDbItem(string name)
        {
            // Dictionary indexer lookup: an unknown name throws KeyNotFoundException and a null
            // name throws ArgumentNullException. When names are duplicated, this yields the last
            // loaded item.
            return DbItemDictionary[name];
        }

        /// <summary>
        /// 获取DbItem的名称列表。
        /// </summary>
        /// <returns></returns>
        public List<string> GetDbItemNameList()
        {
            // Returns a snapshot of the current names; later changes to the dictionary do not
            // affect the returned list.
            return DbItemDictionary.Keys.ToList();
        }

        /// <summary>
        /// 获取表的所有列头
        /// </summary>
        /// <param name="dataAccess">DBitem的ToolTips属性/数据库表名</param>
        /// <returns></returns>
        public List<string> GetTableForColumnNames(string dataAccess)
        {
            // Only the table name is sent. A null reply maps to null, and a reply that is not a
            // string array throws InvalidCastException.
            var columns = (string[])_projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "GetTableForColumnNames", new object[] { dataAccess });
            if (columns == null)
            {
                return null;
            }
            return columns.ToList();
        }

        /// <summary>
        /// 检查表是否已经存在
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        public bool ExecuteCheckTableIsExisted(string connInfo, string providerName, string tableName)
        {
            // false means the server said no, sent nothing, or replied false for any other reason.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteCheckTableIsExisted", new object[] { connInfo, providerName, tableName });
            return (obj != null && (bool)obj);
        }

        /// <summary>
        /// 创建表结构
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">Datatable</param>
        /// <returns></returns>
        public bool ExecuteCreateDatabaseTable(string connInfo, string providerName, DataTable dt)
        {
            // The table is wrapped in a DataTableContainer; false means the server replied false
            // or sent nothing.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteCreateDatabaseTable", new object[] { connInfo, providerName, new DataTableContainer { DataTable = dt } });
            return (obj != null && (bool)obj);
        }

        /// <summary>
        /// 创建表结构
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">Datatable</param>
        /// <param name="otherParameter">其他参数</param>
        /// <returns></returns>
        public bool ExecuteCreateDatabaseTable(string connInfo, string providerName, DataTable dt, string otherParameter)
        {
            // Same as the three-argument overload, with otherParameter as a fourth element after
            // the wrapped table.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteCreateDatabaseTable", new object[] { connInfo, providerName, new DataTableContainer { DataTable = dt }, otherParameter });
            return (obj != null && (bool)obj);
        }

        /// <summary>
        /// 连接测试
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <returns></returns>
        public bool TestConnection(string connInfo, string providerName)
        {
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "TestConnection", new object[] { connInfo, providerName });
            return (obj != null && (bool)obj);
        }

        /// <summary>
        /// 批量插入
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">Datatable</param>
        /// <returns></returns>
        public int ExecuteBatchInsertData(string connInfo, string providerName, DataTable dt)
        {
            // Returns -1 when there is no reply, otherwise the server's int.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteBatchInsertData", new object[] { connInfo, providerName, new DataTableContainer { DataTable = dt } });
            if (obj != null)
            {
                return (int)obj;
            }
            return -1;
        }

        /// <summary>
        /// 检查表名列表
        /// </summary>
        /// <param name="conninfo">数据库连接字符串</param>
        /// <param name="providername">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="tablename">表名</param>
        /// <returns></returns>
        public bool ExecuteCheckTablesExisted(string conninfo, string providername, string tablename)
        {
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteCheckTablesExisted", new object[] { conninfo, providername, tablename });
            return (obj != null && (bool)obj);
        }

        /// <summary>
        /// 删除表
        /// </summary>
        /// <param name="conninfo">数据库连接字符串</param>
        /// <param name="providername">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="tablename">表名</param>
        /// <returns></returns>
        public bool ExecuteDropDatabaseTable(string conninfo, string providername, string tablename)
        {
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteDropDatabaseTable", new object[] { conninfo, providername, tablename });
            return (obj != null && (bool)obj);
        }
        /// <summary>
        /// 释放表的资源
        /// </summary>
        /// <param name="conninfo">数据库连接字符串</param>
        /// <param name="providername">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">DataTable</param>
        public void ExecuteBeginInsertTable(string conninfo, string providername, DataTable dt)
        {
            // Any reply is discarded; only exceptions from RPCInvoke reach the caller.
            _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteBeginInsertTable", new object[] { conninfo, providername, new DataTableContainer { DataTable = dt } });
        }

        /// <summary>
        /// 升级SqlCe数据库
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="password">密码，没密码传递null</param>
        /// <returns></returns>
        public bool UpgradeSqlCe(string filePath, string password)
        {
            // No connection string or provider is sent, only the file path and the password, which
            // may be null.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "UpgradeSqlCe", new object[] { filePath, password });
            return (obj != null && (bool)obj);
        }

        /// <summary>
        /// 查询前Count数据
        /// </summary>
        /// <param name="conninfo">数据库连接字符串</param>
        /// <param name="providername">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="tablename">表名</param>
        /// <param name="count">数量</param>
        /// <returns></returns>
        public DataTable ExecuteGetTable(string conninfo, string providername, string tablename, int count)
        {
            // count travels as a boxed int after the table name; only a DataTableContainer reply
            // is unwrapped, anything else gives null.
            var obj = _projectService.RPCInvoke(CommandName.DbAccessCmd.ToString(), "ExecuteGetTable", new object[] { conninfo, providername, tablename, count });
            if (obj != null && obj is DataTableContainer)
            {
                return (obj as DataTableContainer).DataTable;
            }
            return null;

        }

        /// <summary>
        /// Sets one property of a loaded item by reflection. The item is found in the group list by
        /// ObjectPath, ignoring case, and the first match wins. Any failure is swallowed, so the
        /// call then has no effect. Failures include no group yet, a null ObjectPath, an unknown
        /// property name for which GetProperty returns null, or a value of the wrong type.
        /// </summary>
        internal void SetProperty(string objectPath, string propertyName, object value)
        {
            try
            {
                var dbItem = _dbGroup.ChildDbItems.Find(item => item.ObjectPath.Equals(objectPath, StringComparison.OrdinalIgnoreCase));
                if (dbItem != null)
                {
                    // GetProperty with only a name matches public properties by exact,
                    // case-sensitive name.
                    typeof(DbItem).GetProperty(propertyName).SetValue(dbItem, value, null);
                }
            }
            catch { }


        }
    }
}
