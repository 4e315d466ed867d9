/*
 * Describes one database entry that scripts can read and query: connection details, paging
 * settings and a set of SQL-style operations. ConnectionString, Provider and TableName have
 * private setters that no code in this class assigns, so they keep their default null here. Each
 * query method returns a fixed value whatever its argument. The checks return false, the table and
 * scalar calls return null, and the counting calls return int.MinValue.
 */
using System.Data;
using DIAView.Common.Script;

namespace LantaDex.HMI.WebDesigner.WebScriptObj
{
    /// <summary>
    /// Db对象
    /// </summary>
    public class DbItem
    {
        /// <summary>
        /// Sets nothing, so every property starts at its default of null, false or 0.
        /// </summary>
        public DbItem()
        {
        }

        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_DbItem_ConnectionString")]
        public string ConnectionString { get; private set; }

        [ScriptVisible("ScriptDes_DbItem_Description")]
        public string Description { get; set; }

        [ScriptVisible("ScriptDes_DbItem_IsPaging")]
        public bool IsPaging { get; set; }

        /// <summary>
        /// Nothing here ties MaxPagingCount to IsPaging or limits its range, so any int is stored,
        /// including zero or a negative number.
        /// </summary>
        [ScriptVisible("ScriptDes_DbItem_MaxPagingCount")]
        public int MaxPagingCount { get; set; }

        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_DbItem_Name")]
        public string Name { get; set; }

        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_DbItem_Provider")]
        public string Provider { get; private set; }

        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_DbItem_TableName")]
        public string TableName { get; private set; }

        [ScriptVisible(ScriptVisibleLevel.SystemViewVisible, "ScriptDes_DbItem_UniqueIdentifier")]
        public int UniqueIdentifier { get; set; }

        /// <summary>
        ///     检查表明是否已经存在
        /// </summary>
        /// <returns>如果数据库中已经存在改表明，则返回true，否则返回false.</returns>
        [ScriptVisible("ScriptDes_DbItem_CheckTableIsExisted", "bool CheckTableIsExisted(string tableName)")]
            public bool CheckTableIsExisted(string tableName)
        {
            return false;
        }

        /// <summary>
        /// Uses the bare attribute with no description key, unlike the documented methods.
        /// GetEmptyTable, GetTable and GetTableWithPage are marked the same way.
        /// </summary>
        [ScriptVisible]
        public DataTable ExecuteDataTable(string sql)
        {
            return null;
        }

        /// <summary>
        ///     执行一条不返回结果集的SQL命令，比如：INSERT、DELETE、UPDATE，以及数据定义语句(DDL)，如：CREATE TABLE或SP等
        /// </summary>
        /// <param name="sql">SQL文</param>
        /// <returns>返回受SQL影响的行数</returns>
        [ScriptVisible("ScriptDes_DbItem_ExecuteNonQuery", "int ExecuteNonQuery(string sql)")]
            public int ExecuteNonQuery(string sql)
        {
            // int.MinValue is negative, so a caller testing for a non-negative count of affected
            // rows will not take it as a valid count.
            return int.MinValue;
        }

        /// <summary>
        ///     执行查询语句，返回查询结果的第一行第一列
        /// </summary>
        /// <param name="sql">SQL命令</param>
        /// <returns>返回查询结果集中的第一行第一列的值.若结果集为空，则返回null</returns>
        [ScriptVisible("ScriptDes_DbItem_ExecuteScalar", "object ExecuteScalar(string sql)")]
            public object ExecuteScalar(string sql)
        {
            // This null cannot be told apart from the documented null for an empty result set.
            return null;
        }

        /// <summary>
        ///     获取数据库中表中记录的数目
        /// </summary>
        /// <param name="tableName">更改的表名</param>
        /// <returns>返回记录数目</returns>
        [ScriptVisible("ScriptDes_DbItem_GetDataSourceRowsCount",
            "int GetDataSourceRowsCount(string tableName)")]
            public int GetDataSourceRowsCount(string tableName)
        {
            // tableName is not checked, so a null or empty name also gives int.MinValue.
            return int.MinValue;
        }

        [ScriptVisible]
        public DataTable GetEmptyTable(string tableName)
        {
            return null;
        }

        /// <summary>
        ///     获取页数
        /// </summary>
        /// <returns>返回页数</returns>
        [ScriptVisible("ScriptDes_DbItem_GetPageNum", "int GetPageNum()")]
            public int GetPageNum()
        {
            // Takes no arguments and reads neither IsPaging nor MaxPagingCount.
            return int.MinValue;
        }

        [ScriptVisible]
        public DataTable GetTable()
        {
            return null;
        }

        [ScriptVisible]
        public DataTable GetTableWithPage(int pageNum)
        {
            // pageNum is not range-checked, so 0, negative and large values all give the same
            // null.
            return null;
        }

        /// <summary>
        ///     将DataTable保存到数据库的表中
        /// </summary>
        /// <param name="dt">需要保存的DataTable</param>
        /// <returns>保存成功的行数</returns>
        [ScriptVisible("ScriptDes_DbItem_SaveTable", "int SaveTable(DataTable dt)")]
            public int SaveTable(DataTable dt)
        {
            // dt is not read, so passing null gives the same int.MinValue as passing a table.
            return int.MinValue;
        }

        /// <summary>
        ///     保存DataTable的列
        /// </summary>
        /// <param name="dt">DataTable数据</param>
        /// <param name="columnStr">更改的列</param>
        /// <returns>返回保存的个数</returns>
        [ScriptVisible("ScriptDes_DbItem_SaveTableWithColumn", "int SaveTableWithColumn(DataTable dt,string columnStr)")]
            public int SaveTableWithColumn(DataTable dt, string columnStr)
        {
            // columnStr is not parsed, and the result does not depend on it.
            return int.MinValue;
        }

        /// <summary>
        ///     测试数据库连接
        /// </summary>
        /// <returns>成功返回true，失败返回false</returns>
        [ScriptVisible("ScriptDes_DbItem_TestConnection", "bool TestConnection()")]
            public bool TestConnection()
        {
            // No connection is attempted, so the result is false whatever ConnectionString holds.
            return false;
        }
    }
}
