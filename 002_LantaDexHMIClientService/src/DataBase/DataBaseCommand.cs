/*
 * Script-facing wrapper around the database applet. The forwarding methods call the applet and
 * turn any exception into a log entry plus a fixed result (null, -1 or false, or nothing for the
 * void call), so the caller receives a value instead of an exception. It also offers local
 * DataTable helpers that never leave the client: building tables and columns, setting primary
 * keys, filtering rows, and formatting a table or its row states as text. The applet passed to the
 * constructor is its only state; it serves every remote call and the list of configured item
 * names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using DIAView.Common.Script;
using LantaDex.HMI.ClientService.Loggers;

namespace LantaDex.HMI.ClientService.DataBase
{
    /// <summary>
    /// 提供要脚本调用的数据库访问函数
    /// </summary>
    public class DataBaseCommand
    {
        /// <summary>
        /// Applet that performs every remote call; set once in the constructor and never replaced.
        /// </summary>
        private readonly DataBaseApplet _dataBaseApplet;
        /// <summary>
        /// 构造DataBaseCommand对象实例
        /// </summary>
        /// <param name="parentApplet">上层小程序对象</param>
        public DataBaseCommand(DataBaseApplet parentApplet)
        {
            // A null applet is not rejected here; it later surfaces as a NullReferenceException
            // inside each wrapper's try, which is logged and mapped to that wrapper's failure
            // value.
            this._dataBaseApplet = parentApplet;
        }

        /// <summary>
        /// 执行SQL相应语句返回Datatable
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="sql">数据库相应的SQL语句.datatable:seltct * from select</param>
        /// <returns></returns>
        [ScriptVisible()]
        public DataTable ExecuteDataTable(string connInfo, string providerName, string sql)
        {
            try
            {
                // null here can mean no table container came back or an exception was logged; the
                // caller cannot tell the two apart.
                return _dataBaseApplet.ExecuteDataTable(connInfo, providerName, sql);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// 根据传递进去的dt，执行sql语句并保存到数据库中
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">datatable</param>
        /// <returns></returns>
        [ScriptVisible()]
        public int ExecuteSave(string connInfo, string providerName, DataTable dt)
        {
            try
            {
                // Catches the exception that the applet's direct int cast throws on an empty
                // reply, so -1 covers both that case and any other call failure.
                return _dataBaseApplet.ExecuteSave(connInfo, providerName, dt);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return -1;
            }
        }

        /// <summary>
        /// 根据传递进去的dt，执行sql语句并保存到数据库中
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">datatable</param>
        /// <param name="columnNames">指定按dt中的哪些列，来更新数据</param>
        /// <returns></returns>
        [ScriptVisible()]
        public int ExecuteSave(string connInfo, string providerName, DataTable dt, string columnNames)
        {
            try
            {
                // Same failure mapping as the three-argument overload: any exception is logged and
                // becomes -1.
                return _dataBaseApplet.ExecuteSave(connInfo, providerName, dt, columnNames);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return -1;
            }
        }


        /// <summary>
        /// 添加表的列头(注:dt-表对象；Name-列的名称，名称至关重要，因为ADO.Net通过该名称存取列中的记录；Caption-显示列的标签；datatype-0bool,1int4,2double,3datetime,4string,5long,其他都是object,maxLength-最大长度;isAllowNull-是否允许空值；isAutoIncrement-是否允许自增量；isUnique-实现唯一约束)
        /// </summary>
        [ScriptVisible()]
        public bool AddColumn(DataTable dt, string name, string caption, int dataType, int maxLength, bool isAllowNull, bool isAutoIncrement, bool isUnique)
        {
            // Name and caption are both required; if either is missing, the method returns false
            // without touching the table.
            if (dt == null || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(caption))
            {
                return false;
            }
            Type type;
            // Codes outside 0 to 5 fall through to object, so 7 or -1 produce an object column
            // rather than an error.
            switch (dataType)
            {
                case 0:
                    type = typeof(bool);
                    break;
                case 1:
                    type = typeof(int);
                    break;
                case 2:
                    type = typeof(double);
                    break;
                case 3:
                    type = typeof(DateTime);
                    break;
                case 4:
                    type = typeof(string);
                    break;
                case 5:
                    type = typeof(long);
                    break;
                default:
                    type = typeof(object);
                    break;
            }
            try
            {
                // The initializer assigns DataType before AutoIncrement, Unique and AllowDBNull,
                // so those setters act on the chosen type.
                var dtcolumn = new DataColumn
                {
                    ColumnName = name,
                    Caption = caption,
                    DataType = type,
                    AutoIncrement = isAutoIncrement,
                    Unique = isUnique,
                    AllowDBNull = isAllowNull
                };
                // MaxLength is applied only to string columns. For example, code 4 with 50 gives a
                // 50-character limit, while code 1 with 50 just makes an int column and ignores
                // the length.
                if (type.ToString() == "System.String")
                {
                    dtcolumn.MaxLength = maxLength;
                }
                // Adding throws, for example, when the table already has a column of that name;
                // the catch logs it and returns false, and the table gains no column.
                dt.Columns.Add(dtcolumn);
                return true;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }


        /// <summary>
        /// 创建DataTable对象
        /// </summary>
        /// <param name="tableName">数据表</param>
        /// <returns></returns>
        [ScriptVisible()]
        public DataTable CreateTable(string tableName)
        {
            // A null or empty name gives a table with an empty TableName, which
            // GetDataTableContent later reports as Name is empty.
            return string.IsNullOrEmpty(tableName) ? new DataTable() : new DataTable(tableName);
        }


        /// <summary>
        /// 检查表是否已经存在
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        [ScriptVisible()]
        public bool ExecuteCheckTableIsExisted(string connInfo, string providerName, string tableName)
        {
            try
            {
                // false means the table does not exist, the server sent nothing, or the call
                // failed and was logged.
                return _dataBaseApplet.ExecuteCheckTableIsExisted(connInfo, providerName, tableName);

            }
            catch (Exception ex)
            {
                // This wrapper and most of the later ones log the exception object itself; the
                // first three wrappers log the message plus the stack trace.
                ProxyLogger.Error(ex);
                return false;
            }
        }


        /// <summary>
        /// 创建表结构
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">DataTable</param>
        /// <returns></returns>
        [ScriptVisible()]
        public bool ExecuteCreateDatabaseTable(string connInfo, string providerName, DataTable dt)
        {
            try
            {
                return _dataBaseApplet.ExecuteCreateDatabaseTable(connInfo, providerName, dt);
            }
            catch (Exception ex)
            {

                ProxyLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 按关键字查询
        /// </summary>
          /// <param name="dt">DataTable</param>
        /// <param name="filter">过滤条件</param>
        /// <param name="sort">排序</param>
        /// <returns></returns>
        [ScriptVisible()]
        public DataTable SelectDT(DataTable dt, string filter, string sort)
        {
            // A null table returns null without logging; failures below are logged as warnings,
            // not errors.
            if (dt == null)
            {
                return null;
            }
            try
            {
                // filter uses DataTable expression syntax, such as Level > 5, and sort uses column
                // order text, such as Time DESC; a malformed expression throws and is caught
                // below.
                DataRow[] selectDataRows = dt.Select(filter, sort);
                // Copies the matching rows into a new table, leaving dt unchanged. CopyToDataTable
                // throws when the sequence is empty, so a filter that matches nothing also ends in
                // the catch and returns null.
                return selectDataRows.CopyToDataTable();
            }
            catch (Exception ex)
            {
                ProxyLogger.Warn(dt.TableName + ":" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// 设置主键
        /// </summary>
        /// <param name="dt">DataTable</param>
        /// <param name="key">主键名称，多个主键用逗号隔开</param>
        [ScriptVisible()]
        public bool SetPrimary(DataTable dt, string key)
        {
            // Returns false for a null table or an empty key before any splitting.
            if (dt == null || string.IsNullOrEmpty(key))
            {
                return false;
            }
            // Names are split on commas and empty pieces are dropped. Spaces are not trimmed, so
            // the key Id, Name looks up a column called " Name" with its leading space.
            string[] arrkeys = key.Split(new []{ ","}, StringSplitOptions.RemoveEmptyEntries);
            if (arrkeys.Length == 0)
            {
                return false;
            }
            var datacolumns = new List<DataColumn>();
            // Names with no matching column are silently dropped. For example, the key Id,,Code on
            // a table that has only Id yields one column, and Id becomes the key.
            datacolumns.AddRange(arrkeys.Where(str => dt.Columns.Contains(str)).Select(str => dt.Columns[str]));
            try
            {
                // When no name matched, control falls through to return false and the table keeps
                // its existing key.
                if (datacolumns.Count != 0)
                {
                    // Assigning the key throws when the chosen columns already hold duplicate or
                    // null values; that is logged and false is returned.
                    dt.PrimaryKey = datacolumns.ToArray();
                    return true;
                }
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
            return false;
        }

        /// <summary>
        /// 获取表名列表
        /// </summary>
        /// <returns></returns>
        public List<string> GetTablesNameList()
        {
            try
            {
                // Returns the names of the configured items held by the applet, not tables queried
                // from a database. Before the applet's Start the dictionary is null, so the
                // exception is logged and null is returned.
                return _dataBaseApplet.GetDbItemNameList();
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return null;
            }
        }


        /// <summary>
        /// 测试连接
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <returns></returns>
        public bool TestConnection(string connInfo, string providerName)
        {
            try
            {
                // false means the server said the connection failed, sent nothing, or the call
                // threw and was logged.
                return _dataBaseApplet.TestConnection(connInfo, providerName);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex.Message + "\r\n" + ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// 批量插入
        /// </summary>
        /// <param name="conninfo">数据库连接字符串</param>
        /// <param name="providername">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">DataTable</param>
        /// <returns></returns>
        public int ExecuteBatchInsertData(string conninfo, string providername, DataTable dt)
        {
            try
            {
                // -1 stands for both no reply from the server and a logged exception.
                return _dataBaseApplet.ExecuteBatchInsertData(conninfo, providername, dt);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }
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
            try
            {
                // false covers a negative answer, no reply, and a logged failure alike.
                return _dataBaseApplet.ExecuteCheckTablesExisted(conninfo, providername, tablename);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return false;
            }
        }


        /// <summary>
        /// 创建表结构
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">DataTable</param>
        /// <param name="otherParameter">其他参数</param>
        /// <returns></returns>
        [ScriptVisible()]
        public bool ExecuteCreateDatabaseTable(string connInfo, string providerName, DataTable dt, string otherParameter)
        {
            try
            {
                return _dataBaseApplet.ExecuteCreateDatabaseTable(connInfo, providerName, dt, otherParameter);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 删除表
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="tableName">表名</param>
        /// <returns></returns>
        [ScriptVisible()]
        public bool ExecuteDropDatabaseTable(string connInfo, string providerName, string tableName)
        {
            try
            {
                // false covers a failed drop, no reply, and a logged exception.
                return _dataBaseApplet.ExecuteDropDatabaseTable(connInfo, providerName, tableName);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        ///查询前Count数据
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="tableName">表名</param>
        /// <param name="count">数量（从末尾起读取）</param>
        /// <returns></returns>
        [ScriptVisible()]
        public DataTable ExecuteGetTable(string connInfo, string providerName, string tableName, int count)
        {
            try
            {
                // count is passed through unchecked; null means no table container came back or a
                // failure was logged.
                return _dataBaseApplet.ExecuteGetTable(connInfo, providerName, tableName, count);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 获取 表的显示内容
        /// </summary>
        /// <param name="obj">对象</param>
        /// <returns></returns>
        [ScriptVisible()]
        public string GetDataTableContent(object obj)
        {
            // Builds a plain-text dump for display. A null or non-table argument does not throw;
            // it returns an explanatory string instead.
            if (obj == null)
            {
                return "Object is null";
            }
            var dt = obj as DataTable;
            if (dt == null)
            {
                // Reports the runtime type and ToString value of whatever was passed; for example,
                // passing 5 reports System.Int32 and 5.
                return string.Format("The type of object is not datatable.{0}It is {1},and its value is {2}.", Environment.NewLine, obj.GetType(), obj);
            }
            var primarKey = "Primary key is empty";
            // Key column names are joined by commas, so a composite key on Id and Code reads
            // Id,Code.
            if (dt.PrimaryKey.Length != 0)
            {
                var tempArray = new string[dt.PrimaryKey.Length];
                for (var i = 0; i < tempArray.Length; i++)
                {
                    tempArray[i] = dt.PrimaryKey[i].ColumnName ?? string.Empty;
                }
                primarKey = string.Join(",", tempArray);
            }
            var sb = new StringBuilder();
            var values = new List<string>();
            // Header line: name, row count, column count and key. For a table Alarm with 3 rows, 2
            // columns and key Id, it reads Alarm-R:3-2-PK:Id.
            sb.AppendLine(string.Format("{0}-R:{1}-{2}-PK:{3}", string.IsNullOrEmpty(dt.TableName) ? "Name is empty" : dt.TableName, dt.Rows.Count, dt.Columns.Count, primarKey));
            for (var i = 0; i < dt.Columns.Count; i++)
            {
                // Read-only columns get a (ReadOnly) suffix; headers and each row's cells are
                // separated by eight spaces.
                values.Add(dt.Columns[i].ColumnName + (dt.Columns[i].ReadOnly ? string.Format("({0})", "ReadOnly") : string.Empty));
            }
            sb.AppendLine(string.Join("        ", values));
            // Only row indexes below 1000 are scanned, so deleted rows among them reduce the
            // printed count, while the header still shows the full row count.
            for (var i = 0; i < dt.Rows.Count && i < 1000; i++)
            {
                // Deleted rows are skipped because reading their current values throws
                // DeletedRowInaccessibleException.
                if (dt.Rows[i].RowState != DataRowState.Deleted)
                {
                    // The same list holds the headers and then each row, so it is cleared before
                    // every printed row.
                    values.Clear();
                    for (var j = 0; j < dt.Columns.Count; j++)
                    {
                        // DBNull cells print as an empty string.
                        values.Add(dt.Rows[i][j].ToString());
                    }
                    sb.AppendLine(string.Join("        ", values));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 释放数据库表的资源
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">DataTable</param>
        [ScriptVisible()]
        public void ExecuteBeginInsertTable(string connInfo, string providerName, DataTable dt)
        {
            try
            {
                // Any reply is discarded; only a failure is logged, and the caller gets no signal
                // of it.
                _dataBaseApplet.ExecuteBeginInsertTable(connInfo, providerName, dt);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
            }
        }


        /// <summary>
        /// 升级SqlCe数据库
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="password">密码，没密码传递null</param>
        /// <returns></returns>
        [ScriptVisible()]
        public bool UpgradeSqlCe(string filePath, string password)
        {
            try
            {
                // false means the upgrade was reported as failed, no reply came, or an exception
                // was logged.
                return _dataBaseApplet.UpgradeSqlCe(filePath, password);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 执行SQL相应语句返回数据库受影响行数
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="sql">数据库相应的SQL语句</param>
        /// <returns>如果非查询操作返回受影响的行数</returns>
        [ScriptVisible()]
        public int ExecuteNonQuery(string connInfo, string providerName, string sql)
        {
            try
            {
                // -1 covers no reply and a logged failure, separate from 0 affected rows.
                return _dataBaseApplet.ExecuteNonQuery(connInfo, providerName, sql);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }
        }


        /// <summary>
        /// 按dt中的数据执行SQL语句
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">Datatable表格</param>
        /// <param name="sql">要执行的sql语句</param>
        /// <returns></returns>
        [ScriptVisible()]
        public bool ExecuteNonQueryDT(string connInfo, string providerName, DataTable dt, string sql)
        {
            try
            {
                return _dataBaseApplet.ExecuteNonQueryDT(connInfo, providerName, dt, sql);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return false;
            }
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
        [ScriptVisible()]
        public bool ExecuteNonQueryDT(string connInfo, string providerName, DataTable dt, bool isRemoveRepeater, string sql)
        {
            try
            {
                return _dataBaseApplet.ExecuteNonQueryDT(connInfo, providerName, dt, isRemoveRepeater, sql);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 执行SQL相应语句返回数据库受影响行数
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="sql">数据库相应的SQL语句</param>
        /// <returns>返回结果在结果集的第一行第一列</returns>
        [ScriptVisible()]
        public object ExecuteScalar(string connInfo, string providerName, string sql)
        {
            try
            {
                // null may be a real null scalar, no reply, or a logged failure.
                return _dataBaseApplet.ExecuteScalar(connInfo, providerName, sql);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 根据提供的dt，执行SQL语句Create,Save命令
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="dt">DataTable</param>
        /// <returns></returns>
        [ScriptVisible()]
        public int ExecuteCreateSave(string connInfo, string providerName, DataTable dt)
        {
            try
            {
                // -1 covers no reply from the server and a logged exception.
                return _dataBaseApplet.ExecuteCreateSave(connInfo, providerName, dt);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }
        }


        /// <summary>
        /// 获得datatable 的状态信息
        /// </summary>
        /// <param name="dt">datatable</param>
        /// <returns></returns>
        [ScriptVisible()]
        public string GetRowStateContent(DataTable dt)
        {
            if (dt == null)
            {
                return "DataTable is null";
            }
            var sb = new StringBuilder();
            // An empty or null name prints as TableName is null.
            sb.AppendLine(string.IsNullOrEmpty(dt.TableName) ? "TableName is null" : dt.TableName);
            // Lists the first 1000 rows, deleted ones included, numbered from 1; for example, a
            // table whose third row was just added prints 3   Added on that line.
            for (var i = 0; i < dt.Rows.Count && i < 1000; i++)
            {
                sb.AppendLine(string.Format("{0}   {1}", i + 1, dt.Rows[i].RowState));
            }
            return sb.ToString();
        }


        /// <summary>
        /// 获取表名列表
        /// </summary>
        /// <param name="connInfo">数据库连接字符串</param>
        /// <param name="providerName">用于连接数据的.Net数据提供程序名称（如Sqlserver,sql每个连接的Providename都不同）</param>
        /// <param name="userName">用户名</param>
        /// <returns></returns>
        public List<string> GetTablesNameList(string connInfo, string providerName, string userName)
        {
            try
            {
                // A null reply from the applet makes ToList throw ArgumentNullException, which the
                // catch logs and turns into null.
                return _dataBaseApplet.GetTablesNameList(connInfo, providerName, userName).ToList();
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }
        }
    }
}
