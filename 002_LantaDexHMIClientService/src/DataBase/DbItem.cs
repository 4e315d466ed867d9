/*
 * Gives scripts a client-side handle on one database item: each ScriptVisible method forwards its
 * call by name to ProjectService.RPCInvoke, keyed on the item's ObjectPath, then unwraps the
 * reply. Int replies are unboxed, bool replies are cast, and table replies are taken out of a
 * DataTableContainer. Any exception is logged through ProxyLogger and turned into a fixed failure
 * value: -1 for int methods, false for bool methods, and null for tables and scalars. A script
 * therefore never sees an exception from these calls. Description, IsPaging and MaxPagingCount are
 * read from DataCenter and written through UpdateObjectValue, so they reflect shared state. Name,
 * Provider, TableName, ConnectionString and UniqueIdentifier are only local auto-properties and
 * are never sent anywhere.
 */
using System;
using System.ComponentModel;
using System.Data;
using LantaDex.HMI.ClientService.Common;
using LantaDex.HMI.ClientService.Loggers;
using LantaDex.HMI.ClientService.Service;
using LantaDex.HMI.Core;
using LantaDex.HMI.ClientService.ProjectServiceReference;
using DIAView.Common.Script;
using ProjectService = LantaDex.HMI.ClientService.Service.ProjectService;

namespace LantaDex.HMI.ClientService.DataBase
{
    /// <summary>
    /// Failure values cannot be told apart from real answers: a server reply of -1, false or null
    /// looks the same as a local rejection or a caught exception.
    /// </summary>
    public class DbItem : ProxyBase
    {
        /// <summary>
        /// 组件
        /// </summary>
        public DataBaseApplet DataBaseApplet { get; set; }

        /// <summary>
        /// 唯一索引
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.InternalLevel)]
        public int UniqueIdentifier
        {
            // Held only in this object; nothing in this class reads it or sends it to the service.
            get;
            set;
        }

        /// <summary>
        /// 连接字符串
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.InternalLevel)]
        public string ConnectionString { get; set; }

        /// <summary>
        /// 描述
        /// </summary>
        [ScriptVisible]
        public string Description
        {
            // Read straight from DataCenter, with the property name as key. This getter has no
            // try/catch, unlike the RPC methods, so a lookup failure reaches the script.
            get { return (string)DataCenter.GetInstance().GetObjectValue(ObjectPath, "Description"); }
            // Keep the key string identical to the one the getter reads, or a set value will never
            // be read back.
            set { UpdateObjectValue("Description", value); }
        }

        /// <summary>
        /// 是否启用分页
        /// </summary>
        [ScriptVisible]
        public bool IsPaging
        {
            // Unboxing to bool throws if DataCenter returns null or a non-bool. Nothing here
            // catches that.
            get { return (bool)DataCenter.GetInstance().GetObjectValue(ObjectPath, "IsPaging"); }
            set { UpdateObjectValue("IsPaging", value); }
        }

        /// <summary>
        /// 分页记录数
        /// </summary>
        [ScriptVisible]
        public int MaxPagingCount
        {
            // Same unboxing rule as IsPaging: a null or non-int value throws to the caller.
            get { return (int)DataCenter.GetInstance().GetObjectValue(ObjectPath, "MaxPagingCount"); }
            set { UpdateObjectValue("MaxPagingCount", value); }
        }

        /// <summary>
        /// 名称
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.InternalLevel)]
        public string Name { get; set; }

        /// <summary>
        /// 提供者
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.InternalLevel)]
        public string Provider { get; set; }

        /// <summary>
        /// 数据表名
        /// </summary>
        [ScriptVisible(ScriptVisibleLevel.InternalLevel)]
        public string TableName { get; set; }

        /// <summary>
        /// 父组
        /// </summary>
        public DbGroup ParentGroup { get; set; }
        
        /// <summary>
        /// 需要脚本获取对应源的页数
        /// </summary>
        [ScriptVisible]
        public int GetPageNum()
        {
            // Everything inside is caught, so a failed RPC or a bad cast both end as -1 after
            // logging.
            try
            {
                // Sends no table name, unlike the overload below, which names a table explicitly.
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "GetPageNum", null);
                if (retValue != null)
                {
                    // A reply that is not a boxed int throws InvalidCastException here, which the
                    // catch turns into -1.
                    return (int)retValue;
                }
                return -1;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }

        }

        /// <summary>
        /// 需要脚本获取对应源的页数
        /// </summary>
        [ScriptVisible]
        public int GetPageNum(string tableName)
        {
            try
            {
                // A null or empty name is rejected locally with a warning, and no RPC is made.
                if (string.IsNullOrEmpty(tableName))
                {
                    ProxyLogger.Warn("GetPageNum : tableName can not be null!");
                    return -1;
                }
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "GetPageNum", tableName);
                if (retValue != null)
                {
                    return (int)retValue;
                }
                return -1;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }
        }

        /// <summary>
        /// Fetches the default table with no page argument. Any reply other than a
        /// DataTableContainer, or a container with no DataTable, yields null.
        /// </summary>
        [ScriptVisible]
        public DataTable GetTable()
        {
            try
            {
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "GetTable", null);
                // The `is` test rejects null by itself, so any other reply type, such as a bare
                // DataTable, returns null instead of throwing.
                if (retValue != null && retValue is DataTableContainer)
                {
                    return (retValue as DataTableContainer)?.DataTable;
                }
                return null;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 需要脚本获取对应源的数据表,传入分页数据
        /// </summary>
        [ScriptVisible]
        public DataTable GetTable(int pageNum)
        {
            try
            {
                // pageNum is not range-checked here, so 0 or negative values reach the service
                // exactly as given.
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "GetTable", pageNum);
                if (retValue != null && retValue is DataTableContainer)
                {
                    return (retValue as DataTableContainer).DataTable;
                }
                return null;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 需要脚本获取对应源的数据表,传入表名,读取表的所有值.
        /// </summary>
        [ScriptVisible]
        public DataTable GetTable(string tableName)
        {
            try
            {
                if (string.IsNullOrEmpty(tableName))
                {
                    ProxyLogger.Warn("GetTable : tableName can not be null!");
                    return null;
                }
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "GetTable", tableName);
                if (retValue != null && retValue is DataTableContainer)
                {
                    return (retValue as DataTableContainer).DataTable;
                }
                return null;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 需要脚本获取对应源的数据表,传入表名,读取表的所有值.传入分页数据
        /// </summary>
        [ScriptVisible]
        public DataTable GetTable(string tableName, int pageNum)
        {
            try
            {
                if (string.IsNullOrEmpty(tableName))
                {
                    ProxyLogger.Warn("GetTable : tableName can not be null!");
                    return null;
                }
                // Arguments go in the order tableName then pageNum, matching the parameter order
                // of this overload.
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "GetTable", tableName, pageNum);
                if (retValue != null && retValue is DataTableContainer)
                {
                    return (retValue as DataTableContainer).DataTable;
                }
                return null;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 需要脚本获取对应源的数据表,数据表为只有架构没有值的数据表
        /// </summary>
        [ScriptVisible]
        public DataTable GetEmptyTable()
        {
            try
            {
                // Same unwrapping as GetTable, but the service is asked for the schema-only table.
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "GetEmptyTable", null);
                if (retValue != null && retValue is DataTableContainer)
                {
                    return (retValue as DataTableContainer).DataTable;
                }
                return null;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 需要脚本获取对应源的数据表,传入表名,数据表为只有架构没有值的数据表
        /// </summary>
        [ScriptVisible]
        public DataTable GetEmptyTable(string tableName)
        {
            try
            {
                if (string.IsNullOrEmpty(tableName))
                {
                    ProxyLogger.Warn("GetEmptyTable : tableName can not be null!");
                    return null;
                }
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "GetEmptyTable", tableName);
                if (retValue != null && retValue is DataTableContainer)
                {
                    return (retValue as DataTableContainer).DataTable;
                }
                return null;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 保存DataTable.默认指定的表
        /// </summary>
        /// <param name="dt">待保存的数据表</param>
        /// <param name="columnStr">需要更新的列名,以分号分隔,为Null时则更新所有列</param>
        /// <returns>1 成功,-1 失败</returns>
        [ScriptVisible]
        public int SaveTable(DataTable dt, string columnStr)
        {
            try
            {
                // Here a null table is logged at Error level, while the other null-argument checks
                // in this class log a Warn.
                if (dt == null)
                {
                    ProxyLogger.Error("SaveTable : DataTable can not be null");
                    return -1;
                }
                // columnStr travels as one string and is not split or checked here, so its format
                // is left entirely to the service.
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "SaveTable", dt, columnStr);
                if (retValue != null)
                {
                    // Whatever int the service returns is passed through unchanged, not only 1 or
                    // -1.
                    return (int)retValue;
                }
                return -1;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }
        }


        /// <summary>
        /// 保存DataTable.默认指定的表
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <returns>1 成功,-1 失败</returns>
        [ScriptVisible]
        public int SaveTable(DataTable dt)
        {
            // Outside any try, but the overload it delegates to catches its own exceptions, so
            // nothing escapes this path.
            if (dt == null)
            {
                ProxyLogger.Error("SaveTable : DataTable can not be null");
                return -1;
            }
            // Passing null asks for every column to be updated.
            return SaveTable(dt, null);
        }


        /// <summary>
        /// 获得当前数据源表的行数
        /// </summary>
        [ScriptVisible]
        public int GetDataSourceRowsCount()
        {
            try
            {
                // Unlike the other calls, only the method name is passed here, with no null
                // argument after it.
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "GetDataSourceRowsCount");
                if (retValue != null)
                {
                    return (int)retValue;
                }
                return -1;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }
        }

        /// <summary>
        /// 获得指定数据源表的行数
        /// </summary>
        [ScriptVisible]
        public int GetDataSourceRowsCount(string tableName)
        {
            try
            {
                // Empty names stop here, so the service never receives a count request without a
                // table.
                if (string.IsNullOrEmpty(tableName))
                {
                    ProxyLogger.Warn("GetDataSourceRowsCount : tableName can not be null!");
                    return -1;
                }
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "GetDataSourceRowsCount", tableName);
                if (retValue != null)
                {
                    return (int)retValue;
                }
                return -1;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }
        }

        /// <summary>
        /// 检查指定数据表是否存在
        /// </summary>
        [ScriptVisible]
        public bool CheckTableIsExisted(string tableName)
        {
            try
            {
                // false covers three cases: an empty name, a table that does not exist, and any
                // caught error.
                if (string.IsNullOrEmpty(tableName))
                {
                    ProxyLogger.Warn("CheckTableIsExisted : tableName can not be null!");
                    return false;
                }
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "CheckTableIsExisted", tableName);
                if (retValue != null)
                {
                    // A non-bool reply throws on this cast, and the catch turns it into false.
                    return (bool)retValue;
                }
                return false;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 执行拥有返回值的SQL语句
        /// </summary>
        [ScriptVisible]
        public DataTable ExecuteDataTable(string sql)
        {
            try
            {
                if (string.IsNullOrEmpty(sql))
                {
                    ProxyLogger.Warn("CheckTableIsExisted : sql can not be null!");
                    return null;
                }
                // The SQL text is sent to the service exactly as given; nothing here parses or
                // alters it.
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "ExecuteDataTable", sql);
                if (retValue != null && retValue is DataTableContainer)
                {
                    // Only a DataTableContainer reply produces a table; any other reply type gives
                    // null.
                    return (retValue as DataTableContainer).DataTable;
                }
                return null;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 执行拥有返回值的SQL语句
        /// </summary>
        [ScriptVisible]
        public object ExecuteScalar(string sql)
        {
            try
            {
                if (string.IsNullOrEmpty(sql))
                {
                    ProxyLogger.Warn("CheckTableIsExisted : sql can not be null!");
                    return null;
                }
                // The reply object is returned untouched, so its runtime type depends on what the
                // service sends back.
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "ExecuteScalar", sql);
                if (retValue != null)
                {
                    // A null result, empty SQL and any caught exception all give null, so a script
                    // cannot tell them apart.
                    return retValue;
                }
                return null;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return null;
            }
        }

        /// <summary>
        /// 执行没有返回值的SQL语句
        /// </summary>
        [ScriptVisible]
        public int ExecuteNonQuery(string sql)
        {
            try
            {
                if (string.IsNullOrEmpty(sql))
                {
                    ProxyLogger.Warn("CheckTableIsExisted : sql can not be null!");
                    return -1;
                }

                // The int reply is unboxed as is; a reply of another type throws and ends as -1.
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "ExecuteNonQuery", sql);
                if (retValue != null)
                {
                    return (int)retValue;
                }
                return -1;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }
        }
        /// <summary>
        /// 测试数据库连接
        /// </summary>
        [ScriptVisible]
        public bool TestConnection()
        {
            try
            {
                // A failed call and a failed connection test both return false, so false alone
                // does not say which happened.
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "TestConnection", null);
                if (retValue != null)
                {
                    return (bool)retValue;
                }
                return false;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// 批量插入DataTable中的数据
        /// </summary>
        [ScriptVisible]
        public int BatchInsertData(DataTable dt)
        {
            try
            {
                if (dt == null)
                {
                    ProxyLogger.Warn("BatchInsertData : DataTable can not be null");
                    return -1;
                }
                // Synchronous form: it waits for the service's int reply, unlike
                // BeginBatchInsertData below.
                object retValue = ProjectService.GetInstance().RPCInvoke(ObjectPath, "BatchInsertData", dt);
                if (retValue != null)
                {
                    return (int)retValue;
                }
                return -1;
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
                return -1;
            }
        }

        /// <summary>
        /// 异步批量写入数据库
        /// </summary>
        [ScriptVisible]
        public void BeginBatchInsertData(DataTable dt)
        {
            try
            {
                if (dt == null)
                {
                    ProxyLogger.Warn("BeginBatchInsertData : DataTable can not be null");
                    return;
                }
                // The reply is discarded, so the script learns nothing about the outcome. Failures
                // are visible only in the log.
                ProjectService.GetInstance().RPCInvoke(ObjectPath, "BeginBatchInsertData", dt);
            }
            catch (Exception ex)
            {
                ProxyLogger.Error(ex);
            }
        }

        /// <summary>
        /// Not ScriptVisible, and not tied to ObjectPath: it writes to any path given. There is no
        /// try/catch, so exceptions from SetObjectValue reach the caller.
        /// </summary>
        public void WriteValue(string path, string propertyName, object value)
        {
            ProjectService.GetInstance().SetObjectValue(path, propertyName, value);
        }
    }
}
